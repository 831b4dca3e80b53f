/*
 * Content entry for a unit, with a name label, a rarity view and a lite unit icon prefab.
 */
using UnityEngine;

namespace BattlePvpHonorList {
	public class ContentUnitView : ContentBaseView {
		public GameObject prefabUnitIconLite;
		public UILabel labelName;
		public RarityView rarityView;
	}
}
