/*
 * Shows rarity as stars. Create instantiates amount star prefabs under this object, adding to any
 * stars already there. It then lays them out with a UIGrid if one is present; an amount of zero or
 * less adds none.
 */
using UnityEngine;

namespace BattlePvpHonorList {
	public class RarityView : MonoBehaviour {
		public GameObject prefabSpriteStar;

		public void Create(int amount) {
			for (int i = 0; i < amount; i++) {
				UITools.createPrefab(prefabSpriteStar, this.transform);
			}
			Reposition();
		}

		protected void Reposition() {
			UIGrid grid = GetComponent<UIGrid>();
			if (grid != null) {
				grid.Reposition();
			}
		}
	}
}
