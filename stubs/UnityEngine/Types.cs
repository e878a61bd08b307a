// Stand-in for Unity's value types and static helpers: vectors, Rect, Mathf, Random, Time, Debug,
// Application, Resources, PlayerPrefs, Input and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's value types and static helpers with only a few of their members, and some
	/// helpers return fixed values or keep nothing.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 one => new Vector2(1, 1);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var toward = target - current;
			float distance = toward.magnitude;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + toward * (maxDistanceDelta / distance);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime => Engine.FrameTime * timeScale;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
		public static string dataPath { get; set; }
		/// <summary>
		/// Same folder as dataPath, unlike Unity, where persistentDataPath is a separate writable
		/// folder.
		/// </summary>
		public static string persistentDataPath => dataPath;
		public static string version => "1.0";
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) => Engine.RequestScene(index);
		public static void Quit() => Engine.quit = true;
		public static void OpenURL(string url) => Debug.Log("open " + url);
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Reads a .txt file from a Resources folder beside the program and ignores the type
		/// argument, always giving a TextAsset or null, unlike Unity, which loads assets of the
		/// asked type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values are kept in memory only and never written to disk, unlike Unity, which saves
		/// PlayerPrefs between runs.
		/// </summary>
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		static bool down, up;
		static KeyCode key;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode keyCode) => key == keyCode;

		// The player sets the input of the next frame.
		public static void SetMouse(Vector3 position, bool pressed, bool released)
		{
			mousePosition = position;
			down = pressed;
			up = released;
		}

		public static void SetKey(KeyCode keyCode) => key = keyCode;

		internal static void EndFrame()
		{
			down = up = false;
			key = KeyCode.None;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName, int order) { }
	}

	public class ExecuteInEditMode : Attribute { }
}
