/*
 * Drives the game from text. Main opens the menu scene, then passes each standard-input line to
 * Run until input ends, the engine quits or the line is "quit". Run parses a command, sets Input
 * fields or acts on a UI object found by path, and then plays one engine frame. Frame clears the
 * one-frame input flags afterwards, so a press, key or scroll is seen in exactly one frame. Show
 * and Print write out the live object tree with each object's component state. Fruit objects,
 * whose tags start with "el", get a one-line summary of screen position, selection, link and
 * physics state.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start program: does the engine host's part. It loads 00-menu, then reads one command a
/// line from standard input and plays frames for it.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.Quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Run(line);
	}

	/// <summary>Registers the scenes and opens the menu with its first frame played.</summary>
	public static void Start()
	{
		// Scenes are registered only once, so a later Start with scenes already present just
		// reloads the menu.
		if (Engine.Scenes.Count == 0)
			Scenes.Register();
		Engine.Load("00-menu");
		Frame();
	}

	/// <summary>Runs one command; every command but show and tilt runs one frame after its action.</summary>
	public static void Run(string line)
	{
		// Empty entries are dropped, so repeated spaces are harmless, and a blank line returns
		// before any frame is played.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string rest = string.Join(" ", words.Skip(1));
		// A failure while parsing or finding lands in the catch, prints one message and plays no
		// frame. That covers a missing argument, a bad number, a path with no match or an unknown
		// verb. Exceptions raised inside Engine.Guard are printed and counted there instead.
		try
		{
			switch (words[0])
			{
				case "show":
					// show and tilt return before the closing frame, so they leave game time
					// unchanged. show with no path lists every root object, and with a path only
					// that subtree.
					Show(rest.Length > 0 ? Find(rest) : null);
					return;
				case "tilt":
					// tilt only sets the accelerometer reading; the next command that plays a
					// frame sees it.
					Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0);
					return;
				case "click":
					Click(Find(rest));
					break;
				case "slide":
					// The last word is the value and the words between the verb and it form the
					// path, so "slide VolumeSoundSlider 0.5" sets 0.5 on that slider. A target
					// without a Slider throws into the catch.
					Slider slider = Find(string.Join(" ", words.Skip(1).SkipLast(1))).GetComponent<Slider>() ?? throw new ArgumentException();
					float value = Number(words[^1]);
					Engine.Guard(() => slider.value = value);
					break;
				case "drag":
					// drag plays its own frames, so no extra frame follows it.
					Drag(words.Skip(1).Select(Number).ToArray());
					return;
				case "key":
					// The key stays set for the frame played after the switch; Frame then clears
					// it.
					Input.keyDown = words[1];
					break;
				case "scroll":
					Input.mouseScrollDelta = new Vector2(0, Number(words[1]));
					break;
				case "wait":
					// Seconds become frames at one fixed step each, so with a 0.02 s step "wait 1"
					// plays 50 frames; the loop stops early if the engine quits.
					for (int i = (int)Math.Round(Number(words[1]) / Time.fixedDeltaTime); i > 0 && !Engine.Quitting; i--)
						Frame();
					return;
				default:
					throw new FormatException();
			}
		}
		catch (Exception)
		{
			Console.WriteLine("Unknown command or path: " + line);
			return;
		}
		Frame();
	}

	/// <summary>
	/// Invariant culture makes a decimal point parse the same in any locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static void Frame()
	{
		Engine.Frame();
		// Down, up, key and scroll are edge events lasting one frame. The mouse position and
		// mouseHeld persist until a drag changes them.
		Input.mouseDown = Input.mouseUp = false;
		Input.keyDown = null;
		Input.mouseScrollDelta = Vector2.zero;
	}

	/// <summary>The first name is any active scene object, each later one an active child by name or index.</summary>
	static Transform Find(string path)
	{
		string[] names = path.Split('/');
		// First throws when no active object has the first name. A numeric segment takes a child
		// by index even if it is inactive, while a named segment must be an active child.
		Transform found = Engine.Scene.First(g => g.name == names[0] && g.activeInHierarchy).transform;
		foreach (string name in names.Skip(1))
			found = int.TryParse(name, out int index) ? found.GetChild(index)
				: Enumerable.Range(0, found.childCount).Select(found.GetChild).First(c => c.name == name && c.gameObject.activeSelf);
		// The last check rejects a target that is inactive in the hierarchy, such as one reached
		// by index under an inactive child.
		return found.gameObject.activeInHierarchy ? found : throw new ArgumentException(path);
	}

	static void Click(Transform target)
	{
		Button button = target.GetComponent<Button>();
		Toggle toggle = target.GetComponent<Toggle>();
		// A target with neither component is an error. A non-interactable Button is silently
		// skipped, while a Toggle flips regardless.
		if (button == null && toggle == null)
			throw new ArgumentException();
		if (button != null && button.interactable)
			Engine.Guard(button.onClick.Invoke);
		if (toggle != null)
			Engine.Guard(() => toggle.isOn = !toggle.isOn);
	}

	static void Drag(float[] points)
	{
		// The input needs an even count of at least two. For example, "drag 10 20 30 40" plays a
		// press frame at (10, 20), a held frame at (30, 40), then a release frame still at (30,
		// 40).
		if (points.Length < 2 || points.Length % 2 != 0)
			throw new FormatException();
		for (int i = 0; i < points.Length; i += 2)
		{
			Input.mousePosition = new Vector3(points[i], points[i + 1], 0);
			Input.mouseDown = i == 0;
			Input.mouseHeld = true;
			Frame();
		}
		Input.mouseHeld = false;
		Input.mouseUp = true;
		Frame();
	}

	static void Show(Transform root)
	{
		// Gravity is printed only for 01-game.
		string gravity = Engine.SceneName == "01-game" ? $"  gravity ({Physics2D.gravity.x:0.##}, {Physics2D.gravity.y:0.##})" : "";
		Console.WriteLine($"scene {Engine.SceneName}  time {Time.time:0.00}{gravity}");
		// A null root tests false, so every parentless scene object is printed instead.
		foreach (Transform t in root ? new[] { root } : Engine.Scene.Where(g => !g.transform.parent).Select(g => g.transform))
			Print(t, 0);
	}

	static void Print(Transform t, int depth)
	{
		// An inactive object and its whole subtree are left out.
		if (!t.gameObject.activeSelf)
			return;
		string line = new string(' ', depth * 2) + t.name;
		// A fruit prints one summary line, and its children are not listed. It must carry a
		// LineRenderer and a Rigidbody2D, since both are read without null checks.
		if (t.tag.StartsWith("el"))
		{
			Vector3 at = Camera.main.WorldToScreenPoint(t.position);
			Rigidbody2D body = t.GetComponent<Rigidbody2D>();
			Console.WriteLine(line + $" {t.tag} ({at.x:0}, {at.y:0})"
				+ (Child(t, "Selected") ? " selected" : "") + (Child(t, "Glow(Clone)") ? " glow" : "")
				+ (t.GetComponent<LineRenderer>().positions.Length > 0 ? " linked" : "")
				+ (body.force.x != 0 || body.force.y != 0 ? $" force ({body.force.x:0}, {body.force.y:0}) torque {body.torque:0}" : "")
				+ (body.isKinematic ? " kinematic" : ""));
			return;
		}
		// Position is printed only when it is off the parent's origin.
		if (t.localPosition.x != 0 || t.localPosition.y != 0)
			line += $"  at ({t.localPosition.x:0.##}, {t.localPosition.y:0.##})";
		// Each component present appends a two-space-separated description, and an absent one
		// appends nothing. Line breaks in text print as \n so each object stays on one line.
		line += State<Text>(t, text => $"Text \"{text.text.Replace("\r", "").Replace("\n", "\\n")}\"")
			+ State<Image>(t, image => $"Image {image.sprite?.name ?? "-"} fill {image.fillAmount:0.###} alpha {image.color.a:0.###}")
			+ State<SpriteRenderer>(t, sprite => $"SpriteRenderer {sprite.sprite?.name ?? "-"} alpha {sprite.color.a:0.###}")
			+ State<Button>(t, button => button.interactable ? "Button" : "Button (disabled)")
			+ State<Toggle>(t, toggle => toggle.isOn ? "Toggle on" : "Toggle off")
			+ State<Slider>(t, slider => $"Slider {slider.value:0.###}")
			+ State<AudioSource>(t, audio => $"AudioSource {(audio.isPlaying ? "playing" : "stopped")} volume {audio.volume:0.###} pitch {audio.pitch:0.###}")
			+ State<Animation>(t, animation => "Animation " + (animation.played ?? "-"));
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Print(t.GetChild(i), depth + 1);
	}

	static string State<T>(Transform t, Func<T, string> describe) where T : Component =>
		t.GetComponent<T>() is T component ? "  " + describe(component) : "";

	static bool Child(Transform t, string name) =>
		Enumerable.Range(0, t.childCount).Any(i => t.GetChild(i).name == name && t.GetChild(i).gameObject.activeSelf);
}
