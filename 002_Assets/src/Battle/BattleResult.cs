/*
 * Runs the post-battle result screen. Start reads the mission start data and sends the
 * mission-success request. listenSuccess runs on the BattleReward.Update message with a
 * DataMissionSuccess and plays the whole sequence: exp bar, reward grid, money and exp labels, exp
 * count-up with level-ups, level-up notices, crystals, then units, the stage-clear animation and a
 * friend invite for a supporter. Taps and closing the unit profile set isSkip, which cuts most
 * waits short. The skip button, or a tap once isEnd is set, changes to the quest or event quest
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Velnelix.ServerAccess;
using Velnelix.ServerResponse;

public class BattleResult : MessageBehaviour
{
	public const string key_friend		= "Sc_battle_reward_msg_friend";
	public const string key_stamina		= "Sc_battle_reward_msg_stamina";
	public const string key_cost		= "Sc_battle_reward_msg_cost";
	public const string key_move		= "Sc_battle_reward_msg_move";
	public const string key_recover		= "Sc_battle_reward_msg_recover";

	public APIMissionSuccess api_success;

	//  load or generate unit for reward dialog
	public ShowUnit api_unit;

	//  items reward
	public UILabel lbl_name;
	public UILabel lbl_money;
	public UILabel lbl_exp;
	//  to UI
	public UILabel lbl_exp_require;
	public UISlider sld_exp_require;
	public GameObject obj_Levelup;

	//  message of approvement
	public UIPanel pnl_detail;
	public UILabel lbl_detail;
	public UILabel lbl_recover;

	public UIPanel pnl_unit;

	public GameObject reward_count_panel;
	public GameObject childPrefab;
    public GameObject parentGrid;

    public GameObject lightEffect;

    public GameObject skipButton;

    public GameObject animationClear;
    public GameObject animationGet;

    /// <summary>
    /// Set in Start when only the event log id is non-zero; it picks both the request flag and the
    /// scene to return to.
    /// </summary>
    private bool isEventQuest = false;

    /// <summary>
    /// Becomes true only after listenSuccess finishes; until then a tap only sets isSkip.
    /// </summary>
    private bool isEnd = false;
	/// <summary>
	/// While true, most waits in the sequence are skipped; listenSuccess clears it before the unit
	/// phase and showUnit clears it for each detailed unit.
	/// </summary>
	private bool isSkip = false;

	//以下、追加修正
	private bool		isLoading  = false;

	/// <summary>
	/// Kept if already assigned before Start; otherwise read from CommData.MissionStart.
	/// </summary>
	private DataMissionStart			start;
	private DataMissionSuccess			success;

    /// <summary>
    /// Loaded in Start; showCrystal adds every reward unit to it and saves it once.
    /// </summary>
    private DataCollectionUnitList dataCollectionUnitList;

	private bool playCountingSound = false;

	/// <summary>
	/// Grid items in reward order; item i is paired with success.item.reward_units[i] in
	/// createCrystal.
	/// </summary>
	private List<GameObject> list = new List<GameObject>();

    /// <summary>
    /// ユニットリストが更新されたかどうか
    /// </summary>
    private bool isRefreshFinished = false;

	void Start()
	{
		if (start == null)
			start = CommData.MissionStart;

		initDisp ();

        dataCollectionUnitList = LocalStorage<DataCollectionUnitList>.LoadFromJson();

		long val_id		 =	0;
        int diamond_count = start.UseDiamondCount;

		// The quest log id wins when non-zero; with quest id 0 and event id 42, val_id is 42 and
		// isEventQuest is true; if both are zero, 0 is sent.
		if (start.item.member_quest_mission_battle_log_id != 0){
			val_id			 =	start.item.member_quest_mission_battle_log_id;
		}
		else if (start.item.member_event_quest_mission_battle_log_id != 0){
			val_id			 =	start.item.member_event_quest_mission_battle_log_id;
			isEventQuest	 =	true;
		}

		DaemonManager.SetAllDaemonsActive(true);

		// Arguments in order: log id, the event flag as "True" or "False" text, and the diamond
		// count.
		StartCoroutine (api_success.request(new object[]{ val_id, isEventQuest.ToString(), diamond_count }));

		Messenger.SendToListeners(new Message("Scene.BottomCommonUIActive", bool.FalseString));
        // The skip button leaves at any point, through the same isLoading guard as a final tap.
        UIEventListener.Get(skipButton).onClick = delegate(GameObject gameObject) {
            OnFinish();
        };
    }

	void OnEnable()
	{
		// Handler methods are named by string, so renaming closeEffect, listenSuccess, listenTap
		// or OnDetailClose silently breaks these links.
		Messenger.RegisterListener(new Listener("CommonUI.DisplayNextContent", gameObject, "closeEffect") );
		Messenger.RegisterListener(new Listener("BattleReward.Update", gameObject, "listenSuccess") );
		Messenger.RegisterListener(new Listener("BattleReward.TapScreen", gameObject, "listenTap") );

		Messenger.RegisterListener(new Listener("UnitList.DisplayProfile", gameObject, "OnDetailClose") );
	}

	void OnDisable()
	{
		Messenger.RemoveListener("CommonUI.DisplayNextContent", gameObject);
		Messenger.RemoveListener("BattleReward.Update", gameObject);
		Messenger.RemoveListener("BattleReward.TapScreen", gameObject);

		Messenger.RemoveListener("UnitList.DisplayProfile", gameObject);
	}

	void initDisp()
	{
		lbl_name.text	= start.item.mission_name;
		// Empty until SetExpBar fills the bar with pre-battle values.
		lbl_exp_require.text = null;
		sld_exp_require.value = 0f;
	}

	void listenTap(Message msg)
	{
		if (isEnd)
        {
            OnFinish();
            return;
        }

		isSkip = true;
	}

    private void OnFinish()
    {
        // Guard so that a double tap, or a tap plus the skip button, sends only one scene change.
        if (!isLoading)
        {
            isLoading = true;
            if (isEventQuest)		Messenger.SendToListeners(new Message("Scene.Change", "sc_event_quest"));
            else					Messenger.SendToListeners(new Message("Scene.Change", "sc_quest_story"));
        }
    }

	void OnDetailClose(Message msg)
	{
		// The value is "true" or "false" text, and bool.Parse throws on anything else; false means
		// the profile closed, which skips the current waits.
		var opend = bool.Parse(msg.MessageValue);
		if (opend == false)
			isSkip = true;
	}

	IEnumerator listenSuccess(ObjectMessage m)
	{
		success = (DataMissionSuccess)m.obj;

		// A null result sends the player to the top scene and ends the sequence.
		if (success == null) {
			Messenger.SendToListeners(new Message("Scene.Change", "sc_top"));
			yield break;
		}

		isEnd = false;

		// The bar shows the pre-battle state before the reward grid is built and counted up.
		SetExpBar();

        reward_count_panel.SetActive(true);

		//	render item content
		yield return StartCoroutine(createCrystal());

		// Every wait guarded like this one is dropped once the player taps, so the labels appear
		// at once.
		if (!isSkip)
			yield return new WaitForSeconds(1);
		lbl_money.gameObject.SetActive(true);
		lbl_money.text = success.item.reward_money.ToString();

		PlaySECounting();

		if (!isSkip)
			yield return new WaitForSeconds(0.5f);
		lbl_exp.gameObject.SetActive(true);
		lbl_exp.text = success.item.reward_user_exp.ToString();

		PlaySECounting();

		if (!isSkip)
			yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(CountupExp());

		// Swaps to the detail panel for level-up notices; pnl_unit comes back after them.
		pnl_detail.alpha = 1;
		pnl_unit.alpha = 0;

		// Each of the three notices needs a level-up plus its own flag. All three reuse
		// lbl_detail, which is hidden and has its TweenScale reset so the pop-in replays for each
		// new text.
		if (success.item.on_member_level_up == 1 && success.item.level_up_info.on_max_friend_count_up == 1) {
			PlaySoundWordsPopup();
			lbl_detail.gameObject.SetActive (false);
			lbl_detail.text	= string.Format( Localization.instance.Get(key_friend), success.item.level_up_info.max_friend_count );
			// Shown only when the formatted text differs from the bare key.
			if (lbl_detail.text != key_friend) {
				lbl_detail.gameObject.GetComponent<TweenScale>().Reset();
				lbl_detail.gameObject.SetActive (true);
				if (!isSkip)
					yield return new WaitForSeconds(1);
			}
		}
		if (success.item.on_member_level_up == 1 && success.item.level_up_info.on_max_stamina_up == 1) {
			PlaySoundWordsPopup();
			lbl_detail.gameObject.SetActive (false);
			lbl_detail.text	= string.Format( Localization.instance.Get(key_stamina), success.item.level_up_info.max_stamina );
			if (lbl_detail.text != key_stamina) {
				lbl_detail.gameObject.GetComponent<TweenScale>().Reset();
				lbl_detail.gameObject.SetActive (true);
				if (!isSkip)
					yield return new WaitForSeconds(1);
			}
		}
		if (success.item.on_member_level_up == 1 && success.item.level_up_info.on_max_cost_up == 1) {
			PlaySoundWordsPopup();
			lbl_detail.gameObject.SetActive (false);
			lbl_detail.text	= string.Format( Localization.instance.Get(key_cost), success.item.level_up_info.max_cost );
			if (lbl_detail.text != key_cost) {
				lbl_detail.gameObject.GetComponent<TweenScale>().Reset();
				lbl_detail.gameObject.SetActive (true);
				if (!isSkip)
					yield return new WaitForSeconds(1);
			}
		}

		// Any level-up shows the recover note in its own label, which stays visible.
		if (success.item.on_member_level_up == 1) {
			PlaySoundWordsPopup();
			lbl_recover.text = Localization.instance.Get(key_recover);
			if (lbl_recover.text != key_recover) {
				lbl_recover.gameObject.GetComponent<TweenScale>().Reset();
				lbl_recover.gameObject.SetActive (true);
				if (!isSkip)
					yield return new WaitForSeconds(1);
			}
		}

		// Cleared so that the crystal and unit phases start unskipped, even after an earlier tap.
		isSkip = false;
		if (!isSkip)
			yield return new WaitForSeconds(1);
		pnl_detail.alpha = 0;

		pnl_unit.alpha = 1;

		yield return new WaitForSeconds(1);

		// Both phases need at least one reward unit. showCrystal marks all crystals at once, then
		// showUnit reveals the units one by one.
		if (success.item.reward_units.Count > 0) {
			yield return StartCoroutine( showCrystal() );
		}

		if (success.item.reward_units.Count > 0) {
			yield return StartCoroutine( showUnit() );
			yield return new WaitForSeconds(0.1f);
		}

		// Clear animation, a two-second pause, then the Get animation; these waits ignore isSkip.
		if (success.item.on_stage_clear == 1)
        {
            animationClear.SetActive(true);
            AnimGroupHandler ani = animationClear.GetComponent<AnimGroupHandler>();
            ani.replay = true;
			PlaySoundWordsPopup();
            yield return new WaitForSeconds(2);
            animationGet.SetActive(true);
            ani = animationGet.GetComponent<AnimGroupHandler>();
			ani.replay = true;
			PlaySoundWordsPopup();
        }

		// Offers an invite only when there was a supporter who is neither a friend nor already
		// asked; ids are compared as strings.
		if (start.supporter != null && FriendController.IsFriendID(start.supporter.member_id.ToString()) == false && FriendController.IsRequestingPersonID(start.supporter.member_id.ToString()) == false)
		{
			yield return new WaitForSeconds(2.0f);
			ShowSendInvitationDialog(start.supporter);
		}

        yield return new WaitForSeconds(1);
		// From here on, a tap leaves the screen.
		isEnd = true;
		//	ゲージが最大まで終了し、最後の獲得奇跡＆ユニットが表示し終わった後にタッチしたら、ダイアログを閉じる
	}

	void closeEffect(Message m)
	{
		// Hides the light that showUnit turns on for a detailed unit.
		lightEffect.SetActive(false);
	}

    /// <summary>
    /// Waits one frame, then adds every item's unit to the collection list with false and shows its
    /// crystal; the list is saved once after the loop.
    /// </summary>
    IEnumerator showCrystal()
    {
        yield return 0;
        if(list.Count == 0)
        {
            yield break;
        }
        
        BattleRewardItem rewardItem = null;
        for(int i = 0;i < list.Count;i++)
        {
            rewardItem = list[i].GetComponent<BattleRewardItem>();
            var unit = rewardItem.GetUnit();
            dataCollectionUnitList.Add(unit.unit_id, false);
            rewardItem.syncShowCrystal();
            
        }
        dataCollectionUnitList.save();
        yield return new WaitForSeconds(0f);
    }

	/// <summary>
	/// Reveals items in grid order. An item needing detail gets the light effect, a rarity sound
	/// and the profile for up to three seconds; isSkip ends that at the next one-second check.
	/// Other items wait a second and play a plain open sound.
	/// </summary>
	IEnumerator showUnit()
	{

		yield return 0;

		if (list.Count == 0)
        {
			yield break;
        }

		BattleRewardItem rewardItem = null;
		for (int i = 0; i < list.Count; i++)
		{
			rewardItem = list[i].GetComponent<BattleRewardItem>();
            var unit = rewardItem.GetUnit();
            if (rewardItem.NeedDetail())
            {
                if (!isSkip)
                    yield return new WaitForSeconds(0.8f);

                 lightEffect.SetActive(true);
				 Messenger.SendToListeners(new Message("BattleReward.GetUnitEffect", string.Empty));

                Messenger.SendToListeners(new ObjectMessage("UnitList.Selected", unit));
                AudioTool.PlayGachaRaritySound(unit.rarity);
                yield return new WaitForSeconds(0.8f);
                Messenger.SendToListeners(new ObjectMessage("UnitList.DetailProtectHide", null));
                Messenger.SendToListeners(new ObjectMessage("UnitList.SetEqptAddValue", unit));
                Messenger.SendToListeners(new Message("UnitList.DisplayProfile", "true"));

                // Started with the current isSkip before it is cleared below, so a skipped item
                // appears without its animation.
                StartCoroutine(rewardItem.syncShowUnit(isSkip));

				// Each detailed unit gets its own window, and a new tap during it ends the loop
				// early.
				isSkip = false;
                if (!isSkip)
                {
                    for (int ii = 0; ii < 3; ii++)
                    {
                        yield return new WaitForSeconds(1f);
                        if (isSkip)
                            break;
                    }
                }
                Messenger.SendToListeners(new Message("UnitList.DisplayProfile", "false"));

            }
            else
            {
                if (!isSkip)
                    yield return new WaitForSeconds(1f);

				StartCoroutine(rewardItem.syncShowUnit(isSkip));
                PlayKnownUnitSound();
            }
		}
	}

	/// <summary>
	/// Places pre-battle exp, the stored exp minus this reward, within the current level's span. If
	/// the formula gives 100 for this level and 300 for the next and pre-battle exp is 150: current
	/// is 50, next is 200, the label shows 150 and the slider 0.25, rounded to two decimals.
	/// </summary>
	void SetExpBar()
	{
		DataMemberMe me = LocalStorage<DataMemberMe>.LoadFromJson();

		me.item.member_exp -= success.item.reward_user_exp;

		long current_need_exp	= VELNELIX.FORMULA.culc_exp_member_from_level(me.item.member_level);
		long next_need_exp		= VELNELIX.FORMULA.culc_exp_member_from_level(me.item.member_level + 1);
		
		long current			= me.item.member_exp - current_need_exp;
		long next				= next_need_exp - current_need_exp;
			
		long count_at			= next - current;
		long count_up			= current;

		float rate				= (float)Mathf.Round( (float)count_up / (float)next * 100) / 100;

        lbl_exp_require.text	= count_at.ToString();
		sld_exp_require.value	= rate;
	}

	/// <summary>
	/// Repeats SetExpBar's set-up, then counts the reward into the bar one point per step, 0.01 s
	/// apart unless skipped. When count_at reaches zero, it adds count_up to member_exp, recomputes
	/// the span, resets count_up and plays the level-up animation. The loop ends when the reward is
	/// used up. The loaded data is changed only in memory here.
	/// </summary>
	IEnumerator CountupExp()
	{
		DataMemberMe me = LocalStorage<DataMemberMe>.LoadFromJson();

		//	render exp bar - start
		me.item.member_exp -= success.item.reward_user_exp;

		long current_need_exp	= VELNELIX.FORMULA.culc_exp_member_from_level(me.item.member_level);
		long next_need_exp		= VELNELIX.FORMULA.culc_exp_member_from_level(me.item.member_level + 1);
		
		long current			= me.item.member_exp - current_need_exp;
		long next				= next_need_exp - current_need_exp;
			
		long count_at			= next - current;
		long count_up			= current;

		float rate				= (float) Mathf.Round( (float)count_up / (float)next * 100) / 100;

		long reward_exp			= success.item.reward_user_exp;
		
		if (!isSkip)
			yield return new WaitForSeconds(1);

		// Not awaited: the sound loop runs alongside until StopPlayCountingSound after the loop.
		StartCoroutine( PlayCountingSound() );

		while (
			count_at > 0 &&
			reward_exp > 0
		) {

			count_up++;
			count_at = next - count_up;
			reward_exp--;

			rate = (float) Mathf.Round( (float)count_up / (float)next * 100) / 100;

            lbl_exp_require.text	= count_at.ToString();
			sld_exp_require.value	= rate;

			//	levelup flow
			if (count_at <= 0) {

				me.item.member_exp += count_up;

				current_need_exp	= VELNELIX.FORMULA.culc_exp_member_from_level(me.item.member_level);
				next_need_exp		= VELNELIX.FORMULA.culc_exp_member_from_level(me.item.member_level + 1);

				current				= me.item.member_exp - current_need_exp;
				next				= next_need_exp - current_need_exp;

				count_up			= 0;
				count_at			= next - count_up;

				rate = (float) Mathf.Round( (float)count_up / (float)next * 100) / 100;

				if (!isSkip)
					obj_Levelup.GetComponent<AnimGroupHandler>().replay = true;
				if (!isSkip)
					yield return new WaitForSeconds(0.5f);

                lbl_exp_require.text	= count_at.ToString();
				sld_exp_require.value	= rate;
				
				if (!isSkip)
					yield return new WaitForSeconds(0.5f);
			}

			if (!isSkip)
				yield return new WaitForSeconds(0.01f);
		} //	end of count-up loop

		StopPlayCountingSound();
	}

	/// <summary>
	/// Plays the counting sound every 0.03 s; the flag is checked after each wait, so clearing it
	/// ends the loop.
	/// </summary>
	IEnumerator PlayCountingSound()
	{
		playCountingSound = true;
		while(true)
		{
			PlaySECounting();
			yield return new WaitForSeconds(0.03f);
			if(!playCountingSound)
				break;
		}
		yield return new WaitForSeconds(0);
	}

	void StopPlayCountingSound()
	{
		playCountingSound = false;
	}

	/// <summary>
	/// These helpers only send a sound name to AudioCenter.PlaySE listeners.
	/// </summary>
	void PlayKnownUnitSound()
	{
		Messenger.SendToListeners(new Message("AudioCenter.PlaySE", "ui_open"));
   }

	void PlaySECounting()
	{
		Messenger.SendToListeners(new Message("AudioCenter.PlaySE", "ui_counting"));
	}

	void PlaySoundWordsPopup()
	{
		Messenger.SendToListeners(new Message("AudioCenter.PlaySE", "bt_click"));
	}

	/// <summary>
	/// Builds the grid from rewards of enemies whose has_reward is 1, in the first battle_count
	/// battles. It then waits for the unit list refresh and binds each item to the owned unit in
	/// success.item.reward_units at the same index.
	/// </summary>
	IEnumerator createCrystal()
	{
        //  get unit-reward
	    List<EnemyPatterns.BattleReward> current_rewards = new List<EnemyPatterns.BattleReward>();
		int current_index = start.item.battle_count;
		for (int i = 0; i < current_index; i++) {
			for (int j = 0; j < start.item.enemy_patterns[i].Count; j++) {

				if (start.item.enemy_patterns[i][j].has_reward != 1)
					continue;

				current_rewards.Add(start.item.enemy_patterns[i][j].reward);
			}
		}

        //  剰余が出たら消す
        var ChildCount = parentGrid.transform.childCount;
		// Destroy takes effect at the end of the frame, so indexing by the count taken before the
		// loop stays valid.
		for (int i = 0; i < ChildCount; i++)
        {
            var child = parentGrid.transform.GetChild(i);
			Destroy(child.gameObject);
		}

		if (current_rewards.Count <= 0)
			yield break;

        IDictionary<string, bool> needDetail = new Dictionary<string, bool>();

        int k = 0;
		foreach (var rew in current_rewards)
        {
			var instance = Instantiate(childPrefab) as GameObject;

            // Five items per row: k = 7 gives row 1, column 2 and position (220, -120, 0).
            int q = k / 5;
            int p = k % 5;
            var pos = new Vector3(110 * p, q * -120, 0);

			instance.transform.parent = parentGrid.transform;
			instance.transform.localPosition = pos;
			instance.transform.localScale = Vector3.one;
			instance.layer = parentGrid.transform.gameObject.layer;

            var reward = instance.GetComponentInChildren<BattleRewardItem>();
            if (reward != null)
            {
                reward.enabled = true;
                bool detail = false;
                // Only the first reward of a unit_id decides; it needs detail when that id is not
                // in CommData.CachedUnits.
                if (needDetail.ContainsKey(rew.unit_id) == false)
                {
                    if (CommData.CachedUnits.ContainsKey(rew.unit_id) == false)
                    {
                        detail = true;
                    }
                    needDetail[rew.unit_id] = detail;
                }
                reward.SetUnitID(rew.unit_id);
			}
            list.Add(instance);
            ++k;
		}

        // Reset before the call; RefreshUnitListFinished sets it, and the loop yields a frame at a
        // time until then.
        isRefreshFinished = false;
        UnitListManager.RefreshUnitList(RefreshUnitListFinished);
        while (isRefreshFinished == false)
        {
            yield return null;
        }

        int index = -1;
        foreach (var go in list)
        {
            ++index;
            var reward = go.GetComponentInChildren<BattleRewardItem>();
            var id = reward.GetUnitID();
            // reward_units needs at least as many entries as the grid, in the same order, or this
            // index goes out of range.
            var memberUnitId = success.item.reward_units[index].member_unit_id;
            var unit = CommCtrl.unitList.Get(memberUnitId);

            if (unit != null)
            {
                reward.SetUnit(unit, needDetail[id]);
                // Later items with the same id get false, so the profile appears once per new
                // unit.
                needDetail[id] = false;
            }
            else
            {
                // A missing owned unit leaves the item without unit data and is only logged.
                Debug.LogWarning(string.Format("Data Not Found!! unitId={0}. memberUnitId={1}.", id ,memberUnitId));
            }
        }

		yield break;
	}

    private void RefreshUnitListFinished()
    {
        isRefreshFinished = true;
        Debug.Log("refresh finished");
    }

    /// <summary>
    /// Confirming the box calls SendFriendshipInvitation, which reads start.supporter again for the
    /// member id.
    /// </summary>
    private void ShowSendInvitationDialog(Velnelix.ServerResponse.DataSupporters.Supporter supporter)
	{
		MessageBox.FriendInviteConfirm box = new MessageBox.FriendInviteConfirm();

		box.memberName = supporter.member_name;
		box.unitCode = supporter.unit_id;
		box.unitLevel = supporter.unit_level;
		box.OnConfirmButtonClicked = SendFriendshipInvitation;

        box.Display();
	}

	private void SendFriendshipInvitation()
	{
		FriendAsk.CreateRequest(start.supporter.member_id);
	}
}
