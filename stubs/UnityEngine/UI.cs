// Plain stand-in for the Unity engine: events, pointer handlers and the UI parts the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public abstract class UnityEventBase
	{
		internal List<Delegate> calls = new List<Delegate> ();
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener (UnityAction call) { calls.Add (call); }
		public void RemoveListener (UnityAction call) { calls.Remove (call); }
		public void Invoke ()
		{
			foreach (UnityAction call in calls.ToArray ()) call ();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener (UnityAction<T0> call) { calls.Add (call); }
		public void Invoke (T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray ()) call (arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick (PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag (PointerEventData eventData); }

	public class PointerEventData
	{
		public Vector2 delta;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
		/// <summary>
		/// Does nothing here. Unity resizes the RectTransform to the sprite's size.
		/// </summary>
		public void SetNativeSize () { }
	}

	public class Selectable : MonoBehaviour { }

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
		/// <summary>
		/// Invokes onClick on every click. Unity first skips inactive or non-interactable buttons
		/// and clicks made with other than the left button.
		/// </summary>
		public void OnPointerClick (PointerEventData eventData) { onClick.Invoke (); }
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent ();
		[SerializeField] bool m_IsOn = true;
		public bool isOn {
			get { return m_IsOn; }
			set {
				if (m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke (value);
			}
		}
		public void OnPointerClick (PointerEventData eventData) { isOn = !isOn; }
	}

	public class Slider : Selectable
	{
		public float value;
	}
}
