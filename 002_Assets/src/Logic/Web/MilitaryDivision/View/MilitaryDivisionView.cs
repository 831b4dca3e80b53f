using UnityEngine;

namespace MilitaryDivision
{
	public class MilitaryDivisionView : MonoBehaviour {

		public UILabel tipTitleLabel;

		public UILabel tipCountLabel;

		/* 兵装総数の表示 */
		public void SetTip (string title, string count) {
			tipTitleLabel.text = title;
			tipCountLabel.text = count;
		}
	}
}
