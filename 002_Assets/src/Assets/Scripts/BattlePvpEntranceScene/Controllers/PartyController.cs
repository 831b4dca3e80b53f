/*
 * Runs a looping carousel that shows ten parties on a smaller set of recycled party objects. Init
 * selects party 1, lays the objects out at 640-unit steps around the centre and fills them. Each
 * PartySlided message from the drag controller moves the current object and the selected party one
 * step, then reloads the object that ended up on the far edge. Every change of selectedPartyIndex
 * is broadcast, so the entrance manager requests the right party. The arrow buttons drive the same
 * slide by tweening the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BattlePvpEntrance {
	public class PartyController : MonoBehaviour {
		public PartyView view;
		/// <summary>
		/// Position in listPartyGameObjIndex of the centred object, kept within 0..count−1 by
		/// CalcPartyGameObjIndex.
		/// </summary>
		protected int curPartyGameObjListIndex;
		protected List<int> listPartyGameObjIndex = new List<int>();
		/// <summary>
		/// InitPartyView sets this to the centred object's name; while it is still empty, a slide
		/// message only records the new name.
		/// </summary>
		protected string curPartyGameObjName = string.Empty;
		/// <summary>
		/// Number of objects kept on each side of the centre; with 3 objects this is 1.
		/// </summary>
		protected int halfListGameObjCount;

		protected int _selectedPartyIndex;
		protected int selectedPartyIndex {
			get {
				return _selectedPartyIndex;
			}
			// Every assignment broadcasts the value, including the initial 1 set in Init.
			set {
				_selectedPartyIndex = value;
				MessageManager.Send("BattlePvpEntrance.OnPartyIndexChanged", _selectedPartyIndex.ToString());
			}
		}
		
		protected bool _animPlaying;
		protected bool animPlaying {
			get {
				return _animPlaying;
			}
			// The arrows are clickable only while no animation is playing.
			set {
				_animPlaying = value;
				EnableArrows(!_animPlaying);
			}
		}

		void Awake() {
			view.btnConfirmEventListener.onClick += OnClickConfirm;
			MessageManager.Register("BattlePvpEntrance.ShowContentView", gameObject, HdrShowContentView);
			MessageManager.Register("BattlePvpEntrance.PartySlided", gameObject, HdrPartySlided);
		}

		void OnDestroy() {
			MessageManager.Remove("BattlePvpEntrance.ShowContentView", gameObject);
			MessageManager.Remove("BattlePvpEntrance.PartySlided", gameObject);
		}

		void Start() {
			Init();
		}

		void Init() {
			selectedPartyIndex = 1;
			curPartyGameObjListIndex = 0;

			for (int i = 0; i < view.partyListView.parties.Length; i++) {
				listPartyGameObjIndex.Add(i);
			}
			halfListGameObjCount = listPartyGameObjIndex.Count / 2;

			StartCoroutine(InitPartyView());
			InitBtnArrow();
		}

		void InitBtnArrow() {
			view.arrowLeftEventListener.onClick += OnArrowLeftClicked;
			view.arrowRightEventListener.onClick += OnArrowRightClicked;
		}
		
		/// <summary>
		/// Places the centre object at x 0 with the selected party, then the objects at ±640·i with
		/// parties selected±i, wrapped. E.g. 3 objects and party 1: object 0 at 0 shows party 1,
		/// object 1 at 640 shows party 2, object 2 at −640 shows party 10.
		/// </summary>
		IEnumerator InitPartyView() {
			curPartyGameObjName = listPartyGameObjIndex[curPartyGameObjListIndex].ToString();
			view.partyListView.Move(curPartyGameObjListIndex, Vector3.zero);
			view.partyListView.SetupParty(curPartyGameObjListIndex, GetPartyUnits(selectedPartyIndex));
			int gameObjIndex = 0;
			for (int i = 1; i <= halfListGameObjCount; i++) {
				gameObjIndex = listPartyGameObjIndex[CalcPartyGameObjIndex(curPartyGameObjListIndex + i)];
				view.partyListView.Move(gameObjIndex, new Vector3(640 * i, 0, 0));
				view.partyListView.SetupParty(gameObjIndex, GetPartyUnits(CorrectPartyIndex(selectedPartyIndex + i)));
			}
			for (int i = 1; i <= halfListGameObjCount; i++) {
				gameObjIndex = listPartyGameObjIndex[CalcPartyGameObjIndex(curPartyGameObjListIndex - i)];
				view.partyListView.Move(gameObjIndex, -new Vector3(640 * i, 0, 0));
				view.partyListView.SetupParty(gameObjIndex, GetPartyUnits(CorrectPartyIndex(selectedPartyIndex - i)));
			}
			
			OnCurPartyChanged();
			yield return new WaitForSeconds(0);
		}

		string[] GetPartyUnits(int partyIndex) {
			return DataMemberPartyList.instance.parties[partyIndex].GetPartyUnits();
		}

		void OnSlideAnimFinished() {
			OnCurPartyChanged();
			animPlaying = false;
		}
		
		void OnArrowLeftClicked(GameObject gameObj) {
			// Shifts the list 400 units right over 0.15 s and tells the centring component which
			// way to snap. The arrows stay disabled until OnTweenPosFinished runs.
			TweenPositionAdd tween = TweenPositionAdd.Begin(view.partyListView.gameObject, 0.15f, new Vector3(400, 0, 0));
			tween.onFinished.Clear();
			tween.onFinished.Add(new EventDelegate(OnTweenPosFinished));
			VELNELIXCenterOnArea sca = view.partyListView.GetComponent<VELNELIXCenterOnArea>();
			sca.moveDir = VELNELIXCenterOnArea.MoveDir.Right;
			EnableArrows(false);
		}

		void OnArrowRightClicked(GameObject gameObj) {
			TweenPositionAdd tween = TweenPositionAdd.Begin(view.partyListView.gameObject, 0.15f, new Vector3(-400, 0, 0));
			tween.onFinished.Clear();
			tween.onFinished.Add(new EventDelegate(OnTweenPosFinished));
			VELNELIXCenterOnArea sca = view.partyListView.GetComponent<VELNELIXCenterOnArea>();
			sca.moveDir = VELNELIXCenterOnArea.MoveDir.Left;
			EnableArrows(false);
		}

		void OnTweenPosFinished() {
			UIPanel panel = view.partyListView.GetComponent<UIPanel>();
			// Moves the clip centre opposite to the list's new x, following the offset of the
			// tweened list.
			panel.clipRange = new Vector4(view.partyListView.transform.localPosition.x * -1, 0);
			VELNELIXCenterOnArea sca = view.partyListView.GetComponent<VELNELIXCenterOnArea>();
			// Sent as if a drag had ended, so the same centring handling as a finger drag runs.
			sca.gameObject.SendMessage("OnDragFinished");
			EnableArrows(true);
		}

		/// <summary>
		/// Advances one object. The object that was furthest behind becomes the new far edge ahead
		/// and loads party selected+half. E.g. 3 objects, cur 0, party 1: object 2 is released, cur
		/// becomes 1, the party becomes 2, and object 2 loads party 3.
		/// </summary>
		void SwipeToLeft() {
			int releaseGameObjIndex = CalcPartyGameObjIndex(curPartyGameObjListIndex - halfListGameObjCount);
			curPartyGameObjListIndex = CalcPartyGameObjIndex(curPartyGameObjListIndex + 1);
			selectedPartyIndex = CorrectPartyIndex(selectedPartyIndex + 1);
			int newPartyIndex = CorrectPartyIndex(selectedPartyIndex + halfListGameObjCount);
			view.partyListView.SetupParty(releaseGameObjIndex, GetPartyUnits(newPartyIndex));
		}
		
		/// <summary>
		/// Mirror of SwipeToLeft: the object furthest ahead is reloaded with party selected−half.
		/// </summary>
		void SwipeToRight() {
			int releaseGameObjIndex = CalcPartyGameObjIndex(curPartyGameObjListIndex + halfListGameObjCount);
			curPartyGameObjListIndex = CalcPartyGameObjIndex(curPartyGameObjListIndex - 1);
			selectedPartyIndex = CorrectPartyIndex(selectedPartyIndex - 1);
			int newPartyIndex = CorrectPartyIndex(selectedPartyIndex - halfListGameObjCount);
			view.partyListView.SetupParty(releaseGameObjIndex, GetPartyUnits(newPartyIndex));
		}
		
		/// <summary>
		/// Wraps party numbers into 1..10 for inputs up to one lap out: 11 → 1, 12 → 2, 0 → 10, −1
		/// → 9.
		/// </summary>
		int CorrectPartyIndex(int partyIndex) {
			if( partyIndex > 10 )
			{
				return 1 + (partyIndex-10-1 );
			}
			if( partyIndex < 1 )
			{
				return 10- Mathf.Abs(1-partyIndex-1);
			}
			return partyIndex;
		}

		int CalcPartyGameObjIndex(int index) {
			return CalcLoopIndex(index, listPartyGameObjIndex.Count);
		}

		/// <summary>
		/// Wraps an index into 0..maxCount−1: 3 with 3 gives 0, −1 with 3 gives 2, 4 with 3 gives
		/// 1. maxCount of 0 throws on the modulo.
		/// </summary>
		int CalcLoopIndex(int index, int maxCount) {
			if (index % maxCount == 0)
			{
				return 0;
			}
			if (index < 0)
			{
				return maxCount + (index % maxCount);
			}
			return (index % maxCount);
		}
		
		void EnableArrows(bool enable) {
			view.arrowLeftEventListener.gameObject.GetComponent<BoxCollider>().enabled = enable;
			view.arrowRightEventListener.gameObject.GetComponent<BoxCollider>().enabled = enable;
		}
		
		protected void OnCurPartyChanged() {
			ShowCurPartyInfo();
			ShowLeaderSkillInfo();
		}
		
		void ShowCurPartyInfo() {
			view.labelPartyIndex.text = string.Format("Party - {0}", this.selectedPartyIndex);
			// parties is indexed directly by the party number 1..10.
			view.labelPartyName.text = DataMemberPartyList.instance.parties[this.selectedPartyIndex].party_name;
		}
		
		void ShowLeaderSkillInfo() {
			// The leader is the unit in the party's first member slot.
			string leaderUnitId = DataMemberPartyList.instance.parties[this.selectedPartyIndex].member_unit_1_id;
			DataUnitList.DataUnitItem unitData = CommCtrl.unitList.Get(leaderUnitId);
			view.labelLeaderSkillName.text = unitData.leader_skill_name;
			view.labelLeaderSkillDesc.text = unitData.leader_skill_description;
		}
		
		void HdrShowContentView(Message msg) {
			if(bool.Parse(msg.MessageValue)) {
				UITools.changeLocalPosX(view.gameObject, 0);
			} else {
				UITools.changeLocalPosX(view.gameObject, 2700);
			}
		}

		void HdrPartySlided(Message msg) {
			string newName = msg.MessageValue;
			if (!string.IsNullOrEmpty(this.curPartyGameObjName)) {
				int curName = int.Parse(this.curPartyGameObjName);
				int newIndex = int.Parse(newName);
				// Only the object right after the current one counts as a left swipe; any other
				// name, including the same one, is handled as a right swipe.
				if (CalcPartyGameObjIndex(curName + 1) == newIndex) {
					SwipeToLeft();
				} else {
					SwipeToRight();
				}
			}
			Debug.Log(string.Format("###L### cur={0}. new={1}.", this.curPartyGameObjName, newName));
			// The name is stored after the comparison, so the next slide is compared against this
			// object.
			this.curPartyGameObjName = newName;
			OnCurPartyChanged();
		}

		void OnClickConfirm(GameObject gameObj) {
			MessageManager.Send("BattlePvpEntrance.OnClickConfirm", string.Empty);
		}
	}
}
