/*
 * Abstract base for the honor list content entries, so ContentListView can handle them all as one
 * type.
 */
using UnityEngine;

namespace BattlePvpHonorList {
	public abstract class ContentBaseView : MonoBehaviour {
	}
}
