// Stand-in for UnityEngine's cameras, lights, audio, materials, textures, sprites, canvases, Animator and GUI:
// they render and play nothing; they hold what is set, and CanvasRenderer fades its alpha over time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();
		[NonSerialized] int switchedOn;
		static int switches;

		/// <summary>
		/// Fixed at 16:9; Unity derives the aspect from the camera's viewport and the screen.
		/// </summary>
		public float aspect { get { return 1920f / 1080f; } }

		public static Camera main
		{
			get { return cameras.Find(c => c.live && !c.destroyed && c.tag == "MainCamera"); }
		}

		public static Camera current
		{
			get
			{
				Camera best = null;
				foreach (Camera c in cameras)
					if (c.live && !c.destroyed && (best == null || c.switchedOn > best.switchedOn)) best = c;
				return best;
			}
		}

		internal override void BecameLive()
		{
			cameras.RemoveAll(c => c.destroyed);
			if (!cameras.Contains(this)) cameras.Add(this);
			switchedOn = ++switches;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public float panStereo;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		/// <summary>
		/// The delay is ignored, and isPlaying stays true until Stop because no clip ever ends; in
		/// Unity it turns false when playback ends.
		/// </summary>
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader, where Unity returns null for a name it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { objectName = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, objectName = texture == null ? "" : texture.name };
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text) { this.text = text; }
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class CanvasRenderer : Component
	{
		float from = 1, to = 1, start, duration;

		public Color GetColor()
		{
			float t = duration <= 0 ? 1 : (Time.time - start) / duration;
			return new Color(1, 1, 1, Mathf.Lerp(from, to, t));
		}

		internal void FadeAlpha(float alpha, float seconds)
		{
			from = GetColor().a;
			to = alpha;
			start = Time.time;
			duration = seconds;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public static class GUI
	{
		internal static float? sliderInput;

		public static bool changed { get; set; }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			changed = sliderInput.HasValue;
			if (!changed) return value;
			float v = Math.Min(Math.Max(sliderInput.Value, leftValue), rightValue);
			sliderInput = null;
			return v;
		}
	}
}
