/*
 * One reward row: a text label plus an icon slot under gameObjIcon. Crystal and honor sprites are
 * created anew on each call, while the unit icon and equipment image are created once on first
 * property access and then reused.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class RewardDetailView : MonoBehaviour
	{
		public UILabel labelText;
		public GameObject gameObjIcon;

		public GameObject prefabSpriteCrystal;
		public GameObject prefabSpriteHonorName;
		public GameObject prefabUnitIcon;
		public GameObject prefabEqptImg;

		protected UnitIconHandler _unitIconHandler;
		protected EqptImageHandler _eqptImgHandler;

		public GameObject CreateSpriteCrystal()
		{
			return UITools.createPrefab(prefabSpriteCrystal, gameObjIcon.transform);
		}

		public GameObject CreateSpriteHonorName()
		{
			return UITools.createPrefab(prefabSpriteHonorName, gameObjIcon.transform);
		}

		public UnitIconHandler unitIconHandler
		{
			get
			{
				// Later reads skip creation, so callers can set the scale, position and image on
				// the same instance.
				if(_unitIconHandler == null)
				{
					GameObject icon = UITools.createPrefab(prefabUnitIcon, gameObjIcon.transform);
					_unitIconHandler = icon.GetComponent<UnitIconHandler>();
				}
				return _unitIconHandler;
			}
		}

		public EqptImageHandler eqptImgHandler
		{
			get 
			{
				if(_eqptImgHandler == null)
				{
					GameObject icon = UITools.createPrefab(prefabEqptImg, gameObjIcon.transform);
					_eqptImgHandler = icon.GetComponent<EqptImageHandler>();
				}
				return _eqptImgHandler;
			}
		}
	}
}
