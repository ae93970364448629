// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: graphics, texts, buttons, toggles, sliders,
// input fields (validation, value and end-edit events) and the selected field. Nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }

		public CanvasRenderer canvasRenderer
		{
			get { return (CanvasRenderer)GetComponent(typeof(CanvasRenderer)) ?? gameObject.AddComponent<CanvasRenderer>(); }
		}

		/// <summary>
		/// ignoreTimeScale is not used: the fade always follows Time.time, the clock the host
		/// advances, whereas Unity lets the flag choose unscaled time.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			canvasRenderer.FadeAlpha(alpha, duration);
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;

		public virtual void Select() { EventSystems.EventSystem.selected = this; }

		internal bool Usable { get { return live && interactable; } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on = true;

		public bool isOn
		{
			get { return on; }
			set { if (on != value) { on = value; onValueChanged.Invoke(value); } }
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		public SliderEvent onValueChanged = new SliderEvent();
		public RectTransform handleRect;
		public float minValue;
		public float maxValue = 1;
		float current;

		public float value
		{
			get { return current; }
			set
			{
				float v = Math.Min(Math.Max(value, minValue), maxValue);
				if (v != current) { current = v; onValueChanged.Invoke(v); }
			}
		}
	}

	public class ScrollRect : Behaviour
	{
		/// <summary>
		/// A plain field in this stub, so setting it scrolls nothing and moves no content; in Unity
		/// this property moves the content to that position.
		/// </summary>
		public float horizontalNormalizedPosition;
		public Vector2 velocity;
	}

	public class InputField : Selectable
	{
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }

		public OnValidateInput onValidateInput;
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		string current = string.Empty;

		public string text
		{
			get { return current; }
			set
			{
				value = value ?? string.Empty;
				if (current == value) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}

		bool typingReplaces;

		public bool isFocused { get { return EventSystems.EventSystem.selected == this; } }

		// Focusing selects all the text, so what is typed next replaces it.
		public override void Select()
		{
			base.Select();
			typingReplaces = true;
		}

		public void ActivateInputField() { Select(); }

		internal void Type(char c)
		{
			string before = typingReplaces ? string.Empty : current;
			if (onValidateInput != null) c = onValidateInput(before, before.Length, c);
			if (c == '\0') return;
			typingReplaces = false;
			text = before + c;
		}

		internal void EndEdit()
		{
			EventSystems.EventSystem.selected = null;
			onEndEdit.Invoke(current);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		internal static UI.Selectable selected;

		// Return in the focused field ends the edit while the key is held.
		internal static void Submit()
		{
			var field = selected as UI.InputField;
			if (field != null && field.Usable) field.EndEdit();
		}
	}
}
