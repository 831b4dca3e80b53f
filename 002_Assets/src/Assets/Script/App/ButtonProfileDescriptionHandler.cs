/*
 * Switches a profile description field between showing and editing on each button click. The first
 * click enables the input and copies the label text into it. The second click checks the text
 * against a ban-word list; if nothing matches, it saves the text to the cached profile and sends
 * it to the server, and otherwise it shows a notice and restores the saved text. The button label
 * follows the state through buttonLabels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Velnelix.ServerAccess;
using Newtonsoft.Json;

public class ButtonProfileDescriptionHandler : MonoBehaviour
{
    public UILabel btnLabel;
    public UIInput descriptionInput;

    private ButtonStatus status = ButtonStatus.Idle;
    /// <summary>
    /// Each key gives the localization key shown on the button while in that state.
    /// </summary>
    private Dictionary<ButtonStatus, string> buttonLabels = new Dictionary<ButtonStatus, string>()
    {
        {ButtonStatus.Idle, "common_edit"},
        {ButtonStatus.Editing, "common_save"}
    };

    private APIUpdateMemberDescription api;
    private DataMyProfileShow dataProfile;

    void Start()
    {
        descriptionInput.enabled = false;
        dataProfile = CommData.myProfileShow;
        // The API component may be missing; OnClick then saves the text only to the local profile.
        api = this.gameObject.GetComponent<APIUpdateMemberDescription>();
    }

    private void OnClick()
    {
        if (status == ButtonStatus.Idle)
        {
            descriptionInput.enabled = true;
            descriptionInput.isSelected = true;
            descriptionInput.value = descriptionInput.label.text;
        }
        else if (status == ButtonStatus.Editing)
        {
            bool banWord = isBanWord(descriptionInput.label.text);
            if (banWord == false)
            {
                descriptionInput.enabled = false;
                dataProfile.item.member.member_description = descriptionInput.label.text;
                dataProfile.save();

                if (api != null)
                {
                    StartCoroutine(api.request(dataProfile.item.member.member_description));
                }
            }
            else
            {
                MessageBox.OneClick notice = new MessageBox.OneClick();
                notice.contentLabel = Localization.instance.Get("Sc_register_ng_name");
                notice.confirmButtonLabel = Localization.instance.Get("common_yes");
                notice.Display();
                // The label goes back to the last saved description, and the toggle below still
                // returns the state to Idle.
                descriptionInput.label.text = dataProfile.item.member.member_description;
            }
        }

        // The state flips in every case, including after a rejected save.
        status = (status == ButtonStatus.Idle) ? ButtonStatus.Editing : ButtonStatus.Idle;
        btnLabel.text = Localization.instance.Get(buttonLabels[status]);
        
    }

    /// <summary>
    /// Loads the banWords text asset on every call and splits it on CRLF. Any entry that appears as
    /// a substring of the text counts as a match.
    /// </summary>
    private bool isBanWord(string str)
    {
        string[] BanWords;

        TextAsset txt = Resources.Load("banWords", typeof(TextAsset)) as TextAsset;

        BanWords = txt.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

        Resources.UnloadUnusedAssets();

        foreach (string str2 in BanWords)
        {
            if (str.Contains(str2))
            {
                return true;
            }
        }

        return false;

    }

    private enum ButtonStatus
    {
        Idle,
        Editing
    }
}
