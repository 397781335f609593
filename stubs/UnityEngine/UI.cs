// Stand-in for Unity's UI and event classes (UnityEngine.UI, UnityEngine.Events): plain state,
// nothing is drawn. As in the engine, setting a toggle or slider to a new value raises its event.
using System;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		Action calls;

		public void AddListener(Action call) { calls += call; }
		public void Invoke() => calls?.Invoke();
	}

	public class UnityEvent<T>
	{
		Action<T> calls;

		public void AddListener(Action<T> call) { calls += call; }
		public void Invoke(T value) => calls?.Invoke(value);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public struct ColorBlock
	{
		public Color disabledColor;

		public static ColorBlock defaultColorBlock => new ColorBlock { disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
	}

	public class Button : Component
	{
		public UnityEvent onClick = new UnityEvent();
		public bool interactable = true;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
	}

	public class Toggle : Component
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		bool on;

		public bool isOn
		{
			get => on;
			set
			{
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Component
	{
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		float current;

		public float value
		{
			get => current;
			set
			{
				if (current == value)
					return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
