/*
 * Runs the battle scene's end-of-battle UI: the victory sequence, the mission-fail banner and
 * giving up a mission. The menu's give-up button opens a confirmation dialog. Confirming starts
 * MissionGiveUp, which first waits for RequestMissionFailed to finish its server call and only
 * then reactivates daemons and asks for the move to the top scene. Victory ends by running the
 * next tutorial step while the tutorial is unfinished, and by loading the reward scene otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public class BattleSystemUIController : MonoBehaviour
	{
		public GameObject victoryGameObject;
		public AnimGroupHandler animGroupMissionFail;
		public Velnelix.ServerAccess.APIMissionFail apiMissionFail;
		public MenuView menuView;

		private void Awake()
		{
			// menuView is optional; without it the give-up button stays unbound.
			if (menuView != null)
			{
				menuView.giveUpButton.onClick = this.BattleGiveUp;

				// During the tutorial the menu button is hidden, so the give-up dialog cannot be
				// reached from it.
				if (!VELNELIX.GAME.isFinishedTutorial)
				{
					menuView.menuButton.gameObject.SetActive(false);
				}
			}
		}

		// victory effect
		public IEnumerator Victory()
		{
			yield return new WaitForSeconds(0.3f);
            victoryGameObject.SetActive(true);
    		// Components are gathered only after the root is activated, because
    		// GetComponentsInChildren skips inactive objects by default.
    		UITweener[] tweeners = victoryGameObject.GetComponentsInChildren<UITweener>();
			ParticleSystem[] particlesSystems = victoryGameObject.GetComponentsInChildren<ParticleSystem>();

        	MQAudioPlayer.instance.StopBGM();    	
        	MQAudioPlayer.instance.PlaySE("bt_victory");

			// The steps are staggered at 0.3 s, then 1.0 s, 0.6 s and 3 s, so the scene or
			// tutorial step changes about 4.9 s after the coroutine starts.
			yield return new WaitForSeconds(1.0f);
			foreach(var tweener in tweeners) {
				tweener.PlayForward();
			}
			
			yield return new WaitForSeconds(0.6f);
			foreach(var particlesSystem in particlesSystems) {
				particlesSystem.Play();
			}
			yield return new WaitForSeconds(3f);

			if (!VELNELIX.GAME.isFinishedTutorial) {
				MessageManager.Instance.SendToListeners(new ObjectMessage("TutorialManager.MSG_RunStep", TutorialManager.TutorialSteps.Turn_4_Step_5), null);
			} else {
				Application.LoadLevel("sc_battle_reward");
			}
		}

		public IEnumerator DisplayMissionFail(bool isOpen)
		{
			// Animation group 0 opens the banner and group 1 closes it; replay is set so the
			// chosen group plays again.
			var animGroupNo = isOpen ? 0 : 1;
			animGroupMissionFail.gameObject.SetActive(true);
			animGroupMissionFail.initGroupNo = animGroupNo;
			animGroupMissionFail.replay = true;
			// Only closing hides the object, 3 s later, which leaves time for the closing
			// animation; an opened banner stays visible.
			if (!isOpen) {
				yield return new WaitForSeconds(3f);
				animGroupMissionFail.gameObject.SetActive(false);
			}
		}

		public IEnumerator MissionGiveUp()
		{
			// The scene change waits for the server request coroutine to finish.
			yield return StartCoroutine(RequestMissionFailed());
			DaemonManager.SetAllDaemonsActive(true);
		 	MessageManager.Instance.SendToListeners(new Message("Scene.Change", "sc_top"), null);
		}

		private IEnumerator RequestMissionFailed() {
			var param = new Velnelix.ServerAccess.APIMissionFail.ParamMissionFail();
			// Both log ids and the number of diamonds used are sent with the request.
			param.member_quest_mission_battle_log_id = BattleManager.logId;
			param.member_event_quest_mission_battle_log_id = BattleManager.eventLogId;
			param.diamond = BattleManager.diamondUsedCount;
			yield return StartCoroutine(apiMissionFail.MissionRetry(param));
		}

		private void BattleGiveUp(GameObject go)
		{
			var alert = new MessageBox.Confirm();
			alert.titleLabel = Localization.instance.Get("sc_battle_reward_warning_title");
			alert.contentLabel = Localization.instance.Get("Sc_battle_quest_msg_giveup_pre");
			alert.confirmButtonLabel = Localization.instance.Get("Sc_battle_quest_btn_giveup");
			alert.cancelButtonLabel = Localization.instance.Get("Sc_battle_quest_btn_giveup_cancel");
			alert.OnConfirmButtonClicked = () => {
				StartCoroutine(MissionGiveUp());
			};
			alert.Display();
		}
	}
}
