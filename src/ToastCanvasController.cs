using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows short toast messages through the static Show, which forwards to the instance registered in
/// Start; before that, Show does nothing. Each message restarts a two-second timer and grows the
/// background from 0.2 to full scale. The background is hidden when the timer runs out.
/// </summary>
public class ToastCanvasController : MonoBehaviour 
{
    public GameObject _Background;
    public Text _Text;

    static ToastCanvasController _ToastCanvasController;
	void Start () 
    {
        _ToastCanvasController = this;
        _Background.SetActive(false);
	}
    /// <summary>
    /// Reset to 2 by every ShowMessage, so a new message replaces the current one and gets the full
    /// time.
    /// </summary>
    float _ShowTime = 2;
	void Update () 
    {
        if (_Background.activeSelf)
        {
            _ShowTime -= Time.deltaTime;

            float scale = _Background.transform.localScale.x;
            // Grows 5 units per second, so from 0.2 the background reaches 1 after 0.16 seconds
            // and is then held at 1.
            scale += Time.deltaTime * 5;
            scale = Mathf.Min(1, scale);
            _Background.transform.localScale = new Vector3(scale, scale, scale);
            

            if(_ShowTime <= 0)
            {
                _Background.SetActive(false);
            }
        }
	}

    void ShowMessage(string message)
    {
        _Background.SetActive(true);
        _Text.text = message;
        _ShowTime = 2;
        _Background.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
    }

    public static void Show(string message)
    {
        if (_ToastCanvasController == null) return;

        _ToastCanvasController.ShowMessage(message);
    }
}
