/*
 * Steps through memberIDs one at a time, requesting each member's friend profile and showing it
 * before moving on. Start sends the first request. Each "Profile.Display" message shows the
 * profile and starts sendRequest, which waits 1.5 seconds and then requests the next ID. index
 * always points at the next ID to request. After the last ID, the object destroys itself and
 * changes to the "sc_friend" scene in self-profile mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayFriendsPatrol:MessageBehaviour{
	
	public List<string> memberIDs;
	int index = 0;
	
	public void Start(){
		
		DaemonManager.Add (gameObject);
		Messenger.RegisterListener(new Listener("Profile.Display", gameObject, "OpenFileDisplay"));
		// memberIDs must hold at least one ID, because element 0 is read without a check.
		FriendProfile.CreateRequest(memberIDs[0],true);
		
		index ++;
	}
	
	public void OnDestroy() {
		Messenger.RemoveListener("Profile.Display", gameObject);
	}
	
	public void OpenFileDisplay(Message m) {
		
		ProfileViewControl.currentProfileType = ProfileViewControl.ProfileType.Friend;
		Debug.Log (CommonUIManager.currentContentName);
		if(CommonUIManager.currentContentName == "sc_friend"){
			Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_basement"));
		}
		else{
			Messenger.SendToListeners(new Message("Profile.Update", string.Empty));
		}
		StartCoroutine(sendRequest());
	}
	
	public IEnumerator sendRequest(){
		
		yield return new WaitForSeconds(1.5f);
		
		if (index >= memberIDs.Count) {
			// Unity defers Destroy to the end of the frame, so the lines after it still run.
			Destroy(gameObject);
			FriendController.ifGoingFriend = FriendController.FriendControlType.FindFriend;
			ProfileViewControl.currentProfileType = ProfileViewControl.ProfileType.Self;
			Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_friend"));
			yield break;
		}
		
		Debug.Log (memberIDs[index]+">>>>>>>>>"+index);
		FriendProfile.CreateRequest(memberIDs[index],true);
		index ++;
	}
}
