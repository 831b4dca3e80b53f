/*
 * Controls entry to a PvP battle and starts it. On start it hides the content view, then shows
 * either a level dialog, a ticket dialog or the content. The confirm message sends the PvP request
 * with the party index most recently broadcast by the party selector. A successful request starts
 * the member and profile refreshes side by side, and the scene changes only once both have
 * succeeded. Any failed request clears the connecting dialog.
 */
using UnityEngine;
using System.Collections;
using Velnelix.ServerAccess;
using Battle.PvP;

public class BattlePvpEntranceManager : MonoBehaviour {
	public APIBattlePvp apiBattlePvp;
	public APIMemberMe apiMemberMe;
	public MyProfileShow apiMyProfileShow;
	public UIAtlas commAtlas;
	/// <summary>
	/// Party number sent with the PvP request. It stays 0 until a
	/// BattlePvpEntrance.OnPartyIndexChanged message arrives.
	/// </summary>
	protected int partyIndex;
	/// <summary>
	/// Both flags are reset on each PvP success, and IsDataUpdated needs both to be true, so
	/// whichever refresh finishes second triggers the scene change.
	/// </summary>
	protected bool memberMeUpdated = false;
	protected bool myProfileShowUpdated = false;

	protected string debugDataFileName = string.Empty;

	void Awake() {
		// Callbacks and message handlers are wired in Awake so they are in place before Start or
		// any confirm can issue a request.
		apiBattlePvp.extendSucceededCallBack = OnRequestPvpSuccess;
		apiBattlePvp.extendFailedCallBack = OnRequestFailed;
		apiMemberMe.updateCommonInfo = true;
		apiMemberMe.extendSucceededCallBack = OnRequestMemberMeSuccess;
		apiMemberMe.extendFailedCallBack = OnRequestFailed;
		apiMyProfileShow.extendSucceededCallBack = OnRequestMyProfileShowSuccess;
		apiMyProfileShow.extendFailedCallBack = OnRequestFailed;
		MessageManager.Register("BattlePvpEntrance.OnPartyIndexChanged", gameObject, HdrOnPartyIndexChanged);
		MessageManager.Register("BattlePvpEntrance.OnClickConfirm", gameObject, HdrOnClickConfirm);
	}

	void Start() {
		ShowMainScreen();
	}

	void ShowMainScreen() {
		ShowContentView(false);
		// The level check runs first; when it fails, the ticket check and dialog are skipped.
		if( GameSettingChecker.CheckPvpRequiredLevel() ==false )
		{
			ShowNotEnoughLevel();
			return;
		}
		if (!IsTicketEnough()) {
			ShowTicketNotEnough();
		} else {
			ShowContentView(true);
		}
	}

	void OnDestroy() {
		MessageManager.Remove("BattlePvpEntrance.OnPartyIndexChanged", gameObject);
		MessageManager.Remove("BattlePvpEntrance.OnClickConfirm", gameObject);
	}

	void ShowContentView(bool show) {
		MessageManager.Send("BattlePvpEntrance.ShowContentView", show.ToString());
	}

	void ShowTicketNotEnough() {
		// The first two actions return to the top scene. Recovering a ticket or closing the
		// crystal shop runs ShowMainScreen again, so both checks repeat.
		Battle.PvP.Ticket.NotEnoughHandler.Show(gameObject, "dialog_usual", 
		                                        new System.Action(ChangeSceneToTop), 
		                                        new System.Action(ChangeSceneToTop), 
		                                        new BaseRequest.ExtendSucceededCallback(OnTicketRecoverSuccess), 
		                                        null,
		                                        new System.Action(OnCrystalShopClosed));
		
	}

	void ShowNotEnoughLevel() {
		Dialog.ShowLevelNotEnough(0, new System.Action(ChangeSceneToTop));
	}
	bool IsTicketEnough() {
		return MemberMe.instance.pvpTicketCount > 0;
	}

	void HdrOnPartyIndexChanged(Message msg) {
		partyIndex = int.Parse(msg.MessageValue);
	}

	void HdrOnClickConfirm(Message msg) {
		// When the unit list exceeds the capacity, only the capacity expansion prompt is shown;
		// neither the ticket check nor the request happens.
		if( CommData.UnitList.unitItems.Count > CommData.MemberMe.item.max_unit_count )
		{
			MissionStamina stamina = new MissionStamina();
			stamina.expandUnitCapacity();
			return;
		}
		if (!IsTicketEnough()) {
			ShowTicketNotEnough();
		} else {
			// The connecting dialog is enabled here and disabled again in ChangeScene or
			// OnRequestFailed.
			MessageManager.Send("Request.ConnectingDialogEnableCount", "true");
			StartCoroutine(apiBattlePvp.request(new object[] { partyIndex }));
		}
	}

	IEnumerator OnRequestPvpSuccess(ResponseData respData) {
		memberMeUpdated = false;
		myProfileShowUpdated = false;
		StartCoroutine(apiMemberMe.request(null));
		StartCoroutine(apiMyProfileShow.request(null));
		yield return new WaitForSeconds(0);
	}

	IEnumerator OnRequestMemberMeSuccess(ResponseData respData) {
		memberMeUpdated = true;
		if( IsDataUpdated() )
		{
			ChangeScene();
		}
		yield return new WaitForSeconds(0);
	}
	IEnumerator OnRequestMyProfileShowSuccess(ResponseData respData) {
		myProfileShowUpdated = true;
		// Reloads the shared profile data from local storage after the refresh succeeds.
		CommData.myProfileShow = LocalStorage<DataMyProfileShow>.LoadFromJson();
		if (IsDataUpdated()) {
			ChangeScene();
		}
		yield return new WaitForSeconds(0);
	}
	IEnumerator OnRequestFailed(ResponseData respData) {
		MessageManager.Send("Request.ConnectingDialogEnableCount", "false");
		yield return new WaitForSeconds(0);
	}

	bool IsDataUpdated() {
		return (myProfileShowUpdated && memberMeUpdated);
	}

	void ChangeScene() {
		MessageManager.Send("Request.ConnectingDialogEnableCount", "false");
		MessageManager.Send("Scene.ChangeWithLeaveAnimation", "sc_pvp_battle");
	}

	void OnCrystalShopClosed() {
		ShowMainScreen();
	}
	
	IEnumerator OnTicketRecoverSuccess(ResponseData respData) {
		yield return new WaitForSeconds(0);
		ShowMainScreen();
	}

	void ChangeSceneToTop() {
		MessageManager.Send("Scene.ChangeWithLeaveAnimation", "sc_top");
	}
}
