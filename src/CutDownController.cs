/*
 * Runs a start countdown. Once a second it shows 3, 2 and 1 with a tick clip, then "GO" with
 * another clip, and destroys itself a second later; Update regrows the text from half to full size
 * after each step.
 */
using UnityEngine;
using UnityEngine.UI;
public class CutDownController : MonoBehaviour {

	public Text _Text;
	int CutNumber = 4;
	// Use this for initialization
	void Start () {
		// The first call comes at once, so CutNumber drops from 4 to 3 immediately; the fourth
		// call reaches 0 and shows GO.
		InvokeRepeating ("CutDown", 0, 1);
	}
	void CutDown()
	{
		CutNumber--;
		if (CutNumber > 0) {
			_Text.text = string.Format ("{0}", CutNumber);
			AudioManager.PlayAudio (gameObject, ResourceManager._ResourceManager.countdownClip,0.3f);
		} else {
			AudioManager.PlayAudio (gameObject, ResourceManager._ResourceManager.goClip,0.3f);
			_Text.text = "GO";

			Destroy(gameObject,1);
		}
		scale = new Vector3 (0.5f, 0.5f, 0.5f);
	}
	Vector3 scale;
	void Update()
	{
		scale += Time.deltaTime * new Vector3 (5, 5, 5);
		scale = Vector3.Min ( scale, new Vector3 (1, 1, 1));
		_Text.gameObject.transform.localScale =scale;
	}
}
