/*
 * Registers an account: a "TitleScreen.Register" message carries a ParamRegister that is posted as
 * a form, and on success the reply is saved with the chosen unit type and member name, the time
 * offset is set, and login may follow. The parameters stored in sendRequest are read back in the
 * success callback.
 */
using UnityEngine;
using System.Collections;
using SocialConnector;
using System;
using Newtonsoft.Json;
using Velnelix.Settings;
using Velnelix.ServerResponse;
using Velnelix.RequestParameter;

namespace Velnelix.ServerAccess {
	public class APIRegister : BaseRequest {
		
		private ParamRegister paramRegister;

		// ログインを自動実行するか
		public bool autoLogin = true;

		protected override void OnAwake() {
			base.OnAwake();
			// Register登録
			Messenger.RegisterListener(new Listener("TitleScreen.Register", gameObject, "register"));
		}

		public void register(ObjectMessage m) {
			StartCoroutine(sendRequest(m.obj));
		}

		protected override IEnumerator sendRequest(params object[] args) {
			paramRegister = (ParamRegister)args[0];
			
			WWWForm param = ParameterTool.ConvertToWWWForm(paramRegister);

			initRequest(URL.REGSTER, param, 40f);

			yield return StartCoroutine(wwwRequest());
		}
		
		protected override void succeedCallBack(ResponseData responseData) {
			DataRegister re = JsonConvert.DeserializeObject<DataRegister>(responseData.json);
			// int.Parse throws unless first_unit_type is an integer string, and then nothing is
			// saved.
			re.item.selectedMegamiType = int.Parse(paramRegister.first_unit_type);
			re.item.member_name = paramRegister.member_name;
			re.save();
			
			TimeZone.SetLocalOffset(paramRegister.timezone);
			
			// ログインを走らせるか.
			if ( autoLogin ) {
				Messenger.SendToListeners(new Message("TitleScreen.Login", string.Empty), null);
			}
		}
	}
}
