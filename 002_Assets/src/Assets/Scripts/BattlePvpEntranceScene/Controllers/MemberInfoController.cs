/*
 * Fills the member summary panel from CommData.myProfileShow and shows or hides it. Awake
 * registers for the content-view message and hooks width-change events on three title labels.
 * Start then writes the honor name, the won/lost record and the PvP exp. Whenever any title label
 * changes width, the arrow sprites beside all three titles are realigned.
 */
using UnityEngine;

namespace BattlePvpEntrance {
	public class MemberInfoController : MonoBehaviour {
		public MemberInfoView view;
		
		void Awake() {
			MessageManager.Register("BattlePvpEntrance.ShowContentView", gameObject, HdrShowContentView);
			InitLabelEvent();
		}
		
		void OnDestroy() {
			MessageManager.Remove("BattlePvpEntrance.ShowContentView", gameObject);
		}
		
		void Start() {
			ShowMemberInfo();
		}
		
		protected void ShowMemberInfo() {
			// Honor
			view.labelHonorName.text = CommData.myProfileShow.item.member.honor_name;
			// Record
			string record = Localization.instance.Get("sc_battle_pvp_entrance_record_value");
		    // The localized format receives the won count as {0} and the lost count as {1}.
		    view.labelRecord.text = string.Format(record,
			                    			CommData.myProfileShow.item.member.pvp_won_count,
			                    			CommData.myProfileShow.item.member.pvp_lost_count);
			// Pvp Point & Exp
			BattlePointCalculator calculator = new BattlePointCalculator(CommData.myProfileShow.item.member.pvp_exp);
			view.labelPvpExp.text = string.Format("{0}PT", calculator.expInLevel);

			string localizationKey = Localization.instance.Get("sc_battle_pvp_entrance_up_to_rank_up");
			view.labelUpToRankUp.text = string.Format(localizationKey, calculator.expShortage);

			// Multiplying by 1.0f forces float division; e.g. 30 exp in the level against 120
			// required gives 0.25.
			view.sliderPvpExp.value = (((1.0f * calculator.expInLevel) / calculator.expRequired));
		}

		protected void InitLabelEvent() {
			AddEventCallback("Honor Name");
			AddEventCallback("Record");
			AddEventCallback("Pvp Exp");
		}

		protected void AddEventCallback(string gameObjRootPath) {
			// GameObject.Find resolves this path during Awake, so the root and its Label Title
			// must already be active in the scene.
			GameObject gameObjLabelTitle = GameObject.Find(gameObjRootPath + "/Label Title");
			UILabel label = gameObjLabelTitle.GetComponent<UILabel>();
			label.eventOnWidthChanged += OnLabelWidthChanged;
		}

		protected void AlignSpriteArrow(string gameObjRootPath) {
			GameObject gameObjSpriteArrow = GameObject.Find(gameObjRootPath + "/Sprite Arrow");
			if (gameObjSpriteArrow != null) {
				UISprite spriteArrow = gameObjSpriteArrow.GetComponent<UISprite>();
				Vector3 posArrow = spriteArrow.transform.localPosition;
				GameObject gameObjLabelTitle = GameObject.Find(gameObjRootPath + "/Label Title");
				UILabel label = gameObjLabelTitle.GetComponent<UILabel>();
				// The arrow sits 20 units right of the title's scaled right edge: label x 100,
				// width 80 and scale 1 give 200.
				posArrow.x = gameObjLabelTitle.transform.localPosition.x + label.width * label.transform.localScale.x + 20;
				Debug.Log(string.Format("{0}. width={1}. text={2}.", gameObjRootPath, label.width, label.text));
				spriteArrow.transform.localPosition = posArrow;
			}
		}

		void HdrShowContentView(Message msg) {
			// True places the panel at x 0; false moves it to x 2700 instead of deactivating it.
			if (bool.Parse(msg.MessageValue)) {
				UITools.changeLocalPosX(view.gameObject, 0);
			} else {
				UITools.changeLocalPosX(view.gameObject, 2700);
			}
		}

		void OnLabelWidthChanged() {
			AlignSpriteArrow("Honor Name");
			AlignSpriteArrow("Record");
			AlignSpriteArrow("Pvp Exp");
		}
	}
}
