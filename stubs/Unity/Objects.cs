// Stand-in for Unity's scene objects: Object, GameObject, Component, MonoBehaviour, Transform,
// Camera, Renderer and Material. Engine.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = source.CopyTree(null, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (o is Component) ((Component)o).Relink(map);
			}
			Engine.Awaken(copy);
			return original is GameObject ? copy : map[original];
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			// In this stub, Awake has already run by the time the position and rotation are set
			// here. In Unity, the new object's Awake already sees them.
			t.position = position;
			t.rotation = rotation;
			return o;
		}
		public static void Destroy(Object obj)
		{
			// This stub removes the object at once, so it reads as null right after the call.
			// Unity destroys at the end of the frame. Destroying a Transform is silently skipped
			// here, where Unity logs an error.
			if (obj == null) return;
			if (obj is GameObject) ((GameObject)obj).Remove();
			else if (!(obj is Transform))
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}
		public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public int layer;
		/// <summary>True for a prefab or asset: it is not in the scene and gets no messages.</summary>
		internal bool asset;

		public GameObject(string name)
		{
			this.name = name;
			asset = Engine.buildingAssets;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!asset) Engine.live.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name)
		{
			// Matches the exact name only. Unity also accepts a slash-separated path through the
			// hierarchy.
			foreach (GameObject g in Engine.live)
			{
				if (g.name == name) return g;
			}
			return null;
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (!asset) Engine.Awaken(c);
			return c;
		}
		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T) return (T)c;
			}
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.GetType().Name == type) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}
		void Collect<T>(List<T> found) where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T) found.Add((T)c);
			}
			foreach (Transform child in transform.children) child.gameObject.Collect(found);
		}
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) Engine.Send(c, methodName, value);
		}

		internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name);
			copy.layer = layer;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component clone = (Component)c.MemberwiseCloneComponent();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.CopyTree(copy.transform, map);
			return copy;
		}
		internal void Remove()
		{
			if (destroyed) return;
			destroyed = true;
			Engine.live.Remove(this);
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		internal object MemberwiseCloneComponent()
		{
			// Copies every field, private ones included. An array or list of plain values stays
			// shared between the original and the copy. Unity's Instantiate copies only serialized
			// fields and gives the copy its own arrays and lists.
			Component c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}
		/// <summary>Points the copy's references into the copy, as Unity's Instantiate does; a
		/// copy holds no event handlers.</summary>
		internal virtual void Relink(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (v is Delegate) f.SetValue(this, null);
					else if (v is Object && map.ContainsKey((Object)v)) f.SetValue(this, map[(Object)v]);
					else if (v is Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) a.SetValue(Map(a.GetValue(i), map), i);
						f.SetValue(this, a);
					}
					else if (v is IList && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
					{
						IList l = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object o in (IList)v) l.Add(Map(o, map));
						f.SetValue(this, l);
					}
				}
			}
		}
		static object Map(object o, Dictionary<Object, Object> map)
		{
			return o is Object && map.ContainsKey((Object)o) ? map[(Object)o] : o;
		}
	}

	public class MonoBehaviour : Component
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Vector3 local;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.TransformPoint(local); }
			set { local = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Divide(s.x, ps.x, localScale.x), Divide(s.y, ps.y, localScale.y), Divide(s.z, ps.z, localScale.z));
			}
		}
		static float Divide(float a, float b, float fallback) { return b == 0 ? fallback : a / b; }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Divide(v.x, s.x, 0), Divide(v.y, s.y, 0), Divide(v.z, s.z, 0));
		}
		public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
	}

	/// <summary>Orthographic, one world unit a pixel, its centre at the middle of the screen.</summary>
	public class Camera : Component
	{
		/// <summary>The camera on this object or the nearest one above it, which shows it.</summary>
		public static Camera Above(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				if (t.GetComponent<Camera>() != null) return t.GetComponent<Camera>();
			}
			return null;
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Ignores the camera's rotation and scale, and adds z as is. In Unity, z is a distance
			// along the camera's view direction.
			return transform.position + new Vector3(p.x - Screen.width / 2, p.y - Screen.height / 2, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x + Screen.width / 2, d.y + Screen.height / 2, d.z);
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		internal override void Relink(Dictionary<Object, Object> map)
		{
			Color c = material.color;
			material = new Material();
			material.color = c;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
