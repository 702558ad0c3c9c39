// Stand-in for the game engine: objects, components and messages, only as far as the game's
// scripts use them. Engine.cs runs them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Engine objects and components for the scene, which Engine.cs runs and Instantiate copies.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy(Object obj)
		{
			// Only a GameObject can be destroyed here, and a component gives an
			// InvalidCastException, whereas Unity destroys components too.
			Engine.doomed.Add((GameObject)obj);
		}

		/// <summary>
		/// A live copy named after the original plus "(Clone)", holding a copy of each component; a
		/// field that pointed at the original or one of its components points at the copy's.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var from = (GameObject)original;
			var to = new GameObject(from.name + "(Clone)", false) { tag = from.tag };
			foreach (var c in from.components)
			{
				// The copy is shallow, so arrays stay shared with the original, whereas Unity's
				// clone copies serialized arrays.
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = to;
				to.components.Add(copy);
			}
			foreach (var c in to.components)
			{
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(c);
						if (v == from)
							f.SetValue(c, to);
						else if (v is Component part && part.gameObject == from)
							f.SetValue(c, to.components[from.components.IndexOf(part)]);
					}
				}
			}
			foreach (var c in to.components)
				Engine.Awake(c);
			return to;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in Engine.objects)
				foreach (var c in o.components)
					if (type.IsInstanceOfType(c))
						return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool prefab;

		public GameObject(string name) : this(name, false)
		{
			AddComponent(typeof(Transform));
		}

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			if (!prefab)
				Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// On a live object the component's Awake runs at once; its Start waits for the next frame.
		/// </summary>
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!prefab)
				Engine.Awake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public void SendMessage(string methodName)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour)
					Engine.Call(c, methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour)
					Engine.Call(c, methodName, value);
		}

		public static GameObject FindWithTag(string tag)
		{
			// An undefined tag gives null in this stub, unlike Unity, which throws.
			return Engine.objects.Find(o => o.tag == tag);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 position;
		public Vector3 eulerAngles;

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
	}

	public class Animation : Behaviour
	{
		public string playing;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void Play(string animation)
		{
			playing = animation;
		}

		public AnimationState this[string name]
		{
			get
			{
				// An unknown clip name makes a new state here, where Unity gives null.
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}
	}

	public class AnimationState
	{
		public float speed = 1;
	}
}
