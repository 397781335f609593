// Stand-in for the Unity engine's runtime classes that the scripts call: values, time, input,
// camera, 2D physics (no simulation), saved settings, application, resources, audio, sprites and
// textures. Each holds plain state and does no rendering, sound or physics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2(0, 0);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
	}

	public struct Quaternion
	{
		/// <summary>
		/// Identity here is a struct with no components, unlike Unity's (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale = 1;
	}

	public enum KeyCode { F2, Escape }

	/// <summary>Set by the start program before each frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static Vector2 mouseScrollDelta { get; set; }
		public static bool mouseDown, mouseHeld, mouseUp;
		public static string keyDown;

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKeyDown(string name) => keyDown == name;
		public static bool GetKeyDown(KeyCode key) => keyDown == key.ToString();
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 in this stub, whereas Unity reports the size of the actual window or
		/// screen.
		/// </summary>
		public static int width => 480;
		public static int height => 800;
	}

	public class Camera : Component
	{
		static readonly Vector3 center = new Vector3(240, 400, 0);
		const float pixelsPerUnit = 80;

		/// <summary>
		/// Takes the first camera on any active object with no tag check; Unity's Camera.main takes
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.Scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

		/// <summary>
		/// A fixed 80 pixels per unit around the middle of the screen replaces Unity's projection
		/// from the camera's settings; screen (320, 400) gives camera x plus 1.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => (position - center) / pixelsPerUnit + transform.position;
		public Vector3 WorldToScreenPoint(Vector3 position) => (position - transform.position) * pixelsPerUnit + center;
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 force;
		public float torque;

		/// <summary>
		/// Force and torque only add up in these fields; unlike Unity, nothing moves the body or
		/// clears them after a physics step.
		/// </summary>
		public void AddForce(Vector2 add) { force = force + add; }
		public void AddTorque(float add) { torque += add; }
	}

	public struct RaycastHit2D
	{
		public Transform transform;

		public static implicit operator bool(RaycastHit2D hit) => hit.transform;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		// The last created active body whose position lies within half its scale of the point
		// stands in for its collider.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
		{
			transform = Engine.Scene.LastOrDefault(g => g.activeInHierarchy && g.GetComponent<Rigidbody2D>()
				&& Vector2.Distance(g.transform.position, origin) <= 0.5f * g.transform.localScale.x)?.transform
		};
	}

	/// <summary>Key = value lines in PlayerPrefs.txt in the working directory.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FileName))
						foreach (string line in File.ReadAllLines(FileName).Where(l => l.Contains('=')))
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return values;
			}
		}

		internal static void Forget() => values = null;

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : 0;
		public static float GetFloat(string key) => HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : 0f;
		public static string GetString(string key) => HasKey(key) ? Values[key] : "";
		public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			// Each set rewrites the whole file at once, whereas Unity keeps changes until
			// PlayerPrefs.Save or quitting.
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Player_Data");

		public static void LoadLevel(string name) => Engine.LoadLevel(name);
		public static void Quit() => Engine.Quitting = true;

		public static void CaptureScreenshot(string filename) =>
			File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.Assets.TryGetValue(path, out Object asset) ? asset : null;
	}

	public class TextAsset : Object
	{
		public readonly string text;

		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>A blank placeholder that only has a name.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public float volume = 1, pitch = 1;

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Component
	{
		public string played;

		public void Play(string animation) { played = animation; }
	}

	public class LineRenderer : Component
	{
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { positions = new Vector3[count]; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		public uint randomSeed;
	}

	public enum TextureFormat { RGB24 }

	/// <summary>Nothing is rendered, so a texture read from the screen stays blank.</summary>
	public class Texture2D : Object
	{
		readonly int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG() => BigGustave.PngBuilder.Create(width, height, false).Save();
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>
		/// Prints the event, where Unity sends it to its analytics service.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
			Console.WriteLine("Analytics: " + customEventName + string.Concat(eventData.Select(p => " " + p.Key + "=" + p.Value)));
	}
}

namespace UnityEngine.Advertisements
{
	// The scripts name this namespace and call nothing in it.
	class Advertisement { }
}
