using UnityEngine;

namespace MilitaryDivision
{
	public class ListView : MonoBehaviour {

		public UIDraggableCamera draggableCamera;

		public Transform listRoot;

		public UIGrid listGrid;
	}
}
