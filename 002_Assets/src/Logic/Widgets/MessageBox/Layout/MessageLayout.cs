using UnityEngine;

namespace MessageBox
{
	public abstract class MessageLayout : MonoBehaviour
	{
		#region Methods
		/// <summary>
		/// 將此 <see cref="MessageLayout"/> 放置在 <paramref name="root"/> 節點下。 <br />
		/// 另外，會使 <see cref="UnityEngine.Transform"/> 的 
		/// position, localposition 及 scale 皆為初始值。
		/// </summary>
		/// <param name="root">放置 <see cref="MessageLayout"/> 的節點。</param>
		public virtual void Deploy (Transform root)
		{
			// Layouts come from a pool, so the position and scale left by an earlier use are reset
			// here; overrides call this first.
			transform.parent = root;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
		}
		#endregion
	}
}
