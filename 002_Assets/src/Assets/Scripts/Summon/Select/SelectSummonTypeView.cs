/*
 * Lets the user choose between the IP and MIX summon types. Awake builds each background sprite
 * name from the localized "lang_flag", as "brand_" or "mix_" plus that flag. It also wires each
 * button to raise OnSummonStateSelected with its state. A click with no subscriber does nothing.
 */
using UnityEngine;

namespace Summon {
    public class SelectSummonTypeView : MonoBehaviour {
        public Transform ipButton;
        public Transform mixButton;

        public UISprite ipBackground;
        public UISprite mixBackground;

        public System.Action<SummonState> OnSummonStateSelected;

        void Awake() {
            SetButtonBackground();
            UIEventListener.Get(ipButton.gameObject).onClick = go => OnButtonClicked(
                go, SummonState.IP);
            UIEventListener.Get(mixButton.gameObject).onClick = go => OnButtonClicked(
                go, SummonState.MIX);
        }

        private void SetButtonBackground() {
            mixBackground.spriteName =
                string.Format("mix_{0}", Localization.instance.Get("lang_flag"));
            ipBackground.spriteName =
                string.Format("brand_{0}", Localization.instance.Get("lang_flag"));
        }

        private void OnButtonClicked(
            GameObject go,
            SummonState state) {
            if(OnSummonStateSelected != null) {
                OnSummonStateSelected(state);
            }
        }
    }
}
