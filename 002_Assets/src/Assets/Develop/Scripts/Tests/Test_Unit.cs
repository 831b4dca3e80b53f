/*
 * Manual test that builds and shows a FriendInviteConfirm message box with a fixed member name,
 * unit code and level, and logs each button click and tween-finished callback. It fires once when
 * the execute flag is ticked, which then clears itself, or whenever the 1 key is released.
 */
using UnityEngine;

using MessageBox;

public class Test_Unit : MonoBehaviour {

    public bool execute = false;

    void Awake()
    {
        // Clearing here keeps a value saved as true in the scene from firing Display on the first
        // frame.
        execute = false;
    }
    // Use this for initialization
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {

        if(execute)
        {
            execute = false;

            Display();

        }

        if( Input.GetKeyUp(KeyCode.Alpha1))
        {
            Display();
        }
    }

    void Display()
    {
        var friendInviteConfirm = new FriendInviteConfirm();

        friendInviteConfirm.memberName = "Test";

        friendInviteConfirm.unitCode = "101";

        friendInviteConfirm.unitLevel = 2;

        friendInviteConfirm.Display();

        friendInviteConfirm.confirmButtonLabel = "ok";

        friendInviteConfirm.OnConfirmButtonClicked = () =>
        {

            Debug.Log("on confirm button click ");

        };

        friendInviteConfirm.OnConfirmButtonTweenFinished = () =>
        {

            Debug.Log("On Confirm Button Tween Finished");

        };


        friendInviteConfirm.cancelButtonLabel = "cancel";

        friendInviteConfirm.OnCancelButtonClicked = () =>
        {

            Debug.Log("on concel button clicked");

        };

        friendInviteConfirm.OnCancelButtonTweenFinished = () =>{

            Debug.Log("On Cancel Button Tween Finished");

        };



    }
}
