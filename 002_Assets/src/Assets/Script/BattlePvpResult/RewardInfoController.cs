/*
 * Drives the reward sequence after a PvP battle. On Init it reads the battle result and records
 * which rewards to show as a list of creations. It then instantiates their views and compiles them
 * into one flat list of actions: play an animation, show or hide, wait on a timer, or run the
 * battle point frame. On Reward it runs that list, where ActNextRewardViewAction executes actions
 * until it reaches a timer and each timer's callback resumes the run. The last action shows the
 * leave and try-again buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BattlePvpResult
{

	
	public class RewardInfoController : FrameBaseController
	{
		/// <summary>
		/// Pairs a reward kind with its payload: an int for Crystal and Unit, an equipment code for
		/// Weapon, Armor and Accessory, a display name for HonorName, and null for the titles and
		/// BattlePoint.
		/// </summary>
		public class RewardViewCreation
		{
			public enum Type
			{
				BattlePoint,
				TitleGet,
				TitleRankUp,
				Crystal,
				Unit,
				Weapon,
				Armor,
				Accessory,
				HonorName
			}

			public Type type;
			public object data;
		}
		
		/// <summary>
		/// Tree node that orders actions: a title frame owns its detail rows as children, and
		/// FlatFrame walks the tree depth first so a parent's enter actions come before its
		/// children and its leave actions come after them.
		/// </summary>
		public class Frame
		{
			public List<Frame> listChild;
			public object data;
			public GameObject gameObj;

			public Frame()
			{
				listChild = new List<Frame>();
			}

			public void AddChild(Frame child)
			{
				listChild.Add(child);
			}
		}

		/// <summary>
		/// Seconds used as pauses: slide-in after a title starts its animation, slide-out after a
		/// row is hidden.
		/// </summary>
		protected const float ACTION_SLIDE_IN_TIME = 0.3f;
		protected const float ACTION_SLIDE_OUT_TIME = 0.1f;
		protected const float ACTION_IDLE_TIME = 1.0f;

		public RewardInfoView view = null;
		public BattlePointSliderController battlePointSliderCtrl = null;

		/// <summary>
		/// Filled in display order by GenrRewardViewCreations and read by InitRewardViews.
		/// </summary>
		protected List<RewardViewCreation> listRewardIntoCreation;
		protected List<RewardViewAction> listRewardInfoAction;
		/// <summary>
		/// actionIndex starts at -1 so the first advance lands on index 0.
		/// </summary>
		protected int actionIndex = -1;

		protected override void Awake ()
		{
			base.Awake();
			listRewardIntoCreation = new List<RewardViewCreation>();
			listRewardInfoAction = new List<RewardViewAction>();
		}
		
		private void Start()
		{
		}

#region initView
		
		private void InitView()
		{
			// The buttons get their handlers here; the button list itself is set active by the
			// final action queued in InitRewardViews.
			view.buttonListView.btnLeaveEventListener.onClick = OnClickLeave;
			view.buttonListView.btnTryAgainEventListener.onClick = OnClickAgain;
			battlePointSliderCtrl.Init();

            CreateRewardViews();
		}

        private void CreateRewardViews()
        {
            // The creation list must be complete before views are built from it.
            GenrRewardViewCreations();
            InitRewardViews();
        }

        private void GenrRewardViewCreations()
        {
            DataBattlePvp.Item item = CommData.BattlePVP.item;

            // BattlePoint is queued first so its slider plays before any reward.
            if (item.reward_pvp_exp != 0)
            {
                AddRewardViewCreation(RewardViewCreation.Type.BattlePoint, null);
            }

            // Reward rows are queued only when has_reward is 1. TitleGet goes first so that it
            // becomes the parent frame of the detail rows.
            if (item.has_reward == 1)
            {
                AddRewardViewCreation(RewardViewCreation.Type.TitleGet, null);
                if (item.reward.diamond > 0)
                {
                    AddRewardViewCreation(RewardViewCreation.Type.Crystal, item.reward.diamond);
                }

                if (item.reward.unit_id > 0)
                {
                    AddRewardViewCreation(RewardViewCreation.Type.Unit, item.reward.unit_id);
                }

                if (!string.IsNullOrEmpty(item.reward.weapon_code))
                {
                    AddRewardViewCreation(RewardViewCreation.Type.Weapon, item.reward.weapon_code);
                }

                if (!string.IsNullOrEmpty(item.reward.armor_code))
                {
                    AddRewardViewCreation(RewardViewCreation.Type.Armor, item.reward.armor_code);
                }

                if (!string.IsNullOrEmpty(item.reward.accessory_code))
                {
                    AddRewardViewCreation(RewardViewCreation.Type.Accessory, item.reward.accessory_code);
                }
            }

            // A rank-up is found by comparing the level for the experience before this battle with
            // the level after it. With pvp_exp 120 and reward_pvp_exp 30, the levels for 90 and
            // 120 are compared, and a rise queues the rank-up title and the new honor name.
            if (item.reward_pvp_exp != 0)
            {
                BattlePointCalculator befCalculator = new BattlePointCalculator(item.pvp_exp - item.reward_pvp_exp);
                BattlePointCalculator aftCalculator = new BattlePointCalculator(item.pvp_exp);
                
                if (befCalculator.level < aftCalculator.level)
                {
                    AddRewardViewCreation(RewardViewCreation.Type.TitleRankUp, null);
                    AddRewardViewCreation(RewardViewCreation.Type.HonorName, DataMasterHonorList.GetDisplayName(aftCalculator.level));
                }
            }
        }

        private void InitRewardViews()
        {
            // One frame per section. A section whose creation never appears keeps null data, and
            // EnterFrame and LeaveFrame then skip it.
            Frame battlePointFrame = new Frame();
            Frame rewardFrame = new Frame();
            Frame rankUpFrame = new Frame();

            foreach (RewardViewCreation creation in listRewardIntoCreation)
            {
                switch(creation.type)
                {
                    case RewardViewCreation.Type.TitleGet:
                    {
                        RewardTitleView rewardTitleView = view.rewardView.CreateRewardTitle();
                        rewardTitleView.SetSpriteName("pvp_reward");
                        rewardFrame.data = creation;
                        // The title view stands for the whole section, so its animation and its
                        // hiding wrap around the detail rows.
                        rewardFrame.gameObj = rewardTitleView.gameObject;
                        break;
                    }
                    case RewardViewCreation.Type.BattlePoint:
                    {
                        // BattlePoint has no view of its own; its frame drives
                        // battlePointSliderCtrl.
                        battlePointFrame.data = creation;
                        break;
                    }
                    case RewardViewCreation.Type.Crystal:
                    {
                        RewardDetailView rewardDetailView = view.rewardView.CreateRewardDetail();
                        rewardDetailView.CreateSpriteCrystal();
                        // data was stored as the int diamond count, so this cast matches the
                        // creation made in GenrRewardViewCreations.
                        rewardDetailView.labelText.text = BattlePvpResultManager.LocStringFormat("sc_battle_pvp_result_award_crystal", (int)creation.data);
                        rewardFrame.AddChild(new Frame(){data = creation, gameObj = rewardDetailView.gameObject});
                        break;
                    }
                    case RewardViewCreation.Type.Unit:
                    {
                        RewardDetailView rewardDetailView = view.rewardView.CreateRewardDetail();
                        SetUpRewardUnitView(rewardDetailView, creation.data);
                        rewardFrame.AddChild(new Frame(){data = creation, gameObj = rewardDetailView.gameObject});
                        break;
                    }
                    case RewardViewCreation.Type.Weapon:
                    case RewardViewCreation.Type.Armor:
                    case RewardViewCreation.Type.Accessory:
                    {
                        RewardDetailView rewardDetailView = view.rewardView.CreateRewardDetail();
                        SetUpRewardEqptView(rewardDetailView, creation.data);
                        rewardFrame.AddChild(new Frame(){data = creation, gameObj = rewardDetailView.gameObject});
                        break;
                    }
					case RewardViewCreation.Type.TitleRankUp:
					{
						RewardTitleView rewardTitleView = view.rewardView.CreateRewardTitle();
						rewardTitleView.SetSpriteName("pvp_rank");
						rankUpFrame.data = creation;
						rankUpFrame.gameObj = rewardTitleView.gameObject;
						break;
					}
					case RewardViewCreation.Type.HonorName:
					{
						RewardDetailView rewardDetailView = view.rewardView.CreateRewardDetail();
						rewardDetailView.CreateSpriteHonorName();
						// Puts the localized honor label before the new honor name, separated by a
						// space.
						rewardDetailView.labelText.text = string.Format(Localization.instance.Get("sc_battle_pvp_result_honor_name") + " {0}", (string)creation.data);
						rankUpFrame.AddChild(new Frame(){data = creation, gameObj = rewardDetailView.gameObject});
						break;
					}
                }
            }
            // Sections are flattened in fixed order: battle points, rewards, rank-up. For one
            // crystal reward this gives: title plays, wait 0.3 s, crystal plays, wait 1.3 s,
            // crystal hidden, wait 0.1 s, title hidden.
            FlatFrame(battlePointFrame);
            FlatFrame(rewardFrame);
            FlatFrame(rankUpFrame);

            // This is always the last action, and since it is not a timer, the run goes straight
            // through it and ends when the index passes the end of the list.
            AddActionSetActive(view.buttonListView.gameObject, true);
        }

        private void FlatFrame(Frame frame)
        {
            EnterFrame(frame);

            foreach (Frame child in frame.listChild)
            {
                FlatFrame(child);
            }
            LeaveFrame(frame);
        }

        private void EnterFrame(Frame frame)
        {
            RewardViewCreation data = (RewardViewCreation)frame.data;
            if (data == null)
            {
                return;
            }

            switch (data.type)
            {
                case RewardViewCreation.Type.BattlePoint:
                {
                    // Sets the slider's duration and starts it, then holds the sequence for the
                    // same 1.3 s.
                    AddActionFrame(gameObject, battlePointSliderCtrl, 1.3f);
                    AddActionTimer(gameObject, 1.3f, OnActActionTimeUp);
                    break;
                }
                case RewardViewCreation.Type.TitleGet:
				case RewardViewCreation.Type.TitleRankUp:
                {
                    // Titles pause only 0.3 s before their first row; reward rows use the 1.3 s
                    // default and honor names use 2 s.
                    AddDefaultRewardPlayAnim(frame.gameObj, ACTION_SLIDE_IN_TIME);
                    break;
                }
                case RewardViewCreation.Type.Crystal:
                case RewardViewCreation.Type.Unit:
                case RewardViewCreation.Type.Weapon:
                case RewardViewCreation.Type.Armor:
                case RewardViewCreation.Type.Accessory:
                {
                    AddDefaultRewardPlayAnim(frame.gameObj);
                    break;
                }
				case RewardViewCreation.Type.HonorName:
				{
					AddDefaultRewardPlayAnim(frame.gameObj, 2f);
					break;
				}
            }
        }

        private void LeaveFrame(Frame frame)
        {
            RewardViewCreation data = (RewardViewCreation)frame.data;
            if (data == null)
            {
                return;
            }

            switch (data.type)
            {
                // Titles are hidden with no timer after them, so the next section's first action
                // runs in the same step.
                case RewardViewCreation.Type.TitleGet:
				case RewardViewCreation.Type.TitleRankUp:
                {
                    AddActionSetActive(frame.gameObj, false);
                    break;
                }
                case RewardViewCreation.Type.Crystal:
                case RewardViewCreation.Type.Unit:
                case RewardViewCreation.Type.Weapon:
                case RewardViewCreation.Type.Armor:
                case RewardViewCreation.Type.Accessory:
				case RewardViewCreation.Type.HonorName:
                {
                    AddDefaultRewardLeaveAnim(frame.gameObj);
                    break;
                }
            }
        }

		/// <summary>
		/// Queues a replay on the view's AnimGroupHandler and then a timer on this controller. The
		/// timer's callback resumes the run, so duration is how long the animation plays before the
		/// next action.
		/// </summary>
		private void AddDefaultRewardPlayAnim(GameObject viewGameObj, float duration = 1.3f)
        {
            AddActionPlayAnim(viewGameObj);
            AddActionTimer(gameObject, duration, OnActActionTimeUp);
        }

        private void AddDefaultRewardLeaveAnim(GameObject viewGameObj, float duration = 0.1f)
        {
            // Hides the row, then pauses for ACTION_SLIDE_OUT_TIME before the next action.
            AddActionSetActive(viewGameObj, false);
			AddActionTimer(gameObject, ACTION_SLIDE_OUT_TIME, OnActActionTimeUp);
        }

        private void AddDefaultRewardViewAction(GameObject viewGameObj)
        {
            AddDefaultRewardPlayAnim(viewGameObj);
            AddDefaultRewardLeaveAnim(viewGameObj);
        }

        private void AddRewardViewCreation(RewardViewCreation.Type type, object data)
        {
            RewardViewCreation creation = new RewardViewCreation();
            creation.type = type;
            creation.data = data;

            listRewardIntoCreation.Add(creation);
        }

        private void AddActionPlayAnim(GameObject targetGameObj)
        {
            RewardViewActionPlayAnim playAnim = new RewardViewActionPlayAnim();
            playAnim.targetGameObj = targetGameObj;

            listRewardInfoAction.Add(playAnim);
        }

        private void AddActionSetActive(GameObject targetGameObj, bool active)
        {
            RewardViewActionSetActive setActive = new RewardViewActionSetActive();
            setActive.targetGameObj = targetGameObj;
            setActive.active = active;

            listRewardInfoAction.Add(setActive);
        }

        /// <summary>
        /// The timer is scheduled on targetGameObj; every call here passes this controller's game
        /// object.
        /// </summary>
        private void AddActionTimer(GameObject targetGameObj, float duration, System.Action callback)
        {
            RewardViewActionTimer timer = new RewardViewActionTimer();
            timer.targetGameObj = targetGameObj;
            timer.duration = duration;
            timer.callback = callback;

            listRewardInfoAction.Add(timer);
        }
        
        /// <summary>
        /// A frame action does not pause the run, so EnterFrame queues a timer right after it.
        /// </summary>
        private void AddActionFrame(GameObject targetGameObj, IRewardFrame rewardFrame, float duration, System.Action callback = null)
        {
            RewardViewActionFrame frame = new RewardViewActionFrame();
            frame.targetGameObj = targetGameObj;
            frame.rewardFrame = rewardFrame;
            frame.duration = duration;
            frame.callback = callback;

            listRewardInfoAction.Add(frame);
        }

        /// <summary>
        /// Advances before acting, so each call starts with the action after the last one run.
        /// Actions that are not timers run one after another at once. The loop stops after starting
        /// a timer, whose callback calls back in here, or when the index passes the end. With
        /// [play, timer, hide], play and the timer run now and hide runs when the timer fires.
        /// </summary>
        private void ActNextRewardViewAction()
        {
            while (true)
            {
                NextRewardViewAction();

                RewardViewAction curAction = GetCurRewardViewAction();

                if (curAction == null)
                {
                    break;
                }

                curAction.Act();

                if (curAction is RewardViewActionTimer)
                {
                    break;
                }
            }
        }

        private RewardViewAction GetCurRewardViewAction()
        {
            return GetRewardViewAction(actionIndex);
        }

        private void NextRewardViewAction()
        {
            ++actionIndex;
        }

        private RewardViewAction GetRewardViewAction(int index)
        {
            // Indexes out of range, the initial -1 and any past the end, give null, which ends the
            // run.
            if (index >= 0 && index < listRewardInfoAction.Count)
            {
                return listRewardInfoAction[index];
            }
            return null;
        }

        private void OnActActionTimeUp()
        {
            ActNextRewardViewAction();
        }
#endregion

#region set up reward view element
        private void SetUpRewardUnitView(RewardDetailView rewardUnitView, object data)
        {
            // data holds the int unit id, and the master table is keyed by its string form. An
            // unknown id leaves the row with no text or icon.
            string unitId = ((int)data).ToString();
            
            if (CommData.MasterUnitFriendly.unitItems.ContainsKey(unitId))
            {
                rewardUnitView.labelText.text = BattlePvpResultManager.LocStringFormat("sc_battle_pvp_result_gain_eqpt", 
                                                                                       CommData.MasterUnitFriendly.unitItems[unitId].unit_name);

                // Reading unitIconHandler creates the icon, so the scale and position apply before
                // the coroutine loads the image.
                rewardUnitView.unitIconHandler.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				rewardUnitView.unitIconHandler.transform.localPosition = new Vector3(-6f, 0, 0);
                StartCoroutine(SetUpRewardUnitIcon(rewardUnitView, unitId, "1"));
            }
        }

        private IEnumerator SetUpRewardUnitIcon(RewardDetailView rewardUnitView, string unitId, string level)
        {
            // The layer change waits until the icon coroutine has finished.
            yield return StartCoroutine(rewardUnitView.unitIconHandler.setUnitIcon(unitId, "1"));
            UITools.ChangeLayersRecursively(rewardUnitView.transform, gameObject.layer);
        }

        private void SetUpRewardEqptView(RewardDetailView rewardEqptView, object data)
        {
            // data holds the equipment code string; a code with no entry in eqptList leaves the
            // row empty.
            string eqptCode = (string)data;
            DataEquipmentBase.EqptBase eqptBase = CommData.eqptList.getDataByCode(eqptCode);
            
            if (eqptBase != null)
            {
                rewardEqptView.labelText.text = BattlePvpResultManager.LocStringFormat("sc_battle_pvp_result_gain_eqpt", eqptBase.name);

                rewardEqptView.eqptImgHandler.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				rewardEqptView.eqptImgHandler.transform.localPosition = new Vector3(-6f, 0, 0);
                StartCoroutine(SetUpRewardEqptIcon(rewardEqptView, eqptBase.eqpt_code));
            }
        }

        private IEnumerator SetUpRewardEqptIcon(RewardDetailView rewardEqptView, string eqptCode)
        {
            yield return StartCoroutine(rewardEqptView.eqptImgHandler.setImage(eqptCode));
			UITools.ChangeLayersRecursively(rewardEqptView.transform, gameObject.layer);
        }
#endregion

        /// <summary>
        /// Starts the run at the first queued action, so Init must already have filled the list.
        /// </summary>
        private void OnStateReward()
        {
		ActNextRewardViewAction();
        }
    
        private void OnClickLeave(GameObject gameObj)
        {
            // Requests a scene change to "sc_top" with the leave animation; trying again sends
            // "BattlePvpResult.Again" with an empty value.
            MessageManager.Send("Scene.ChangeWithLeaveAnimation", "sc_top");
        }

        private void OnClickAgain(GameObject gameObj)
        {
            MessageManager.Send("BattlePvpResult.Again", string.Empty);
        }

		protected override void HdrStateChanged (Message msg)
		{
			// Parses the state name; only Init and Reward do any work here.
			BattlePvpResultManager.State state = CommTools.ParseEnum<BattlePvpResultManager.State>(msg.MessageValue);
			
			switch(state)
			{
			case BattlePvpResultManager.State.Init:
				InitView();
				break;
			case BattlePvpResultManager.State.Reward:
				OnStateReward();
				break;

			}
		}
	}
}
