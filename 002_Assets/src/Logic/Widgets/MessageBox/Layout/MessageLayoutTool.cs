using UnityEngine;
using PathologicalGames;

namespace MessageBox
{
	/// <summary>
	/// 顯示在 <see cref="MessageBox" /> 內的元件佈局選項的工具類別。
	/// </summary>
	/// <seealso cref="MessageBox.MessageLayout" />
	/// 透過列舉類型生成特定佈局元件。
	public static class MessageLayoutTool  {

		#region const variables
		
		/// <summary>
		/// 訊息窗內元件存放的池名稱。
		/// </summary>
		private const string POOL_NAME = "Message Layout";
		
		#endregion

		#region Methods
		/// <summary>
		/// 利用 <see cref="MessageBox.ELayout" /> 列舉生成對應的佈局。
		/// </summary>
		/// <returns>傳回 <paramref name="type" /> 對應生成的元件。</returns>
		/// <param name="type">所想生成的元件類型。</param>
		/// 列舉內的格式必須與 <see cref="MessageBox.MessageLayout" /> 繼承類別同名，
		/// 否則方法內會抓不到。
		public static MessageLayout Generate(ELayout type){
			// Example: ELayout.Normal spawns the prefab named "Layout_Normal".
			string goName = "Layout_" + type.ToString();
			return Generate(goName);
		}

		/// <summary>
		/// 利用字串生成對應的佈局。
		/// </summary>
		/// <returns>傳回 <paramref name="type" /> 對應生成的元件。</returns>
		/// <param name="type">所想生成的元件類型。</param>
		/// 字串內的名稱必須與 <see cref="MessageBox.MessageLayout" /> 繼承類別同名，
		/// 否則方法內會抓不到。
		public static MessageLayout Generate(string type) {
			// Get the pool.
			SpawnPool pool = null;
			// Despawns every layout in the pool first, so a layout returned earlier is taken back
			// and only one exists at a time. Returns null when the pool is not registered.
			if (PoolManager.Pools.TryGetValue(POOL_NAME, out pool)) {
				// Reset.
				pool.DespawnAll();
				// Generate component.
				Transform component = pool.Spawn(type);
				
				return component.GetComponent<MessageLayout>();
			} else {
				Debug.LogWarning("Can not find pool");
				return null;
			}
		}
		#endregion
	}
}
