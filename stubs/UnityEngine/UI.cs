// Stand-in for Unity's UI and event classes (UnityEngine.UI, UnityEngine.Events): plain state,
// nothing is drawn. As in the engine, setting a toggle or slider to a new value raises its event.
using System;
using System.Collections.Generic;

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

	/// <summary>A control whose value raises onValueChanged when it is set to a new one.</summary>
	public abstract class ValueControl<T> : Component
	{
		public UnityEvent<T> onValueChanged = new UnityEvent<T>();
		T current;

		protected T Value
		{
			get => current;
			set
			{
				if (EqualityComparer<T>.Default.Equals(current, value))
					return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Toggle : ValueControl<bool>
	{
		public bool isOn { get => Value; set => Value = value; }
	}

	public class Slider : ValueControl<float>
	{
		// As in the engine, the value stays within the range, here the engine's default of 0 to 1.
		public float value { get => Value; set => Value = Mathf.Clamp(value, 0, 1); }
	}
}
