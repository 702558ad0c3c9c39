// Stand-in for the game engine: values, screen, time, input, randomness, GUI and sound, only as
// far as the game's scripts use them. The host (Engine.cs) sets the screen, time and input.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
		}
	}

	public static class Mathf
	{
		public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
		public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
	}

	public static class Random
	{
		internal static System.Random source = new System.Random(1);

		/// <summary>
		/// The maximum is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return source.Next(min, max);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Input
	{
		internal static bool held, released;
		public static Vector3 mousePosition;

		/// <summary>
		/// Fire1 is mouse button 0.
		/// </summary>
		public static bool GetButton(string buttonName)
		{
			return held;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return released;
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}

	public class GUIElement : Behaviour
	{
		public virtual bool HitTest(Vector3 screenPosition)
		{
			return false;
		}
	}

	/// <summary>
	/// A picture at a pixel rect (origin bottom-left); active is whether it is shown.
	/// </summary>
	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Texture texture;
		public bool active = true;

		public override bool HitTest(Vector3 screenPosition)
		{
			return pixelInset.Contains(screenPosition);
		}
	}

	public class RectOffset
	{
		public int right;
	}

	public class GUIStyle
	{
		public RectOffset padding = new RectOffset();
		public int fontSize;
	}

	/// <summary>
	/// Records what OnGUI draws in the current frame.
	/// </summary>
	public static class GUI
	{
		internal static readonly List<string> drawn = new List<string>();

		public static void Label(Rect position, string text)
		{
			drawn.Add("label \"" + text + "\" " + position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("texture " + (image == null ? "none" : image.name) + " " + position);
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// No device: it keeps what plays, for the host's printout.
	/// </summary>
	public class AudioSource : Behaviour
	{
		internal static readonly List<string> played = new List<string>();
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip.name);
		}
	}
}
