// Stand-in for the Unity engine's object model (UnityEngine), which can't run here: GameObjects with
// components and children, and the lifecycle Unity drives (Awake, OnEnable, OnDisable). Nothing is drawn.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;

		internal virtual bool IsDestroyed { get { return false; } }

		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !obj.IsDestroyed;
		}

		/// <summary>
		/// Clones a GameObject with its children and components; a field that points into the original
		/// hierarchy points into the clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = GameObject.Clone(source, map);
			foreach(Object copy in map.Values) {
				if(!(copy is Component)) {
					continue;
				}
				for(System.Type type = copy.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object target = field.GetValue(copy) as Object;
						if(target != null && map.ContainsKey(target)) {
							field.SetValue(copy, map[target]);
						}
					}
				}
			}
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			// The rotation argument is ignored and the clone's angles are set to zero in this
			// stub, unlike Unity, which gives the clone the passed rotation.
			clone.transform.eulerAngles = Vector3.zero;
			if(clone.activeSelf) {
				clone.Propagate(true);
			}
			return clone;
		}

		public static void Destroy(Object obj) {
			GameObject gameObject = (GameObject)obj;
			if(gameObject.activeInHierarchy) {
				gameObject.Propagate(false);
			}
			if(gameObject.transform.parent != null) {
				gameObject.transform.parent.children.Remove(gameObject.transform);
			}
			// This stub destroys at once, so the object and its children drop out of Find
			// immediately; Unity delays destruction until the end of the current frame.
			gameObject.MarkDestroyed();
		}
	}

	public class GameObject : Object {

		internal static List<GameObject> all = new List<GameObject>();

		internal List<Component> components = new List<Component>();

		internal bool destroyed;

		public Transform transform;

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal override bool IsDestroyed { get { return destroyed; } }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Behaviour behaviour = component as Behaviour;
			if(behaviour != null && activeInHierarchy && !Engine.loading) {
				behaviour.Wake();
			}
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component component in components) {
				if(component is T) {
					return (T)component;
				}
			}
			return null;
		}

		public void SetActive(bool value) {
			if(value == activeSelf) {
				return;
			}
			bool was = activeInHierarchy;
			activeSelf = value;
			if(was != activeInHierarchy) {
				Propagate(value);
			}
		}

		/// <summary>
		/// Active objects only, as in Unity.
		/// </summary>
		public static GameObject Find(string name) {
			foreach(GameObject gameObject in all) {
				if(gameObject.name == name && gameObject.activeInHierarchy) {
					return gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the method on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			if(!Receive(methodName, value)) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Calls the method on every script of this object and of the objects above it, as an NGUI
		/// button's click reaches its window.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value = null) {
			bool received = false;
			for(Transform current = transform; current != null; current = current.parent) {
				received |= current.gameObject.Receive(methodName, value);
			}
			if(!received) {
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
			}
		}

		bool Receive(string methodName, object value) {
			bool received = false;
			foreach(Component component in components.ToArray()) {
				Behaviour behaviour = component as Behaviour;
				if(behaviour != null && behaviour.Send(methodName, value)) {
					received = true;
				}
			}
			return received;
		}

		/// <summary>
		/// Runs when this object's activeInHierarchy has just turned to active: Awake once, then
		/// OnEnable, or OnDisable, down through the children that are active themselves.
		/// </summary>
		internal void Propagate(bool active) {
			if(Engine.loading) {
				return;
			}
			Transform[] children = transform.children.ToArray();
			foreach(Component component in components.ToArray()) {
				Behaviour behaviour = component as Behaviour;
				if(behaviour == null) {
					continue;
				}
				if(active) {
					behaviour.Wake();
				} else if(behaviour.enabled) {
					behaviour.Send("OnDisable");
				}
			}
			foreach(Transform child in children) {
				if(child.gameObject.activeSelf) {
					child.gameObject.Propagate(active);
				}
			}
		}

		internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map) {
			GameObject clone = new GameObject(source.name);
			clone.activeSelf = source.activeSelf;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localScale = source.transform.localScale;
			clone.transform.eulerAngles = source.transform.eulerAngles;
			foreach(Transform child in source.transform.children) {
				Transform childClone = Clone(child.gameObject, map).transform;
				childClone.parentTransform = clone.transform;
				clone.transform.children.Add(childClone);
			}
			foreach(Component component in source.components) {
				if(!(component is Transform)) {
					Component copy = component.Copy();
					clone.components.Add(copy);
					map[component] = copy;
				}
			}
			return clone;
		}

		internal void MarkDestroyed() {
			destroyed = true;
			all.Remove(this);
			foreach(Transform child in transform.children) {
				child.gameObject.MarkDestroyed();
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		internal override bool IsDestroyed { get { return gameObject.destroyed; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {

		bool isEnabled = true;

		internal bool awoken;

		internal bool started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if(value == isEnabled) {
					return;
				}
				isEnabled = value;
				if(awoken && gameObject.activeInHierarchy) {
					Send(value ? "OnEnable" : "OnDisable");
				}
			}
		}

		internal override Component Copy() {
			Behaviour copy = (Behaviour)base.Copy();
			copy.awoken = false;
			copy.started = false;
			return copy;
		}

		internal void Wake() {
			if(!awoken) {
				awoken = true;
				Send("Awake");
			}
			if(isEnabled) {
				Send("OnEnable");
			}
		}

		/// <summary>
		/// Calls the script's method of that name if it has one; an exception is printed, as Unity
		/// logs it, and the game goes on.
		/// </summary>
		internal bool Send(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method == null) {
				return false;
			}
			try {
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
			} catch(TargetInvocationException e) {
				System.Console.WriteLine(e.InnerException);
			}
			return true;
		}
	}

	public class MonoBehaviour : Behaviour {

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) {
			Coroutine coroutine = new Coroutine(routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}
	}

	public class Transform : Component {

		internal Transform parentTransform;

		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 eulerAngles;

		public Vector3 position {
			// World position here is the sum of local positions only; unlike Unity, parent
			// rotation and scale are ignored.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if(parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				// A null parent throws here, unlike Unity, where it detaches; and localPosition is
				// kept on reparenting, whereas Unity keeps the world position.
				value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}
	}
}
