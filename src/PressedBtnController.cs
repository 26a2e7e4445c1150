/*
 * Makes a UI button act as a hold control. Through EventTriggerListener callbacks it sends
 * methodName to target with Down on press, Pressed every frame while held, and Up on release.
 * Reset clears the held flag and disables the button; Run enables it again.
 */
using UnityEngine;
using UnityEngine.UI;

public enum PressedState
{
    Down,
    Pressed,
    Up,
}

[RequireComponent(typeof(Button))]
public class PressedBtnController : MonoBehaviour
{
    public GameObject target;
    public string methodName;

    Button _btn;
    bool isPressed;
    // Use this for initialization
    void Start()
    {
        ReadButton();
    }
    /// <summary>
    /// Registers the callbacks only while _btn is null, so Reset before Start and the later Start
    /// do not bind twice.
    /// </summary>
    void ReadButton()
    {
        if (_btn == null)
        {
            _btn = GetComponent<Button>();
            EventTriggerListener.Get(_btn.gameObject).onUp = OnButtonUp;
            EventTriggerListener.Get(_btn.gameObject).onDown = OnButtonDown;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isPressed == true)
        {
            // While held, nothing is sent each frame if target or methodName is unset.
            if (target == null) return;
            if (string.IsNullOrEmpty(methodName)) return;
            target.SendMessage(methodName, PressedState.Pressed);
        }
    }
    public void OnButtonUp(GameObject go)
    {
        target.SendMessage(methodName, PressedState.Up);
        isPressed = false;
    }

    public void OnButtonDown(GameObject go)
    {
        target.SendMessage(methodName, PressedState.Down);
        isPressed = true;
    }
    public void Reset()
    {
        ReadButton();
        isPressed = false;
        // Disabling the Button component leaves this script's Update running, but isPressed is
        // cleared so no Pressed messages follow.
        _btn.enabled = false;
    }
    public void Run()
    {
        _btn.enabled = true;
    }
}
