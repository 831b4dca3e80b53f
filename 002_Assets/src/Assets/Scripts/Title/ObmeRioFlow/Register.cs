/*
 * Sends the account registration. Awake fills the device, language and timezone fields, and name
 * and first-unit messages from the other steps fill the rest. ExtendAction shows the connecting
 * dialog and starts the request, and the step finishes only when TitleScreen.Logged arrives.
 */
using Velnelix;
using Velnelix.RequestParameter;
using Velnelix.ServerResponse;
using Velnelix.ServerAccess;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ObmeRio.Register
{
	public class Register : ObmeRioFlow
	{
		public APIRegister apiRegister;

		private ParamRegister paramRegister = new ParamRegister();

		void Awake()
		{
			MessageManager.Instance.RegisterListener(new Listener("TitleScreen.RegisterPlayerNameSucceeded", gameObject, "SetPlayerName"));
			MessageManager.Instance.RegisterListener(new Listener("TitleScreen.SetFirstMegami", gameObject, "SetFirstCharacter"));
			MessageManager.Instance.RegisterListener(new Listener("TitleScreen.Logged", gameObject, "OverRegister"));

			paramRegister.terminal_type = Constants.TerminalType.Android.ToString();
			paramRegister.terminal_info = SystemInfo.deviceModel;
			// terminal_info reads as the device model, then " / ", then the operating system.
			paramRegister.terminal_info += " / " + SystemInfo.operatingSystem;
			paramRegister.language = VELNELIX.GAME.language;
			paramRegister.timezone = Velnelix.TimeZone.GetCurrentOffset();
		}

		void OnDestroy()
		{
			MessageManager.Instance.RemoveListener("TitleScreen.RegisterPlayerNameSucceeded", gameObject);
			MessageManager.Instance.RemoveListener("TitleScreen.SetFirstMegami", gameObject);
			MessageManager.Instance.RemoveListener("TitleScreen.Logged", gameObject);
		}

		protected override IEnumerator ExtendAction()
		{
			MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));

			apiRegister.runInBackground = true;
			// Both message handlers must have run before this point, since paramRegister is passed
			// as it stands.
			yield return StartCoroutine(apiRegister.request(new ParamRegister[] { paramRegister }));
        }

		private void OverRegister(Message msg)
		{
			Finished();
		}

		private void SetPlayerName(Message msg)
		{
			paramRegister.member_name = msg.MessageValue;
		}

		private void SetFirstCharacter(Message msg)
		{
			// Receives the same message that CharacterSelectBase handles, so the chosen ID string
			// goes into the request unchanged.
			paramRegister.first_unit_type = msg.MessageValue;
		}
	}
}
