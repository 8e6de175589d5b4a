// A stand-in for the Unity engine: vectors, input set by the host, time, application flags,
// resources, and sound, sprite, particle and UI flags that nothing draws or plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude => MathF.Sqrt(x * x + y * y);
		public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}

	// Rotations are about z alone, in degrees: the game is 2D.
	public struct Quaternion
	{
		public float angle;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = z };

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			float d = ((b.angle - a.angle) % 360 + 540) % 360 - 180;
			return new Quaternion { angle = a.angle + d * Math.Clamp(t, 0, 1) };
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float r = q.angle * MathF.PI / 180, c = MathF.Cos(r), s = MathF.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 180 / MathF.PI;

		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
	}

	public static class Random
	{
		static System.Random random = new();

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>
		/// Always 0 here, and LoadLevel ignores its argument and rebuilds the same scene, unlike
		/// Unity, which reports and loads levels by index.
		/// </summary>
		public static int loadedLevel => 0;

		public static void Quit() => Engine.quit = true;

		// Reloads the scene at the end of the frame.
		public static void LoadLevel(int level) => Engine.reload = true;
	}

	// Buttons and keys are down for one frame; axes hold until set again.
	public static class Input
	{
		public static List<string> joysticks = new();
		static HashSet<string> down = new();
		static Dictionary<string, float> axes = new();

		public static void Press(string name) => down.Add(name);
		public static void SetAxis(string name, float value) => axes[name] = value;

		internal static void Reset(bool all = true)
		{
			down.Clear();
			if (all)
			{
				axes.Clear();
				joysticks.Clear();
			}
		}

		/// <summary>
		/// True only on the frame of the press, like GetKeyDown, unlike Unity, where GetKey stays
		/// true while the key is held.
		/// </summary>
		public static bool GetKey(string name) => down.Contains(name);
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		public static string[] GetJoystickNames() => joysticks.ToArray();
	}

	public static class Resources
	{
		static Dictionary<string, GameObject> prefabs = new();

		// A prefab is kept out of the running scene.
		public static void Register(string path, GameObject prefab)
		{
			Engine.Remove(prefab, false);
			prefabs[path] = prefab;
		}

		public static Object Load(string path) => prefabs.GetValueOrDefault(path);
	}

	public class AudioSource : Behaviour
	{
		public bool playOnAwake;
		// Seconds of scaled time; 0 for a looping source.
		public float length;
		/// <summary>
		/// Pitch does not change how long a sound plays here, unlike Unity, where it changes
		/// playback speed.
		/// </summary>
		public float pitch = 1;
		bool playing;
		double end;

		public bool isPlaying => playing && (length == 0 || Engine.time < end);

		internal override void Wake()
		{
			if (playOnAwake)
				Play();
		}

		public void Play()
		{
			playing = true;
			end = Engine.time + length;
		}

		public void Stop() => playing = false;
	}

	public class SpriteRenderer : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
	}
}
