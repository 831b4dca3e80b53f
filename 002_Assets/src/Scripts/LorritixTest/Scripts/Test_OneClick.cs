/*
 * Test hook that opens one OneClick window each time execute is set. Update clears the flag and
 * calls DisplayOneClick, whose callbacks only write to the log.
 */
using UnityEngine;

public class Test_OneClick : MonoBehaviour
{
    public bool execute;

    /// <summary>
    /// Cleared on Awake, so a true value saved in the scene does not fire at start.
    /// </summary>
    private void Awake()
    {
        this.execute = false;
    }

    private void Update()
    {
        if (this.execute)
        {
            this.execute = false;
            this.DisplayOneClick();
        }
    }

    private void DisplayOneClick()
    {
        MessageBox.OneClick oneClick = new MessageBox.OneClick()
        {
            titleLabel = "OneClick title",
            contentLabel = "OneClick window",
            confirmButtonLabel = "ok",
            OnConfirmButtonClicked = () => Debug.Log("on confirm button clicked "),
            OnConfirmButtonTweenFinished = () => Debug.Log("on confirm button clicked and on concealed")
        };
        oneClick.Display();
    }
}
