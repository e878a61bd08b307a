// Stand-in for Unity's UnityEngine: objects, components, transforms and the messages they get.
// Only the members that the game's scripts call, and the few the console player needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model on plain lists: Instantiate clones a GameObject tree and
	/// copies component fields by reflection, remapping references that point inside the tree, and
	/// Awake and OnEnable are sent by name when objects become active in the scene.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		/// <summary>
		/// Casts its argument to GameObject, so only whole objects can be cloned here, unlike
		/// Unity, where Instantiate also accepts a component and returns that component's copy.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool building = Engine.building;
			Engine.building = true;
			var copy = CloneTree((GameObject)original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map.ToList())
			{
				if (pair.Key is Component source && pair.Key is not Transform)
					CopyFields(source, (Component)pair.Value, map);
			}
			Engine.building = building;
			if (!building) Engine.Activate(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			var from = (RectTransform)source.transform;
			var to = (RectTransform)copy.transform;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.sizeDelta = from.sizeDelta;
			if (parent != null) to.Attach(parent);
			foreach (var component in source.components)
			{
				if (component is Transform) continue;
				var clone = (Component)Activator.CreateInstance(component.GetType());
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (var child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			for (var type = source.GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					field.SetValue(copy, Remap(field.GetValue(source), map));
			}
			if (copy is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out var mapped)) return mapped;
			var type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			if (value is Array array && array.Rank == 1)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (t <= 0f) Engine.destroying.Add(obj);
			else Engine.At(t, null, () => Engine.destroying.Add(obj));
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.SceneObjects().SelectMany(go => go.components).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }

		public GameObject() : this("GameObject") { }

		public GameObject(string name)
		{
			this.name = name;
			// Every GameObject gets a RectTransform here, unlike Unity, which gives a plain
			// Transform to objects outside a UI canvas.
			transform = new RectTransform { gameObject = this };
			components.Add(transform);
			Engine.Created(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal bool InScene
		{
			get
			{
				var root = transform;
				while (root.parent != null) root = root.parent;
				return !root.gameObject.prefab && !destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			if (value && !Engine.building && InScene) Engine.Activate(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (field.GetValue(component) == null && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					field.SetValue(component, Activator.CreateInstance(field.FieldType));
			}
			components.Add(component);
			if (!Engine.building && InScene && activeInHierarchy) component.Activated();
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy) return;
			found.AddRange(go.components.OfType<T>());
			foreach (var child in go.transform.children) Collect(child.gameObject, found);
		}

		public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects().FirstOrDefault(go => go.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		internal virtual void Activated() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (value && this is MonoBehaviour && !Engine.building && gameObject.InScene && gameObject.activeInHierarchy)
					Engine.Send(this, "OnEnable");
			}
		}
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

		public void Invoke(string methodName, float time) => Engine.At(time, this, () => Engine.Send(this, methodName));

		internal override void Activated()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Send(this, "Awake");
			}
			if (enabled && !destroyed) Engine.Send(this, "OnEnable");
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value); }

		public void SetParent(Transform newParent)
		{
			var world = position;
			Attach(newParent);
			position = world;
		}

		internal void Attach(Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else if (!gameObject.prefab) Engine.roots.Add(gameObject);
		}

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
			set
			{
				if (parent == null) { localPosition = value; return; }
				var scale = parent.lossyScale;
				var offset = value - parent.position;
				localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
			}
		}

		static float Divide(float a, float b) => b == 0 ? 0 : a / b;

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		public Transform FindChild(string childName) => children.FirstOrDefault(child => child.name == childName);

		public void SetAsLastSibling()
		{
			if (parent == null) return;
			parent.children.Remove(this);
			parent.children.Add(this);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		/// <summary>
		/// Always centred on the transform as if the pivot were fixed at the middle, unlike Unity,
		/// where rect's position follows the RectTransform's pivot.
		/// </summary>
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
