// Stand-in for the game engine: the host side that the start and the tests drive. It runs the
// scripts' life cycle frame by frame, feeds the pointer, prints the screen and clears the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		public static float step = 1f / 30;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// An object that is only copied by Instantiate: it never runs and is never found.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			var prefab = new GameObject(name, true);
			prefab.AddComponent(typeof(Transform));
			return prefab;
		}

		public static GameObject Find(string name)
		{
			return objects.Find(o => o.name == name);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				Call(b, "Awake");
			}
		}

		/// <summary>
		/// Calls the method of that name (any access) taking as many parameters as given; a
		/// component without one does nothing. An exception is printed and the run goes on.
		/// </summary>
		internal static void Call(Component c, string name, params object[] args)
		{
			var key = c.GetType().FullName + "." + name + "/" + args.Length;
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			try
			{
				m?.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(c.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		/// <summary>
		/// Start for the components not started yet, then Update of each, then OnGUI, then the
		/// destroys of the frame. Components added during the frame wait for the next one.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = step;
			var now = behaviours.ToArray();
			foreach (var b in now.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in now)
				Call(b, "Update");
			GUI.drawn.Clear();
			foreach (var b in now)
				Call(b, "OnGUI");
			foreach (var o in doomed)
			{
				objects.Remove(o);
				behaviours.RemoveAll(b => b.gameObject == o);
			}
			doomed.Clear();
			Input.released = false;
		}

		/// <summary>
		/// Presses mouse button 0 at pixel x, y (origin bottom-left) and runs one frame.
		/// </summary>
		public static void Down(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held = true;
			Frame();
		}

		/// <summary>
		/// Releases mouse button 0 and runs one frame.
		/// </summary>
		public static void Up()
		{
			Input.held = false;
			Input.released = true;
			Frame();
		}

		public static void Wait(float seconds)
		{
			for (var i = (int)Math.Round(seconds / step); i > 0; i--)
				Frame();
		}

		/// <summary>
		/// The background, each shown GUITexture, what OnGUI drew in the last frame, the music
		/// playing and the sound effects played since the last printout.
		/// </summary>
		public static string Show()
		{
			var s = new StringBuilder();
			foreach (var o in objects)
			{
				var r = o.renderer;
				if (r != null && r.material != null && r.material.mainTexture != null)
					s.AppendLine("background " + r.material.mainTexture.name);
			}
			foreach (var o in objects)
			{
				var g = o.guiTexture;
				if (g != null && g.active)
					s.AppendLine("shown " + o.name + ": " + (g.texture == null ? "none" : g.texture.name) + " " + g.pixelInset);
			}
			foreach (var d in GUI.drawn)
				s.AppendLine("drawn " + d);
			foreach (var o in objects)
			{
				var a = o.audio;
				if (a != null && a.isPlaying)
					s.AppendLine("music " + a.clip.name);
			}
			if (AudioSource.played.Count > 0)
				s.AppendLine("sounds " + string.Join(", ", AudioSource.played));
			AudioSource.played.Clear();
			return s.ToString();
		}

		/// <summary>
		/// Empties the scene, the input, the records and the activity's state, for a fresh start.
		/// </summary>
		public static void Clear(int seed = 1)
		{
			objects.Clear();
			doomed.Clear();
			behaviours.Clear();
			GUI.drawn.Clear();
			AudioSource.played.Clear();
			Input.held = Input.released = false;
			Random.source = new System.Random(seed);
			Activity.quitted = false;
		}
	}
}
