using UnityEngine;
using UnityEngine.UI;
public class BestScoreController : MonoBehaviour {

	Text _Text;
	// Use this for initialization
	void Start () {
		_Text = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Reads the saved best score every frame, so changes show without any notification.
		_Text.text = string.Format ("Best Score : {0}", UserGameData._UserGameData.BestScore);
	}
}
