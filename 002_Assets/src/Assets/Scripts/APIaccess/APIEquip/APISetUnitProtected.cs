/*
 * Sends a request to protect or unprotect one unit when a "UnitList.RequestSetProtected" message
 * arrives carrying a DataUnitList.DataUnitItem. The unit is kept in a field so the success handler
 * can pass it on in "UnitList.UpdateExtraIcon". The returned on_protect value picks which icon,
 * lock state and label messages go to listeners, and then the unit list is saved.
 */
using Velnelix.ServerResponse;
using Newtonsoft.Json;
using System.Collections;
using Velnelix.Settings;
using UnityEngine;

namespace Velnelix.ServerAccess
{
	public class APISetUnitProtected : BaseRequest
	{
		/// <summary>
		/// Set by requestSetProtected and read in succeedCallBack, so a second message that arrives
		/// before the first response replaces it.
		/// </summary>
		private DataUnitList.DataUnitItem unit;

		private DataMemberEquip dataItem;

		public APISetUnitProtected() {
		}

		protected override void OnAwake() {
			base.OnAwake();
			Messenger.RegisterListener(new Listener("UnitList.RequestSetProtected", base.gameObject, "requestSetProtected"));
		}

		private void OnDestroy() {
			Messenger.RemoveListener("UnitList.RequestSetProtected", base.gameObject);
		}

		private void requestSetProtected(ObjectMessage objMsg) {
			this.unit = (DataUnitList.DataUnitItem)objMsg.obj;
			// sendRequest reads args[0] as the unit id and args[1] as the flag and casts both to
			// string, so this order and type must hold.
			StartCoroutine(this.request(new object[]{
                this.unit.member_unit_id,
                this.unit.on_protect
            }));
		}

		protected override IEnumerator sendRequest(params object[] args) {
            string memberUnitID = (string)args[0];
            string setProtected = (string)args[1];
            // Only the exact string "1" selects the protect endpoint; any other value, null
            // included, selects unprotect.
            string url = (setProtected == "1") ? URL.MEMBER_UNIT_PROTECTED : URL.MEMBER_UNIT_UNPROTECTED;

            WWWForm param = new WWWForm();
            param.AddField("member_unit_id", memberUnitID);

            initRequest(url, param, 40f);

			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData) {
			this.dataItem = JsonTools.jsonToObj<DataMemberEquip>(responseData.json);
			// The UI follows the state the server returns, not the flag that was sent.
			if (this.dataItem.item.on_protect == "1") {
				MessageManager.Instance.SendToListeners(new Message("UnitList.UpdateProtectedIcon", "btn_pink"), null);
				MessageManager.Instance.SendToListeners(new Message("UnitList.UpdateLockState", "unit_protected"), null);
				MessageManager.Instance.SendToListeners(new Message("UnitList.UpdateProtectedState", Localization.instance.Get("sc_common_lbl_protected")), null);
			}
			else {
				MessageManager.Instance.SendToListeners(new Message("UnitList.UpdateProtectedIcon", "btn_orange"), null);
				MessageManager.Instance.SendToListeners(new Message("UnitList.UpdateLockState", "unit_protect"), null);
				MessageManager.Instance.SendToListeners(new Message("UnitList.UpdateProtectedState", Localization.instance.Get("sc_common_lbl_protect")), null);
			}
			Messenger.SendToListeners(new ObjectMessage("UnitList.UpdateExtraIcon", this.unit), null);
			CommData.UnitList.save(null);
		}
	}
}
