// Stand-in for Unity's UI: events, Text, Image, Button, Slider, Toggle, Scrollbar and the EventSystem's selected object.
using System;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		Action calls;

		public void AddListener (Action call) { calls += call; }
		public void Invoke () { calls?.Invoke (); }
	}

	public class UnityEvent<T>
	{
		Action<T> calls;

		public void AddListener (Action<T> call) { calls += call; }
		public void Invoke (T value) { calls?.Invoke (value); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent ();
	}

	public class Slider : Behaviour
	{
		float current;
		public UnityEvent<float> onValueChanged = new UnityEvent<float> ();

		public float value
		{
			get { return current; }
			// No clamping to a minimum and maximum, unlike Unity's Slider, which keeps its value
			// within 0 to 1 by default.
			set { if (current != value) { current = value; onValueChanged.Invoke (value); } }
		}
	}

	public class Toggle : Behaviour
	{
		bool current = true;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool> ();

		public bool isOn
		{
			get { return current; }
			set { if (current != value) { current = value; onValueChanged.Invoke (value); } }
		}
	}

	public class Scrollbar : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem ();
		public GameObject currentSelectedGameObject;
	}
}
