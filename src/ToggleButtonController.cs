/*
 * Two-state button. Each click flips _state, swaps the Image sprite between _spriteOn and
 * _spriteOff, and sends methodName to targetObject with no argument. SetState changes the state
 * and sprite without sending anything.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ToggleButtonController : MonoBehaviour 
{
	public Sprite _spriteOn;
	public Sprite _spriteOff;
	public bool _state;
	public GameObject targetObject;
	public string methodName;

	private Button _btn;
	private Image _image;
	// Use this for initialization
	void Start () 
	{
		_btn = GetComponent<Button>();

		_btn.onClick.AddListener(() =>
		{
			_state = !_state;
			UpdateSprite();

			if (targetObject != null && !string.IsNullOrEmpty(methodName))
			{
				targetObject.SendMessage(methodName);
			}
		});
		UpdateSprite();
	}

	void UpdateSprite()
	{
		// Fetched lazily so SetState can update the sprite even if called before Start.
		if (_image == null)
			_image = GetComponent<Image>();

		_image.sprite = _state ? _spriteOn : _spriteOff;
	}

	public void SetState(bool state)
	{
		_state = state;
		UpdateSprite();
	}
}
