// Stand-in for UnityEngine's objects (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform) and for the engine's own side: the frame loop that calls the scripts and adds gravity
// to rigidbodies' velocities. Objects live in a plain list; there is no scene file, collision,
// rendering or sound.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// Copies the object with its components and children; returns the copy's counterpart of the original
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.Copy();
			copy.name = source.name + "(Clone)";
			copy.Wake();
			if (original is GameObject) return copy;
			return copy.components[source.components.IndexOf((Component)original)];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform transform = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			// Awake already ran inside the Instantiate above, so unlike in Unity, where Awake sees
			// the given position and rotation, it did not see them.
			transform.position = position;
			transform.rotation = rotation;
			return copy;
		}

		// Takes effect at the end of the frame, as in Unity
		public static void Destroy(Object obj)
		{
			// Destroying a component does nothing here; Unity would remove just that component.
			if (obj is GameObject) Host.destroyQueue.Add((GameObject)obj);
		}

		// A destroyed object equals null, as in Unity
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return (object)this == other; }

		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			all.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy
		{
			get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Unity 4's old flag
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent here, as Unity would send; turning an object on
			// only runs Awake for scripts not yet awoken.
			activeSelf = value;
			Wake();
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Wake();
			return component;
		}

		// No scene attaches components here: a blank one is added the first time one is asked for
		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component)) return component;
			}
			// Unity returns null here instead.
			return AddComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) where T : Component
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component component in components)
			{
				if (component is T) found.Add((T)component);
			}
			foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that no active object has gives null here; Unity gives null too, but throws
			// for a tag that is not defined at all.
			foreach (GameObject go in all)
			{
				if (go.tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}

		// Calls the method of that name on each script of the object, private ones too
		public void SendMessage(string methodName, object value = null)
		{
			// A name that no script has does nothing here, whereas Unity by default logs an error
			// for a message with no receiver.
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour) ((MonoBehaviour)component).Call(methodName, value);
			}
		}

		// Awake for the scripts that become active
		internal void Wake()
		{
			if (!activeInHierarchy) return;
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if ((object)behaviour != null && !behaviour.awoken)
				{
					behaviour.awoken = true;
					behaviour.Call("Awake", null);
				}
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
		}

		internal GameObject Copy()
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = new List<Component>();
			all.Add(copy);
			foreach (Component component in components) copy.components.Add(component.CopyTo(copy));
			foreach (Transform child in transform.children)
			{
				Transform childCopy = child.gameObject.Copy().transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}

		internal void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component component in components)
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if ((object)behaviour != null && behaviour.awoken) behaviour.Call("OnDestroy", null);
				component.destroyed = true;
			}
			destroyed = true;
			transform.parent = null;
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return gameObject.components.Find(component => component.GetType().Name == type);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		internal virtual Component CopyTo(GameObject go)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = go;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal bool awoken, started;

		internal override Component CopyTo(GameObject go)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo(go);
			copy.awoken = copy.started = false;
			return copy;
		}

		// A message, as Unity sends one: a script's error is logged and the frame goes on
		internal void Call(string methodName, object value)
		{
			string key = GetType().FullName + "." + methodName;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				method = Array.Find(GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == methodName);
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}
	}

	public sealed class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		internal Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Keeps the world position, as Unity does
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 keep = position;
				if ((object)parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if ((object)value != null) value.children.Add(this);
				position = keep;
			}
		}

		// The parent's position plus localPosition: rotation and scale move nothing
		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Parents' rotations are not combined here as they are in Unity: the world rotation is
		/// simply the local one.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation.eulerAngles = value; } }

		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

		// Turns nothing
		public void LookAt(Vector3 worldPosition)
		{
		}

		internal override Component CopyTo(GameObject go)
		{
			Transform copy = (Transform)base.CopyTo(go);
			copy.children = new List<Transform>();
			copy.parentTransform = null;
			return copy;
		}
	}

	public static class Resources
	{
		// Every live object of the type, inactive ones too
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			// Only GameObjects and their components are found; Unity also returns assets such as
			// clips and materials.
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.all)
			{
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component component in go.components)
				{
					if (type.IsInstanceOfType(component)) found.Add(component);
				}
			}
			return found.ToArray();
		}
	}

	// The engine's side, run by the host program: one call is one frame
	public static class Host
	{
		internal static List<GameObject> destroyQueue = new List<GameObject>();

		// Start before a script's first update, then FixedUpdate, gravity, Update and LateUpdate, then the Destroys
		public static void Frame()
		{
			foreach (MonoBehaviour behaviour in Running())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start", null);
				}
			}
			// Runs once per frame here; Unity runs FixedUpdate once per fixed time step, which can
			// be zero or several times a frame.
			foreach (MonoBehaviour behaviour in Running()) behaviour.Call("FixedUpdate", null);
			// The physics step: gravity speeds each rigidbody up; positions stay where the scripts put them
			foreach (GameObject go in GameObject.all.ToArray())
			{
				Rigidbody body = go.destroyed || !go.activeInHierarchy ? null : go.components.Find(component => component is Rigidbody) as Rigidbody;
				if ((object)body != null) body.velocity = body.velocity + Physics.gravity * Time.deltaTime;
			}
			foreach (MonoBehaviour behaviour in Running()) behaviour.Call("Update", null);
			foreach (MonoBehaviour behaviour in Running()) behaviour.Call("LateUpdate", null);
			foreach (GameObject go in destroyQueue.ToArray()) go.DestroyNow();
			destroyQueue.Clear();
			Input.EndFrame();
		}

		// The enabled scripts of active objects
		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component component in go.components)
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if ((object)behaviour != null && behaviour.enabled && behaviour.awoken) running.Add(behaviour);
				}
			}
			return running;
		}

		// An empty scene and engine state
		public static void Reset()
		{
			GameObject.all.Clear();
			destroyQueue.Clear();
			Input.EndFrame();
			Input.acceleration = Input.mousePosition = Vector3.zero;
			Input.horizontal = 0;
			Physics.gravity = new Vector3(0, -9.81f, 0);
		}
	}
}
