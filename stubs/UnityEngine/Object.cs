// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, Transform),
// written from the game's calls. It keeps the engine's rules the game relies on: a destroyed object
// equals null, activation runs Awake/OnEnable/OnDisable, and Instantiate clones a whole hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

  /// <summary>The root of every engine object.</summary>
  public class Object {
    public string name;
    internal bool destroyed;

    /// <summary>A destroyed object equals null, as in the engine.</summary>
    public static bool operator ==(Object a, Object b) {
      bool aNull = ReferenceEquals(a, null) || a.destroyed;
      bool bNull = ReferenceEquals(b, null) || b.destroyed;
      if (aNull || bNull) return aNull && bNull;
      return ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object other) { return ReferenceEquals(this, other); }
    public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
    public override string ToString() { return name; }

    /// <summary>Clones a GameObject (or the object of a Component) with its children and components,
    /// under parent with its local position kept; references inside the copy that pointed into the
    /// original point at the copy. The copy's scripts wake when it is active in the hierarchy.</summary>
    public static T Instantiate<T>(T original, Transform parent = null) where T : Object {
      GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
      var map = new Dictionary<Object, Object>();
      GameObject copy = CloneObjects(source, parent, map);
      foreach (var pair in map) {
        if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
      }
      copy.name = source.name + "(Clone)";
      copy.Propagate();
      return (T)map[original];
    }

    static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map) {
      var copy = new GameObject(source.name, false);
      map[source] = copy;
      map[source.transform] = copy.transform;
      if (parent != null) copy.transform.SetParent(parent, false);
      foreach (Component c in source.components) {
        if (c is Transform) continue;
        var clone = (Component)Activator.CreateInstance(c.GetType());
        clone.gameObject = copy;
        copy.components.Add(clone);
        map[c] = clone;
      }
      foreach (Transform child in source.transform.children) CloneObjects(child.gameObject, copy.transform, map);
      copy.activeSelf = source.activeSelf;
      return copy;
    }

    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
      if (from is Transform) {
        var t = (Transform)from; var c = (Transform)to;
        c.localPosition = t.localPosition; c.localScale = t.localScale; c.localEulerAngles = t.localEulerAngles;
        return;
      }
      // MonoBehaviour's own fields are the engine's (awoken, started): a copy wakes on its own.
      for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType) {
        if (type == typeof(MonoBehaviour)) continue;
        foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
          if (f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
          f.SetValue(to, Remap(f.GetValue(from), map));
        }
      }
      to.name = from.name;
    }

    static object Remap(object value, Dictionary<Object, Object> map) {
      Object o = value as Object;
      if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object copy) ? copy : o;
      var array = value as Array;
      if (array != null && !(value is string)) {
        var copy = (Array)array.Clone();
        for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
        return copy;
      }
      var list = value as IList;
      if (list != null && value.GetType().IsGenericType) {
        var copy = (IList)Activator.CreateInstance(value.GetType());
        foreach (object item in list) copy.Add(Remap(item, map));
        return copy;
      }
      return value;
    }

    /// <summary>Destroys a GameObject with its children (OnDisable, then OnDestroy).</summary>
    public static void Destroy(Object obj) {
      if (obj == null) return;
      var go = (GameObject)obj;
      if (go.activeInHierarchy) go.SetActive(false);
      go.DestroyTree();
      go.transform.SetParent(null, false);
    }

    /// <summary>The first live object of type T, active or not.</summary>
    public static T FindObjectOfType<T>() where T : Object {
      foreach (GameObject go in GameObject.all.ToArray()) {
        if (go is T) return (T)(Object)go;
        foreach (Component c in go.components) if (c is T) return (T)(Object)c;
      }
      return null;
    }
  }

  /// <summary>An object of the scene: a Transform and other components.</summary>
  public sealed class GameObject : Object {
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();
    bool wasActive;
    public bool activeSelf { get; internal set; }
    public Transform transform { get; private set; }
    public GameObject gameObject { get { return this; } }

    public GameObject(string name) : this(name, true) { }

    internal GameObject(string name, bool active) {
      this.name = name;
      activeSelf = wasActive = active;
      transform = new Transform { gameObject = this, name = name };
      components.Add(transform);
      all.Add(this);
    }

    public bool activeInHierarchy {
      get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    /// <summary>Adds a component of type, after the components its RequireComponent attributes name
    /// that the object does not have yet.</summary>
    public Component AddComponent(Type type) {
      foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
        if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
      }
      var c = (Component)Activator.CreateInstance(type);
      c.gameObject = this;
      c.name = name;
      components.Add(c);
      if (activeInHierarchy && c is MonoBehaviour) ((MonoBehaviour)c).Activate();
      return c;
    }

    public T GetComponent<T>() {
      foreach (Component c in components) if (c is T) return (T)(object)c;
      return default(T);
    }

    public T GetComponentInChildren<T>() {
      T found = GetComponent<T>();
      if (found != null) return found;
      foreach (Transform child in transform.children) {
        found = child.gameObject.GetComponentInChildren<T>();
        if (found != null) return found;
      }
      return default(T);
    }

    public Component[] GetComponents() { return components.ToArray(); }

    /// <summary>Changes the object's own active flag; components below it that start or stop being
    /// active in the hierarchy get Awake/OnEnable or OnDisable.</summary>
    public void SetActive(bool value) {
      if (value == activeSelf) return;
      activeSelf = value;
      Propagate();
    }

    /// <summary>Runs the activation messages of this object and those below it whose activeInHierarchy
    /// changed since the last time; a change made from inside a message is not run twice.</summary>
    internal void Propagate() {
      bool now = activeInHierarchy;
      if (now == wasActive) return;
      wasActive = now;
      foreach (Component c in components.ToArray()) {
        var particles = c as ParticleSystem;
        if (particles != null && now && particles.playOnAwake) particles.Play();
        var mb = c as MonoBehaviour;
        if (mb == null) continue;
        if (now) mb.Activate(); else mb.Deactivate();
      }
      foreach (Transform child in transform.children.ToArray()) child.gameObject.Propagate();
    }

    internal void DestroyTree() {
      foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
      foreach (Component c in components.ToArray()) {
        if (c is MonoBehaviour) ((MonoBehaviour)c).DestroyBehaviour();
        c.destroyed = true;
      }
      destroyed = true;
      all.Remove(this);
    }
  }

  /// <summary>A part attached to a GameObject.</summary>
  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
  }

  /// <summary>A component that can be enabled and disabled.</summary>
  public class Behaviour : Component {
    bool isEnabled = true;

    public bool enabled {
      get { return isEnabled; }
      set {
        if (isEnabled == value) return;
        isEnabled = value;
        var mb = this as MonoBehaviour;
        if (mb != null && gameObject != null && gameObject.activeInHierarchy && mb.awoken) mb.Send(value ? "OnEnable" : "OnDisable");
      }
    }
  }

  /// <summary>Position, rotation (Euler degrees) and scale, relative to the parent.</summary>
  public class Transform : Component {
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    public Vector3 localEulerAngles;
    public Transform parent { get; private set; }

    public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } }
    public Quaternion rotation { get { return parent == null ? localRotation : parent.rotation * localRotation; } }
    public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

    /// <summary>The world position, through the parent chain.</summary>
    public Vector3 position {
      get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
      set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
    }

    public Vector3 TransformPoint(Vector3 local) { return position + rotation * Vector3.Scale(lossyScale, local); }

    public Vector3 InverseTransformPoint(Vector3 world) {
      Vector3 v = Quaternion.Inverse(rotation) * (world - position);
      Vector3 s = lossyScale;
      return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
    }

    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index) { return children[index]; }

    public Transform Find(string childName) {
      foreach (Transform child in children) if (child.gameObject.name == childName) return child;
      return null;
    }

    public void SetParent(Transform newParent) { SetParent(newParent, true); }

    /// <summary>Moves the object under newParent; with worldPositionStays its world position is kept.</summary>
    public void SetParent(Transform newParent, bool worldPositionStays) {
      if (parent == newParent) return;
      Vector3 world = position;
      if (parent != null) parent.children.Remove(this);
      parent = newParent;
      if (newParent != null) newParent.children.Add(this);
      if (worldPositionStays) position = world;
      if (!destroyed) gameObject.Propagate();
    }
  }
}
