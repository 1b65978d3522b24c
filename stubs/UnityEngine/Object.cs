// Stand-in for the Unity engine (UnityEngine), not the engine itself: the objects, components and
// scene graph that the scripts call, with Unity's names and semantics. Player.cs plays the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		private static int lastId;
		private readonly int id = ++lastId;

		public string name { get; set; }

		public int GetInstanceID() {
			return id;
		}
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform) components[0]; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// Awake does not run here, whereas Unity runs a MonoBehaviour's Awake inside AddComponent.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			T[] found = GetComponents<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponents<T>() where T : Component {
			return components.FindAll(c => c is T).ConvertAll(c => (T) c).ToArray();
		}

		// This object's components first, then each child's, depth first.
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children) {
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		/// <summary>
		/// Matches on the exact name, including objects with no enabled state, whereas Unity finds
		/// only active objects and also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) {
			return all.Find(g => g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component {
			return gameObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
	}

	public class Transform : Component {
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// These plain fields are not combined with the parent's, whereas in Unity position and
		/// rotation are world values derived through the hierarchy.
		/// </summary>
		public Vector3 position = Vector3.zero;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) {
					_parent.children.Remove(this);
				}
				_parent = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		// Degrees about the object's own axes, as the engine's default Space.Self.
		public void Rotate(float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}
}
