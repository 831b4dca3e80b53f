/*
 * Shows the queued casters as a row of icons under queueRoot, each iconWidth apart, and shows the
 * next-skill marker while icons exist. AddCaster adds an icon at the end of the row.
 * SkillQueueController moves the front icon into procSkillUnit and calls MoveForward to slide the
 * rest to the left. RemoveProcSkillUnit destroys the icon that was cast.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public class SkillQueueView : MonoBehaviour
	{
		public Transform queueRoot;
		public GameObject nextSkill;
		public GameObject unitIconSample;
		public List<GameObject> unitIconQueue = new List<GameObject>();
		public AnimGroupHandler unitIconProcSkillAnim;
		float iconWidth = 80f;
		public GameObject procSkillUnit;

		public void AddCaster(UnitIconDataSet iconDataSet){
			GameObject go = Instantiate (unitIconSample) as GameObject;
			go.transform.parent = queueRoot;
			go.transform.localScale = new Vector3 (0f, 0f, 1f);
			// Each icon goes one width after the last one. For example, with two icons already
			// queued, the third is placed at x = 2 × 80 = 160.
			go.transform.localPosition = new Vector3 (unitIconQueue.Count * iconWidth, 0, 0);
			if (unitIconQueue.Count == 0) {
				nextSkill.SetActive(true);
				nextSkill.GetComponent<TweenPosition>().PlayForward();
			}
			// The name is the icon's index in the row, and MoveForward renames the icons when they
			// shift.
			go.name = unitIconQueue.Count.ToString ();
			UnitIconView unitIconView = go.GetComponent<UnitIconView> ();
			StartCoroutine (unitIconView.SetIcon (iconDataSet));
			unitIconQueue.Add (go);
		}

		public void RemoveProcSkillUnit(){
			if (procSkillUnit == null) {
				return;
			}
			procSkillUnit.SetActive (false);
			Destroy (procSkillUnit);
			// The marker is hidden only when no icons are left behind the one that was just cast.
			if (unitIconQueue.Count == 0) {
				nextSkill.SetActive(false);
			}
		}

		public void MoveForward(int index){
			for (int i = index; i < unitIconQueue.Count; i++) {
				unitIconQueue [i].name = i.ToString ();
				// Each icon slides one width left from where it is now, over 0.2 s. For example, x
				// = 80 becomes 0, and its name changes to its new index.
				iTween.MoveTo (unitIconQueue [i], iTween.Hash ("islocal", true, "x", unitIconQueue [i].transform.localPosition.x - iconWidth, "time", 0.2f));
			}
		}

		public void ClearUnitViews(){
			for (int i = 0; i < unitIconQueue.Count; i++) {
				unitIconQueue[i].SetActive(false);
				Destroy(unitIconQueue[i]);
			}
			unitIconQueue = null;
			unitIconQueue = new List<GameObject>();
			this.nextSkill.SetActive(false);
		}

	}
}
