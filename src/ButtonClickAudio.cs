/*
 * Plays the shared button click clip through AudioManager each time a pointer is released over
 * this object.
 */
using UnityEngine;

public class ButtonClickAudio : MonoBehaviour {

	// Use this for initialization
	void Start () {
		EventTriggerListener.Get (this.gameObject).onUp = OnButtonUp;
	}

	public void OnButtonUp(GameObject go)
	{
		AudioManager.PlayAudio (ResourceManager._ResourceManager.btnClickClip);
	}
}
