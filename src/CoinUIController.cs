/*
 * Shows the saved coin total every frame. When an Animator is present, it raises the "TextUpdate"
 * flag for 0.1 seconds whenever the total changes; TextError raises "TextError" on the same timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinUIController : MonoBehaviour {

	Animator _animation;
	Text _text;
	/// <summary>
	/// Last coin total seen, used to detect a change between frames.
	/// </summary>
	int coin;
	void Start () {
		_text = GetComponent<Text> ();
		if (_text == null) {
			_text = gameObject.AddComponent<Text>();
		}
		_animation = GetComponent<Animator> ();
		coin =  UserGameData._UserGameData.Coin;
	}

	// Update is called once per frame
	void Update () {
		_text.text = string.Format ("{0}", UserGameData._UserGameData.Coin);
		if (!_animation) {
			return;
		}
		if (coin != UserGameData._UserGameData.Coin) {
			_animation.SetBool ("TextUpdate", true);
			coin =  UserGameData._UserGameData.Coin;
			Invoke("TextUpdated", 0.1f);
		}
	}
	void TextUpdated()
	{
		_animation.SetBool ("TextUpdate", false);
		_animation.SetBool ("TextError", false);
	}

	public void TextError()
	{
		_animation.SetBool ("TextError", true);
		Invoke("TextUpdated", 0.1f);
	}
}
