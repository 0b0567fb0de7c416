// Stand-in for the Unity engine (UnityEngine): objects, their components and the script base
// class, with the members that the scripts call. The engine's work behind them is in Engine.cs.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>Copies a GameObject with its components and children into the level, active if the original is.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.WakeNew(copy);
			return copy;
		}
	}

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal bool prefab;
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component>();
		Transform place;

		/// <summary>A new object is part of the level that is loaded.</summary>
		public GameObject(string name) {
			this.name = name;
			place = new Transform();
			place.go = this;
			Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return place; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (place.parent == null || place.parent.go.activeInHierarchy); } }

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			List<MonoBehaviour> before = Engine.LiveBehaviours(this);
			active = value;
			Engine.Toggled(this, before);
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) {
				Engine.WakeNew((MonoBehaviour)(Component)c);
			}
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		/// <summary>Calls the method on every behaviour of an active object; with RequireReceiver, none having it is an error.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!Engine.Live(this)) {
				return;
			}
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && Engine.Method(c.GetType(), methodName) != null) {
					received = true;
					Engine.Message((MonoBehaviour)c, methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Engine.Error("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return go.GetComponent<T>();
		}

		internal Component CopyTo(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.go = owner;
			c.Copied();
			return c;
		}

		internal virtual void Copied() {
		}
	}

	/// <summary>Keeps the world position; children are found by name and don't follow their parent.</summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() {
		}

		public Vector3 up {
			get {
				double a = rotation.angle * Math.PI / 180;
				return new Vector3((float)-Math.Sin(a), (float)Math.Cos(a), 0);
			}
		}

		public void Rotate(Vector3 eulerAngles) {
			rotation.angle += eulerAngles.z;
		}

		public void Translate(Vector3 translation) {
			position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
		}

		public Transform FindChild(string name) {
			return children.Find(t => t.go.name == name);
		}
	}

	public class RectTransform : Transform {
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>The scripts' base class. The engine calls Awake, OnEnable, Start, Update, FixedUpdate,
	/// OnDisable and OnTriggerStay2D by name, as Unity does.</summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		/// <summary>Runs the named method, private too, up to its first yield.</summary>
		public void StartCoroutine(string methodName, object value = null) {
			Engine.StartCoroutine(this, methodName, value);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.InvokeRepeating(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName) {
			Engine.CancelInvoke(this, methodName);
		}

		internal override void Copied() {
			awoken = false;
			started = false;
		}
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();

		internal override void Copied() {
			material = new Material { color = material.color };
		}
	}

	/// <summary>Nothing is drawn.</summary>
	public class LineRenderer : Renderer {
		public void SetWidth(float start, float end) {
		}

		public void SetPosition(int index, Vector3 position) {
		}
	}

	/// <summary>A box of one unit at its object's position.</summary>
	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class Camera : Behaviour {
		/// <summary>The active object tagged MainCamera that has a Camera.</summary>
		public static Camera main {
			get {
				foreach (GameObject g in Engine.Objects) {
					if (g.tag == "MainCamera" && g.GetComponent<Camera>() != null) {
						return g.GetComponent<Camera>();
					}
				}
				return null;
			}
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>Nothing is heard: a sound is only held, or passed over.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;

		public void Play() {
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) {
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
		}
	}
}
