// A stand-in for the Unity engine, not the engine: the values and components that the game's
// scripts use. Nothing is drawn or heard: texts, sprites and sounds are kept for the host to print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	/// <summary>Kept as its Euler angles: the scripts only turn about z.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public static class Mathf
	{
		// Halves round to the even number, as System.Math.Round does.
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		// The maximum is excluded.
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum FontStyle { Normal, Bold }

	public enum KeyCode { Return, Backspace, P, Menu, UpArrow, DownArrow, LeftArrow, RightArrow, JoystickButton0, JoystickButton1, JoystickButton7 }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public FontStyle fontStyle;
		public int fontSize;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour { }

	/// <summary>Plays nothing: remembers the names of the clips it was told to play.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public readonly List<string> played = new List<string>();
		public void Play() { played.Add(clip.name); }
		public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot.name); }
	}
}
