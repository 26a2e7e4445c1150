/*
 * Connects a toggle to the saved music setting. Start shows the stored value and routes toggles to
 * ChangeState, which saves the new value, passes it to AudioManager and starts the background
 * music when switched on.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	ToggleButtonController _controller;

	// Use this for initialization
	void Start () {
		_controller = GetComponent<ToggleButtonController> ();
		_controller.SetState (UserGameData._UserGameData.MusicValume);
		_controller.targetObject = gameObject;
		_controller.methodName = "ChangeState";
	}
	void ChangeState (){
		UserGameData._UserGameData.MusicValume = _controller._state;
		UserGameData._UserGameData.SaveData ();
		AudioManager.SetMusicValume(UserGameData._UserGameData.MusicValume);
		if (UserGameData._UserGameData.MusicValume) {
			AudioManager.PlayMusic (ResourceManager._ResourceManager.backgroundClip);
		}
	}
}
