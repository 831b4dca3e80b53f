/*
 * Runs the first-character selection. ExtendAction turns off the lights, refreshes the buttons,
 * shows selectBox, clears isSelected and sends "TitleScreen.DisplayMegamiSelection". Buttons stay
 * unusable until OnCharacterAnimationComplete sets the flag, which happens once. SetFirstCharacter
 * handles a choice by number, highlights it and opens a confirm dialog with the character's
 * introduction. Confirm calls SelectedCharacter, which destroys selectBox before the base
 * handling. Cancel runs ExtendAction again so the user can choose again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Velnelix.ServerResponse;

namespace ObmeRio.Register {
    public class CharacterSelect : CharacterSelectBase {
        /// <summary>
        /// 選択ボックス
        /// </summary>
        public GameObject selectBox;
        /// <summary>
        /// 選択ボタン
        /// </summary>
        public UIButton[] selectButtons;
        /// <summary>
        /// 選択オブジェクトのライト部分
        /// </summary>
        public UISprite[] selectLight;

        /// <summary>
        /// true if animation is finished
        /// </summary>
        bool isAniFinishedFlag;

        /// <summary>
        /// キャラクター用概要
        /// </summary>
        protected override void SetCharacterIntroDuctions() {
            // Keys 1 to 4 are the character numbers sent in messages. Each maps to a localization
            // key for that character's introduction.
            characterIntroductions = new Dictionary<int, string> {
                { 1, "megami_info_1" },
                { 2, "megami_info_2" },
                { 3, "megami_info_3" },
                { 4, "megami_info_4" }
            };

        }

        /// <summary>
        /// Extends the action.
        /// </summary>
        /// <returns>The action.</returns>
        protected override IEnumerator ExtendAction() {
            foreach(var l in selectLight) {
                l.enabled = false;
            }
            ChangeButtonState();
            selectBox.SetActive(true);
            isSelected = false;
            MessageManager.Instance.SendToListeners(
                new Message(
                    "TitleScreen.DisplayMegamiSelection", "true"),
                null);
            yield break;
        }

        /// <summary>
        /// Animation is finished
        /// </summary>
        void OnCharacterAnimationComplete() {
            // Only the first completion counts; later calls are ignored, so the buttons are
            // switched on just once.
            if(isAniFinishedFlag) {
                return;
            }
            isAniFinishedFlag = true;
            ChangeButtonState();
        }

        /// <summary>
        /// Every button gets UpdateColor(true, true). Its collider, the component itself and its
        /// "Name" child all follow the flag, so before the animation ends the buttons cannot be
        /// clicked and their names are hidden.
        /// </summary>
        void ChangeButtonState() {
            foreach(var b in selectButtons) {
                b.UpdateColor(true, true);
                b.collider.enabled = isAniFinishedFlag;
                b.enabled = isAniFinishedFlag;
                b.transform.FindChild("Name").gameObject.SetActive(isAniFinishedFlag);
            }
        }

        /// <summary>
        /// キャラクター選択ボタンが押された時のハンドラメソッド
        /// </summary>
        /// <param name="m">キャラクター番号の入ったメッセージ</param>
        protected override IEnumerator SetFirstCharacter(Message m) {
            // An empty value is ignored, and so is a choice while another one is pending.
            // isSelected stays true until Cancel runs ExtendAction again.
            if(m.MessageValue == string.Empty) {
                yield break;
            }

            if(isSelected) {
                yield break;
            }
            isSelected = true;
            // The number is one-based against the arrays. For example, "3" lights selectLight[2],
            // restores selectButtons[2] and shows "megami_info_3".
            var selectedMagamiID = int.Parse(m.MessageValue);
            foreach(var l in selectLight) {
                l.enabled = false;
            }
            selectLight[selectedMagamiID - 1].enabled = true;

            // All buttons are dimmed first so that only the chosen one keeps its full color.
            foreach(var btn in selectButtons) {
                btn.UpdateColor(false, false);
            }
            selectButtons[selectedMagamiID - 1].UpdateColor(true, true);

            new MessageBox.Confirm {
                contentLabel = Localization.instance.Get(characterIntroductions[selectedMagamiID]),
                confirmButtonLabel = "Sc_register_select".Localize(),
                cancelButtonLabel = "Sc_register_permute".Localize(),
                OnConfirmButtonClicked = () => { SelectedCharacter(null); },
                OnCancelButtonClicked = () => { StartCoroutine(ExtendAction()); }
            }.Display();

            yield break;
        }

        protected override void SelectedCharacter(Message msg) {
            if(selectBox != null) {
                Destroy(selectBox);
            }
            base.SelectedCharacter(msg);
        }
    }
}
