/*
 * Test hook that, when execute is set, opens a confirm window using the Shop layout from
 * MessageLayoutTool with its content label filled in. Every button callback only writes to the
 * log.
 */
using UnityEngine;

public class Test_NormalLayout : MonoBehaviour
{
    public bool execute;

    private void Awake()
    {
        this.execute = false;
    }

    private void Start()
    {

    }

    private void Update()
    {
        if (this.execute)
        {
            this.execute = false;
            this.DisplayLayout();
        }
    }

    private void DisplayLayout()
    {
        MessageBox.Confirm confirm = new MessageBox.Confirm();
        confirm.titleLabel = "Confirm window title";
        confirm.confirmButtonLabel = "ok";
        confirm.OnConfirmButtonClicked = () => Debug.Log("on confirm button click ");
        confirm.OnConfirmButtonTweenFinished = () => Debug.Log("On Confirm Button Tween Finished");

        confirm.cancelButtonLabel = "cancel";
        confirm.OnCancelButtonClicked = () => Debug.Log("on concel button clicked");
        confirm.OnCancelButtonTweenFinished = () => Debug.Log("On Cancel Button Tween Finished");

        // The as cast gives null when the generated layout is not a SpriteLayout, and the next
        // line would then throw a null reference.
        MessageBox.SpriteLayout shop = MessageBox.MessageLayoutTool.Generate(MessageBox.ELayout.Shop) as MessageBox.SpriteLayout;
        shop.contentLabel.text = "Who is Alex";

        confirm.layout = shop;

        confirm.Display();
    }
}
