// Stand-in for Unity's value types, time, saved preferences, the application and loaded assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float) Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	/// <summary>
	/// Holds Euler angles only, unlike Unity's four-component quaternion.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public static class Mathf
	{
		public static float Floor (float f)
		{
			return (float) Math.Floor (f);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				return prefs ??= File.Exists (FileName)
					? File.ReadAllLines (FileName).Select (l => l.Split ('\t')).ToDictionary (p => p[0], p => p[1])
					: new Dictionary<string, string> ();
			}
		}

		static string Get (string key)
		{
			return Prefs.TryGetValue (key, out string value) ? value : null;
		}

		public static int GetInt (string key, int defaultValue = 0) { return Get (key) == null ? defaultValue : int.Parse (Get (key)); }
		public static float GetFloat (string key, float defaultValue = 0) { return Get (key) == null ? defaultValue : float.Parse (Get (key), CultureInfo.InvariantCulture); }
		public static string GetString (string key, string defaultValue = "") { return Get (key) ?? defaultValue; }
		public static void SetInt (string key, int value) { Prefs[key] = value.ToString (); }
		public static void SetFloat (string key, float value) { Prefs[key] = value.ToString (CultureInfo.InvariantCulture); }
		public static void SetString (string key, string value) { Prefs[key] = value; }

		public static void DeleteAll ()
		{
			Prefs.Clear ();
		}

		public static void Save ()
		{
			File.WriteAllLines (FileName, Prefs.Select (p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		public static void Quit ()
		{
			PlayerPrefs.Save ();
			Environment.Exit (0);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	public class Animator : Behaviour
	{
		public AnimatorUpdateMode updateMode;
	}

	public static class Resources
	{
		public static T Load<T> (string path) where T : Object
		{
			bool text = typeof (T) == typeof (TextAsset);
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + (text ? ".txt" : ".png"));
			if (!File.Exists (file))
			{
				return null;
			}
			// Any type but TextAsset is read as a Sprite from a .png, so loading another type
			// fails on the cast, unlike Unity.
			Object asset = text ? new TextAsset { text = File.ReadAllText (file) } : new Sprite ();
			asset.name = Path.GetFileName (path);
			return (T) asset;
		}
	}
}
