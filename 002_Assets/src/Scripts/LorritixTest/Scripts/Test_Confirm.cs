/*
 * Test hook for confirm message boxes. Ticking execute or execute_TwoConfirm makes the next Update
 * clear that flag and open windows once. Display builds one confirm whose content comes from a
 * generated Normal layout. Display_TwoConfirm opens a plain confirm, and both of its buttons open
 * a second confirm through messageBox_two.
 */
using UnityEngine;

public class Test_Confirm : MonoBehaviour
{
    public bool execute;
    public bool execute_TwoConfirm;

    private void Awake()
    {
        // Both flags are cleared on Awake, so a true value saved in the scene does not open a
        // window at startup.
        this.execute = false;
        this.execute_TwoConfirm = false;
    }

    private void Update()
    {
        if (this.execute)
        {
            // The flag is cleared before the window is shown, so each tick of the flag triggers
            // one display.
            this.execute = false;
            this.Display();
        }
        if (this.execute_TwoConfirm)
        {
            this.execute_TwoConfirm = false;
            this.Display_TwoConfirm();
        }
    }

    private void Display()
    {
        MessageBox.Confirm confirm = new MessageBox.Confirm();
        confirm.titleLabel = "Confirm window title";
        confirm.confirmButtonLabel = "ok";
        confirm.OnConfirmButtonClicked = () => Debug.Log("on confirm button click ");
        confirm.OnConfirmButtonTweenFinished = () => Debug.Log("On Confirm Button Tween Finished");
        
        confirm.cancelButtonLabel = "cancel";
        confirm.OnCancelButtonClicked = () => Debug.Log("on concel button clicked");
        confirm.OnCancelButtonTweenFinished = () => Debug.Log("On Cancel Button Tween Finished");

        // No contentLabel string is set on this confirm. Its text, width of 810 and top pivot come
        // from the layout, which is filled in before it is assigned to confirm.layout.
        MessageBox.Normal normal = MessageBox.MessageLayoutTool.Generate(MessageBox.ELayout.Normal) as MessageBox.Normal;
        normal.contentLabel.text = "This is Confirm Test";
        normal.contentLabel.width = 810;
        normal.contentLabel.pivot = UIWidget.Pivot.Top;

        confirm.layout = normal;

        confirm.Display();
    }

    private void Display_TwoConfirm()
    {
        MessageBox.Confirm confirm_1st = new MessageBox.Confirm()
        {
            titleLabel = "Confirm window title",
            contentLabel = "Confirm window",
            confirmButtonLabel = "ok",
            OnConfirmButtonClicked = () => Debug.Log("on confirm button click "),
            OnConfirmButtonTweenFinished = this.messageBox_two,
            cancelButtonLabel = "cancel",
            OnCancelButtonClicked = () => Debug.Log("on concel button clicked"),
            OnCancelButtonTweenFinished = this.messageBox_two
        };
        confirm_1st.Display();
    }

    private void messageBox_two()
    {
        MessageBox.Confirm confirm_2st = new MessageBox.Confirm()
        {
            titleLabel = "message box test 2",
            contentLabel = "this is message box test",
            confirmButtonLabel = "ok",
            OnConfirmButtonClicked = () => Debug.Log("on confirm button click "),
            OnConfirmButtonTweenFinished = () => Debug.Log("on confirm button clicked and on concealed"),
            cancelButtonLabel = "cancel",
            OnCancelButtonClicked = () => Debug.Log("on concel button clicked"),
            OnCancelButtonTweenFinished = () => Debug.Log("on concel button clicked and on concealed")
        };
        confirm_2st.Display();
    }
}
