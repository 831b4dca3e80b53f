/*
 * Base for choosing the first character on the title flow. ExtendAction opens the selection view,
 * a chosen ID shows that character's image and localized introduction, re-select returns to the
 * list, and the confirm message ends the step through Finished. Handlers are reached by message
 * name, registered in Awake and removed in OnDestroy.
 */
using DeviceKit;
using Velnelix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ObmeRio.Register
{
	/// <summary>
	/// ユニット選択に関するスクリプトの抽象クラス
	/// </summary>
	public abstract class CharacterSelectBase : ObmeRioFlow
	{
		/// <summary>初期ユニット選択の画像群</summary>
		public Texture2D[] characterImages;

		/// <summary>選択したキャラクター表示用</summary>
		public UITexture characterTexture;

		/// <summary>キャラクター紹介文用</summary>
		public UILabel characterIntroduction;

		/// <summary>キャラクター選択済みか否か</summary>
		protected bool isSelected;

		/// <summary>
		/// キャラクター紹介文をセットする
		/// </summary>
		protected Dictionary<int, string> characterIntroductions = new Dictionary<int, string> {
			{1, "megami_info_1"},
			{2, "megami_info_2"},
			{3, "megami_info_3"},
			{4, "megami_info_4"}
		};

		/// <summary>
		/// Called from Awake after the listeners are added, so subclasses can fill or replace
		/// characterIntroductions before any selection arrives.
		/// </summary>
		protected abstract void SetCharacterIntroDuctions();

		void Awake()
		{
			MessageManager.Instance.RegisterListener(new Listener("TitleScreen.SetFirstMegami", gameObject, "SetFirstCharacter"));
			MessageManager.Instance.RegisterListener(new Listener("TitleScreen.ReSelectMegami", gameObject, "ReSelectMegami"));
			MessageManager.Instance.RegisterListener(new Listener("TitleScreen.SelectedCharacter", gameObject, "SelectedCharacter"));

			SetCharacterIntroDuctions();
		}

		void OnDestroy()
		{
			MessageManager.Instance.RemoveListener("TitleScreen.SetFirstMegami", gameObject);
			MessageManager.Instance.RemoveListener("TitleScreen.ReSelectMegami", gameObject);
			MessageManager.Instance.RemoveListener("TitleScreen.SelectedCharacter", gameObject);
		}

		/// <summary>
		/// 必要ファイルをダウンロードした後処理
		/// キャラクター選択画面の表示
		/// </summary>
		protected override IEnumerator ExtendAction()
		{
			isSelected = false;

			MessageManager.Instance.SendToListeners(new Message("TitleScreen.DisplayMegamiSelection", "true"));

			yield break;
		}

		/// <summary>
		/// キャラクターを決定したときの処理
		/// </summary>
		protected virtual IEnumerator SetFirstCharacter(Message m)
		{
			// An empty value is ignored and leaves the view unchanged.
			if (m.MessageValue == string.Empty)
			{
				yield break;
			}

			int selectedMagamiID = int.Parse(m.MessageValue);

            // IDs are 1-based: "2" shows characterImages[1] and the text under key megami_info_2.
            // A non-numeric value throws in int.Parse, and an ID with no image or dictionary entry
            // throws on lookup.
            characterTexture.mainTexture = characterImages[selectedMagamiID - 1];

			characterIntroduction.text = Localization.instance.Get(characterIntroductions[selectedMagamiID]);

			MessageManager.Instance.SendToListeners(new Message("TitleScreen.DisplayMegamiSelection", "false"));
			// The selection view is hidden first and the chosen character is shown half a second
			// later; ReSelectMegami reverses this with a 0.3 second gap.
			yield return new WaitForSeconds(0.5f);
			MessageManager.Instance.SendToListeners(new Message("TitleScreen.DisplaySelectedMegami", "true"));
		}

		/// <summary>
		/// 「キャラクター再選択」ボタンを押したときの処理
		/// </summary>
		protected IEnumerator ReSelectMegami(Message m)
		{
			isSelected = false;
			MessageManager.Instance.SendToListeners(new Message("TitleScreen.DisplaySelectedMegami", "false"));
			yield return new WaitForSeconds(0.3f);
			MessageManager.Instance.SendToListeners(new Message("TitleScreen.DisplayMegamiSelection", "true"));
		}

		/// <summary>
		/// キャラクターを選択したときの処理
		/// </summary>
		protected virtual void SelectedCharacter(Message msg)
		{
			// Ends this flow step once the choice is confirmed; subclasses may override this to do
			// more first.
			Finished();
		}
	}
}
