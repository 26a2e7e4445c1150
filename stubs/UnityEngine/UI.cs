// Stand-in for the Unity engine's UI, events and event system (Text, Image, Button,
// ContentSizeFitter, UnityEvent, EventTrigger), without rendering: only what the game's scripts
// and the player call. Engine.Pointer delivers pointer events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke()
		{
			foreach (var call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public class EventTrigger : MonoBehaviour
	{
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public enum Type { Simple, Sliced }
		public Sprite sprite;
		public Type type;
	}

	// onClick runs on a click only while the Button is enabled.
	public class Button : MonoBehaviour
	{
		public UnityEvent onClick { get; } = new UnityEvent();
		public Image image => GetComponent<Image>();
	}

	public class ContentSizeFitter : MonoBehaviour
	{
		public enum FitMode { Unconstrained, PreferredSize }
		public FitMode horizontalFit, verticalFit;
	}
}
