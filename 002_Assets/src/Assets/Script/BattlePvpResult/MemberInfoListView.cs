/*
 * Creates member panels from a prefab under this transform and keeps them in a list so they can be
 * looked up by game object name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattlePvpResult
{
	public class MemberInfoListView : MonoBehaviour
	{
		public GameObject prefabMemberInfoView = null;

		protected List<MemberInfoView> listView = null;

		private void Awake()
		{
			// Removes children placed in the scene before any panel is created; Destroy takes
			// effect at the end of the frame.
			Clear();
			listView = new List<MemberInfoView>();
		}

		private void Clear()
		{
			foreach(Transform child in transform)
			{
				Destroy(child.gameObject);
			}
		}

		public MemberInfoView CreateView()
		{
			GameObject view = UITools.createPrefab(prefabMemberInfoView, transform);
			MemberInfoView memberInfoView = view.GetComponent<MemberInfoView>();

			listView.Add(memberInfoView);
			return memberInfoView;
		}

		public MemberInfoView Get(string name)
		{
			foreach(MemberInfoView view in listView)
			{
				if(view.name == name)
				{
					return view;
				}
			}
			return null;
		}
	}
}
