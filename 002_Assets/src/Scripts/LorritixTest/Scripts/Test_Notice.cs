/*
 * Test hook for the message window queue. When execute is set, Update clears it and enqueues two
 * Notice windows, each with a duringTime of 2f, followed by a OneClick window built by
 * DisplayOneClick.
 */
using UnityEngine;

public class Test_Notice : MonoBehaviour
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
        // Enqueue is used here instead of Display, so the three windows are handed to the queue in
        // this order: the two notices, then the OneClick.
        MessageBox.MessageWindowQueue.Enqueue(new MessageBox.Notice()
        {
            titleLabel = "Notice Window Title",
            contentLabel = "Notice window",
            duringTime = 2f
        });

        MessageBox.MessageWindowQueue.Enqueue(new MessageBox.Notice()
        {
            titleLabel = "Notice Message Test 2",
            contentLabel = "test message two !",
            duringTime = 2f
        });

        MessageBox.MessageWindowQueue.Enqueue(DisplayOneClick());
    }

    /// <summary>
    /// Only builds the OneClick and returns it without showing it; the caller decides whether to
    /// queue it or display it.
    /// </summary>
    private MessageBox.OneClick DisplayOneClick()
    {
        MessageBox.OneClick oneClick = new MessageBox.OneClick()
        {
            titleLabel = "OneClick title",
            contentLabel = "OneClick window",
            confirmButtonLabel = "ok",
            OnConfirmButtonClicked = () => Debug.Log("on confirm button clicked "),
            OnConfirmButtonTweenFinished = () => Debug.Log("on confirm button clicked and on concealed")
        };
        return oneClick;
    }
}
