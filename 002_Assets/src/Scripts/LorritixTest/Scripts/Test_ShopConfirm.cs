/*
 * Test hook that, when execute is set, opens a ShopConfirm window. The window has a title,
 * content, ok and cancel labels, and logging callbacks for each button click and each tween end.
 */
using UnityEngine;

public class Test_ShopConfirm : MonoBehaviour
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
            this.Display();
        }
    }

    private void Display()
    {
        // Apart from the other confirm fields, this type also takes iconName, set here to
        // "ring_shop".
        MessageBox.ShopConfirm shopConfirm = new MessageBox.ShopConfirm()
        {
            titleLabel = "test Confirm",
            contentLabel = "Confirm window",
            confirmButtonLabel = "ok",
            OnConfirmButtonClicked = () => Debug.Log("on confirm button click "),
            OnConfirmButtonTweenFinished = () => Debug.Log("on confirm button click and on concealed"),
            cancelButtonLabel = "cancel",
            OnCancelButtonClicked = () => Debug.Log("on concel button click "),
            OnCancelButtonTweenFinished = () => Debug.Log("on concel button click and on concealed"),
            iconName = "ring_shop"
        };
        shopConfirm.Display();
    }
}
