/*
 * One player's result panel. The controller fills its labels, and it has three child objects (unit
 * icon, win animation, lose animation) that are instantiated from prefabs only on first property
 * access and cached after that.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class MemberInfoView : MonoBehaviour
	{
		public GameObject prefabUnitIcon;

		public UILabel labelMemberName;
		public UILabel labelHonorName;
		public UILabel labelRecord;

		public GameObject prefabResultWin;
		public GameObject prefabResultLose;

		protected UnitIconHandler _unitIconHandler;
		protected AnimGroupHandler _resultWin;
		protected AnimGroupHandler _resultLose;

		public UnitIconHandler unitIconHandler
		{
			get
			{
				// The null check means the property creates at most one icon, and later reads
				// return the cached handler.
				if(_unitIconHandler == null)
				{
					GameObject icon = UITools.createPrefab(prefabUnitIcon, gameObject.transform);
					_unitIconHandler = icon.GetComponent<UnitIconHandler>();
				}
				return _unitIconHandler;
			}
		}

		public AnimGroupHandler resultWin
		{
			get
			{
				if(_resultWin == null)
				{
					GameObject result = UITools.createPrefab(prefabResultWin, gameObject.transform);
					_resultWin = result.GetComponent<AnimGroupHandler>();
				}
				return _resultWin;
			}
		}

		public AnimGroupHandler resultLose
		{
			get
			{
				if(_resultLose == null)
				{
					GameObject result = UITools.createPrefab(prefabResultLose, gameObject.transform);
					_resultLose = result.GetComponent<AnimGroupHandler>();
				}
				return _resultLose;
			}
		}
	}

	/// <summary>
	/// Parameter bundle that the list controller fills before copying the values onto a panel;
	/// level holds text formatted as "LV. n".
	/// </summary>
	public class DataInitMemberInfoView
	{
		public string name;
		public Vector3 position;
		public DataMemberInfo memberInfo;
	}

	public class DataMemberInfo
	{
		public string name;
		public string level;
		public string honorName;
		public string record;
	}

}
