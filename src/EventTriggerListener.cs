using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : EventTrigger
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onDown;
	public VoidDelegate onUp;

	/// <summary>
	/// Returns the object's listener, adding it the first time.
	/// </summary>
	public static EventTriggerListener Get(GameObject go)
	{
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null)
			listener = go.AddComponent<EventTriggerListener>();
		return listener;
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		if (onDown != null)
			onDown(gameObject);
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		if (onUp != null)
			onUp(gameObject);
	}
}
