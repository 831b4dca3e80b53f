using UnityEngine;

public class AnimGroupHandler : MonoBehaviour {
	
	public int initGroupNo;
	
	public bool replay;
	
	void Update() {
		if (replay) {
			replay = false;
			PlayInit();
		}
	}
	
	public void PlayInit() {
		Play(initGroupNo);
	}
	
	public void Play(int groupNo) {
		foreach (AnimGameObjActiveHandler handler in GetComponentsInChildren<AnimGameObjActiveHandler>(true)) {
			if (handler.groupNo == groupNo) {
				handler.Play();
			}
		}
		foreach (AnimAudioBehaviorHandler handler in GetComponentsInChildren<AnimAudioBehaviorHandler>(true)) {
			if (handler.groupNo == groupNo) {
				handler.Play();
			}
		}
	}
}
