// The host's part of the Unity player: it loads the scenes built in Scenes, runs the frames at a fixed rate,
// hands in the player's typed commands and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host drives the static Engine: the constructor registers and loads scenes, Frame advances one
/// fixed step and prints texts that changed, and Run turns one typed command into input followed by
/// one or more frames.
/// </summary>
public class Host
{
	/// <summary>
	/// Every frame advances the engine by this fixed step, so Wait(1) runs 30 frames whatever the
	/// real time.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	public TextWriter output = Console.Out;
	public bool quit;
	/// <summary>
	/// Holds the last string printed for each Text, so ShowTexts prints only changes; Loaded clears
	/// it, so a new scene's texts all print once.
	/// </summary>
	readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

	// Clicks that an EventTrigger would deliver to objects that are not Buttons.
	public static readonly Dictionary<GameObject, Action> clickHandlers = new Dictionary<GameObject, Action>();
	/// <summary>
	/// Actions run by Loaded after each scene is built; the Register wrapper empties this list
	/// first, so only the current scene's actions remain.
	/// </summary>
	public static readonly List<Action> onLoaded = new List<Action>();

	/// <summary>
	/// firstScene indexes Engine.scenes in registration order: 0 for Loading, 1 for the scene built
	/// by Scenes.Game, 2 for Video.
	/// </summary>
	public Host(int firstScene)
	{
		// Engine's state is static, so the quit flag and scene list are reset here before
		// registering again.
		Engine.quitRequested = false;
		Engine.scenes.Clear();
		Register("Loading", Scenes.Loading);
		Register("BROKEN_SCENE", Scenes.Game);
		Register("Video", Scenes.Video);
		Engine.LoadScene(firstScene);
		// Called directly so the first scene's onLoaded actions and texts run before any frame,
		// instead of waiting for Frame to notice Engine.sceneLoaded.
		Loaded();
	}

	static void Register(string name, Action build)
	{
		// The wrapper clears the previous scene's click handlers and onLoaded actions before build
		// runs, so the new scene's registrations replace them rather than adding to them.
		Engine.scenes.Add(new KeyValuePair<string, Action>(name, () => { clickHandlers.Clear(); onLoaded.Clear(); build(); }));
	}

	void Loaded()
	{
		Engine.sceneLoaded = false;
		shown.Clear();
		// Runs over a copy, so an action that adds to onLoaded cannot break the loop.
		foreach (Action a in onLoaded.ToArray()) a();
		ShowTexts();
	}

	public void Frame()
	{
		Engine.Frame(FrameTime);
		// A scene loaded during this step goes through Loaded, which also prints its texts;
		// otherwise only changed texts are printed.
		if (Engine.sceneLoaded) Loaded();
		else ShowTexts();
		if (Engine.quitRequested) quit = true;
	}

	public void Wait(float seconds)
	{
		// Stopping half a frame early absorbs float error in t: for Wait(1), t runs 0, 1/30 …
		// 29/30 and stops at 1.0, giving exactly 30 frames. Zero or negative seconds run no frame,
		// and a quit ends the loop early.
		for (float t = 0; t < seconds - FrameTime / 2 && !quit; t += FrameTime) Frame();
	}

	// Runs one typed command; false once the game has quit.
	public bool Run(string line)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space);
		// The verb is the text before the first space and rest is the remainder, trimmed: "drag
		// PlayerSlider 0.5" gives "drag" and "PlayerSlider 0.5".
		string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		switch (verb)
		{
			// A blank line runs no frame.
			case "":
				break;
			case "type":
				var field = UnityEngine.EventSystems.EventSystem.selected as InputField;
				if (field != null && field.Usable) foreach (char c in rest) field.Type(c);
				else Say("(no field is focused)");
				Frame();
				break;
			case "key":
				KeyCode key;
				// Key names are matched ignoring case; an unknown name falls through to the usage
				// text.
				if (!Enum.TryParse(rest, true, out key)) goto default;
				Input.Press(key);
				Frame();
				Input.Release(key);
				// Press and release each get their own frame, so scripts see the key held in one
				// frame and let go in the next.
				Frame();
				break;
			case "click":
				Click(rest);
				break;
			case "drag":
				int cut = rest.LastIndexOf(' ');
				float value;
				// The value is taken after the last space, so the name may contain spaces; the
				// invariant culture makes "0.5" parse in any locale.
				if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) goto default;
				Drag(rest.Substring(0, cut), value);
				break;
			case "wait":
				float seconds;
				if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) goto default;
				Wait(seconds);
				break;
			case "look":
				Look(rest);
				break;
			case "quit":
				quit = true;
				break;
			default:
				Say("commands: type TEXT, key Return|Escape, click NAME, drag NAME VALUE, wait SECONDS, look [NAME], quit");
				break;
		}
		// Also false when a frame set quit because the engine asked to quit.
		return !quit;
	}

	void Say(string line) { output.WriteLine(line); }

	void Click(string name)
	{
		GameObject go = Find(name);
		if (go == null) { Say("(nothing called " + name + " on screen)"); return; }
		Input.Mouse(true);
		// Runs over a copy of the components, so an OnMouseDown that adds or removes components
		// cannot break the loop; only live MonoBehaviours get the call.
		foreach (Component c in go.components.ToArray())
			if (c is MonoBehaviour && ((MonoBehaviour)c).live) Engine.Call((MonoBehaviour)c, "OnMouseDown");
		Frame();
		Input.Mouse(false);
		var button = go.GetComponent<Button>();
		var toggle = go.GetComponent<Toggle>();
		var input = go.GetComponent<InputField>();
		// These checks are independent, so an object with several of these parts gets each
		// reaction, then any extra handler, then one more frame.
		if (button != null && button.Usable) button.onClick.Invoke();
		if (toggle != null && toggle.Usable) toggle.isOn = !toggle.isOn;
		if (input != null && input.Usable) input.Select();
		Action handler;
		if (clickHandlers.TryGetValue(go, out handler)) handler();
		Frame();
	}

	void Drag(string name, float value)
	{
		GameObject go = Find(name);
		var slider = go == null ? null : go.GetComponent<Slider>();
		// Without a usable Slider, the value is put in GUI.sliderInput for the frame that follows;
		// a frame runs even when nothing is found.
		if (slider != null && slider.Usable) slider.value = value;
		else if (go != null) GUI.sliderInput = value;
		else Say("(nothing called " + name + " on screen)");
		Frame();
	}

	// NAME, or names joined by '/', each with an optional [N] (from 0) among the matches in screen order.
	public static GameObject Find(string path)
	{
		var scope = new List<GameObject>(Engine.roots);
		GameObject found = null;
		foreach (string part in path.Split('/'))
		{
			string name = part;
			// The bracket counts only after at least one name character, so "[2]" on its own is
			// searched as a literal name.
			int index = 0, open = part.IndexOf('[');
			if (open > 0)
			{
				name = part.Substring(0, open);
				// NumberStyles.None refuses signs and spaces; a part like "Play[x]" or "Play[1"
				// makes the whole lookup return null.
				if (!part.EndsWith("]") || !int.TryParse(part.Substring(open + 1, part.Length - open - 2), NumberStyles.None, CultureInfo.InvariantCulture, out index)) return null;
			}
			var matches = new List<GameObject>();
			// Search walks whole subtrees, so a part matches at any depth below the scope, not
			// only among its direct children.
			foreach (GameObject root in scope) Search(root, name, matches);
			if (index >= matches.Count) return null;
			found = matches[index];
			scope = new List<GameObject>();
			// The next part is searched only below the object just found, which itself is left
			// out.
			foreach (Transform child in found.transform.children) scope.Add(child.gameObject);
		}
		return found;
	}

	static void Search(GameObject go, string name, List<GameObject> into)
	{
		// An inactive object hides its whole subtree from Find.
		if (!go.activeInHierarchy) return;
		if (go.name == name) into.Add(go);
		foreach (Transform child in go.transform.children) Search(child.gameObject, name, into);
	}

	void ShowTexts()
	{
		foreach (GameObject root in Engine.roots.ToArray()) ShowTexts(root.transform);
	}

	void ShowTexts(Transform t)
	{
		if (!t.gameObject.activeInHierarchy) return;
		var text = t.GetComponent<Text>();
		string before;
		// A Text that is hidden and shown again with the same words is not printed again, because
		// shown still holds its last value.
		if (text != null && text.enabled && (!shown.TryGetValue(text, out before) || before != text.text))
		{
			shown[text] = text.text;
			// Empty text is recorded but not printed, so a later return to the same empty string
			// stays silent too.
			if (text.text.Length > 0) Say("[" + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + "s] " + t.name + ": " + text.text);
		}
		foreach (Transform child in t.children.ToArray()) ShowTexts(child);
	}

	void Look(string name)
	{
		var sb = new StringBuilder();
		// With no name, every root is described.
		if (name.Length == 0) foreach (GameObject root in Engine.roots) Describe(root.transform, 0, sb);
		else
		{
			GameObject go = Find(name);
			if (go == null) { Say("(nothing called " + name + " on screen)"); return; }
			Describe(go.transform, 0, sb);
		}
		output.Write(sb.ToString());
	}

	static void Describe(Transform t, int depth, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy) return;
		var parts = new List<string>();
		foreach (Component c in t.gameObject.components)
		{
			// Disabled behaviours are left out of the line.
			if (c is Behaviour && !((Behaviour)c).enabled) continue;
			if (c is Text) parts.Add("\"" + ((Text)c).text.Replace("\n", "\\n") + "\"");
			else if (c is Image)
			{
				var image = (Image)c;
				Sprite sprite = image.overrideSprite ?? image.sprite;
				if (sprite != null) parts.Add("image " + sprite.name);
			}
			else if (c is RawImage && ((RawImage)c).texture != null) parts.Add("picture " + ((RawImage)c).texture.name);
			else if (c is Toggle) parts.Add(((Toggle)c).isOn ? "[x]" : "[ ]");
			else if (c is InputField) parts.Add("field \"" + ((InputField)c).text + "\"" + (((InputField)c).isFocused ? " (typing)" : ""));
			else if (c is Slider) parts.Add("slider " + ((Slider)c).value.ToString("0.00", CultureInfo.InvariantCulture));
			else if (c is Button) parts.Add(((Button)c).interactable ? "[button]" : "[button, off]");
			else if (c is CanvasGroup && ((CanvasGroup)c).alpha != 1) parts.Add("alpha " + ((CanvasGroup)c).alpha.ToString("0.00", CultureInfo.InvariantCulture));
			else if (c is VideoTexture) parts.Add("video " + string.Join(",", ((VideoTexture)c).videoPaths) + (((VideoTexture)c).IsPaused ? " paused" : " playing") + " speed " + ((VideoTexture)c).VideoSpeed);
			// Checked apart from the chain above, so any non-white graphic also reports its tint.
			if (c is Graphic && ((Graphic)c).color != Color.white) parts.Add("tint " + ((Graphic)c).color);
		}
		// Objects with nothing to report are left out, but their children are still walked and
		// indented two spaces for each level of depth; the top object is always written.
		if (parts.Count > 0 || depth == 0) sb.Append(new string(' ', depth * 2)).Append(t.name).Append(parts.Count > 0 ? "  " + string.Join("  ", parts) : "").Append('\n');
		foreach (Transform child in t.children) Describe(child, depth + 1, sb);
	}
}
