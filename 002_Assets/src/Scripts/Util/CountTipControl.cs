/*
 * Count badge: hidden at Awake and at zero, otherwise shown with the count, capped as 99+ above
 * 99.
 */
using UnityEngine;

public class CountTipControl : MonoBehaviour {
	public UILabel countText;
	public void Awake(){
		this.gameObject.SetActive(false);
	}

	public void SetCount(int count_){
		if(count_ == 0){
			this.gameObject.SetActive(false);
			return;
		}
		this.gameObject.SetActive(true);
		if(count_>99){
			countText.text = "99+";
			return;
		}
		countText.text = count_.ToString();
	}
}
