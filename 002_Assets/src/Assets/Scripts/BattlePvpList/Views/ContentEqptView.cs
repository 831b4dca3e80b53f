/*
 * Content entry for equipment. The image handler is created on first access by instantiating
 * prefabEqptImage under this object, then cached for later calls.
 */
using UnityEngine;

namespace BattlePvpHonorList {
	public class ContentEqptView : ContentBaseView {
		public GameObject prefabEqptImage;
		public UILabel labelName;
		protected EqptImageHandler _eqptImgHandler;
		public EqptImageHandler eqptImgHandler {
			get {
				if (_eqptImgHandler == null) {
					GameObject gObj = UITools.createPrefab(prefabEqptImage, this.gameObject.transform);
					_eqptImgHandler = gObj.GetComponent<EqptImageHandler>();
				}
				return _eqptImgHandler;
			}
		}
	}
}
