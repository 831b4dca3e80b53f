/*
 * Handles the player-name step. ExtendAction loads the ban-word list and starts listening for the
 * submit message. checkInput rejects empty, whitespace-containing or banned names with a localized
 * dialog and sends a valid name through apiMemberName. After a completed reply, the name is
 * broadcast, the listener is removed and the step finishes.
 */
using Velnelix;
using Velnelix.RequestParameter;
using Velnelix.ServerResponse;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace ObmeRio.Register
{
	public class MemberName : ObmeRioFlow
	{
		public UIInput uiInput;

		public UILabel uiLabelNGText;

		public APIMemberName apiMemberName;

		private string[] banWords;

		private ParamMemberName paramMemberName = new ParamMemberName();

		protected override IEnumerator ExtendAction()
		{
			//--NGワードを配列で持つ
			TextAsset asset = Resources.Load("banWords", typeof(TextAsset)) as TextAsset;
			// One ban word per CRLF-separated line of the banWords text asset.
			banWords = asset.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
			Resources.UnloadUnusedAssets();

			MessageManager.Instance.RegisterListener(new Listener("TitleScreen.SetPlayerName", gameObject, "checkInput"));
			yield break;
		}

		private IEnumerator checkInput()
		{
			// Checks run in order and stop at the first failure, so each submit shows at most one
			// dialog.
			if (string.IsNullOrEmpty(uiInput.value))
			{
				inputInValidMsg("Sc_register_empty_name");
				yield break;
			}
			if (IsHaveEmpty(uiInput.value))
			{
				inputInValidMsg("Sc_register_empty_char_name");
				yield break;
			}
			if (IsHaveBanWords(uiInput.value))
			{
				inputInValidMsg("Sc_register_ng_name");
				yield break;
			}

			paramMemberName.member_name = uiInput.value;

			apiMemberName.extendSucceededCallBack+=this.registerPlayerNameSucceeded;
			yield return StartCoroutine(apiMemberName.request(new ParamMemberName[] { paramMemberName }));
		}

		private void inputInValidMsg(string content)
		{
			MessageBox.OneClick param = new MessageBox.OneClick();
			param.contentLabel = content.Localize();
			param.confirmButtonLabel = Localization.instance.Get("common_yes");	//「はい」
			param.Display();
		}

		/// <summary>
		/// 空白文字が含まれているか
		/// </summary>
		private bool IsHaveEmpty(string str)
		{
			// Matches only strings with no whitespace, so "Ann Lee" makes this return true.
			Regex regex = new Regex(@"^[^\s]*$");
			return !regex.IsMatch(str);
		}

		/// <summary>
		/// NGワードが含まれているか
		/// </summary>
		private bool IsHaveBanWords(string str)
		{
			foreach (string banWord in banWords)
			{
				// A plain substring test: a name is rejected if any listed word appears anywhere
				// inside it.
				if (str.Contains(banWord) == true)
				{
					return true;
				}
			}
			return false;
		}

		private IEnumerator registerPlayerNameSucceeded(ResponseData responseData)
		{
            Debug.Log("MemberName " + responseData.json);

            if (apiMemberName.isWWW)
            {
                //--API通信から抜けてきた直後はfalseを必ず通る
                yield break;
            }

			// When member_name has come back empty, the NG label is shown, the input is set to
			// that empty value, and the step stays open.
			if (paramMemberName.member_name == string.Empty) {	//	ananymous NGワード参照時にここに来る
				uiLabelNGText.gameObject.SetActive(true);

				uiInput.value = paramMemberName.member_name;
				yield break;
			}

			uiLabelNGText.gameObject.SetActive(false);

			MessageManager.Instance.SendToListeners(new Message("TitleScreen.DisplayNameRegister", "false"));
			// Register listens for this message and copies the name into its registration request.
			MessageManager.Instance.SendToListeners(new Message("TitleScreen.RegisterPlayerNameSucceeded", paramMemberName.member_name));

			yield return new WaitForSeconds(0.5f);

			// The submit listener is removed only after success, so rejected names can be retried.
			MessageManager.Instance.RemoveListener("TitleScreen.SetPlayerName", this.gameObject);

			Finished();
		}
	}
}
