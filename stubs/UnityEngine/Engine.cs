// Stand-in for the Unity engine's player loop and scene loading, written from the game's calls.
// Two things here are no engine API, because the engine does them itself: Engine.Step, the frame
// step for the host, and Engine.Build, which makes an object the way a saved scene would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

  /// <summary>Frame time, advanced by Engine.Step.</summary>
  public static class Time {
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
  }

  /// <summary>The host's side of the engine: the frame step and the scene builder.</summary>
  public static class Engine {
    internal class PendingInvoke { public MonoBehaviour target; public string method; public float due; }
    internal static int frame;
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();

    /// <summary>Raised at the end of every frame step with its delta time (tweens run from it).</summary>
    public static event Action<float> Ticked;

    /// <summary>One frame: advances time by dt, then runs Start and Update of every active and
    /// enabled script, the coroutines whose wait is over, the Invokes that are due, and Ticked.</summary>
    public static void Step(float dt) {
      frame++;
      Time.deltaTime = dt;
      Time.time += dt;
      foreach (MonoBehaviour mb in Behaviours()) {
        if (mb.destroyed || !mb.awoken || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
        if (!mb.started) { mb.started = true; mb.Send("Start"); }
        mb.Send("Update");
      }
      // A coroutine started in this frame goes on in the next one, as in the engine.
      foreach (Coroutine c in coroutines.ToArray()) {
        if (c.startFrame == frame || !coroutines.Contains(c) || c.Waiting) continue;
        c.Advance();
        if (c.Done) coroutines.Remove(c);
      }
      foreach (PendingInvoke i in invokes.Where(i => i.due <= Time.time).ToArray()) {
        invokes.Remove(i);
        if (i.target != null) i.target.Send(i.method);
      }
      if (Ticked != null) Ticked(dt);
    }

    /// <summary>Steps frames of dt until seconds have passed.</summary>
    public static void Run(float seconds, float dt = 1f / 30f) {
      for (float t = 0; t < seconds - 1e-4f; t += dt) Step(Math.Min(dt, seconds - t));
    }

    internal static IEnumerable<MonoBehaviour> Behaviours() {
      foreach (GameObject go in GameObject.all.ToArray()) {
        foreach (Component c in go.components.ToArray()) {
          if (c is MonoBehaviour) yield return (MonoBehaviour)c;
        }
      }
    }

    /// <summary>The objects at the top of the scene, in the order they were made.</summary>
    public static GameObject[] Roots() {
      return GameObject.all.Where(go => go.transform.parent == null).ToArray();
    }

    /// <summary>Destroys every object and sets the clock back to zero (between tests or runs).</summary>
    public static void Reset() {
      foreach (GameObject go in GameObject.all.ToArray()) if (go.transform.parent == null) Object.Destroy(go);
      coroutines.Clear();
      invokes.Clear();
      Time.time = 0;
      Time.deltaTime = 0;
    }

    /// <summary>Makes an inactive GameObject named name with a T on it, and fills each empty serialized
    /// reference field (public or [SerializeField]; GameObject, Transform or a component type) with a
    /// child object of that field's name, the way a saved scene would; the children are built the same
    /// way. Arrays, prefabs and values are left to the host.</summary>
    public static T Build<T>(string name, Transform parent = null) where T : Component {
      return (T)Build(typeof(T), name, parent, 0);
    }

    static Component Build(Type type, string name, Transform parent, int depth) {
      var go = new GameObject(name, false);
      if (parent != null) go.transform.SetParent(parent, false);
      Component component = type == typeof(Transform) || type == typeof(GameObject) ? go.transform : go.AddComponent(Concrete(type));
      if (depth < 6) Fill(component, depth);
      if (parent != null) go.SetActive(true);
      return component;
    }

    static void Fill(Component component, int depth) {
      for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType) {
        foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
          bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false);
          if (!serialized || !typeof(Object).IsAssignableFrom(f.FieldType) || !ReferenceEquals(f.GetValue(component), null)) continue;
          if (f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType)) continue;
          Component child = Build(f.FieldType, f.Name, component.transform, depth + 1);
          f.SetValue(component, f.FieldType == typeof(GameObject) ? (object)child.gameObject : child);
        }
      }
    }

    /// <summary>The type itself, or for an abstract type its concrete subclass with the shortest name.</summary>
    static Type Concrete(Type type) {
      if (!type.IsAbstract) return type;
      Type concrete;
      if (!concreteTypes.TryGetValue(type, out concrete)) {
        concrete = concreteTypes[type] = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
          .Where(t => t.IsSubclassOf(type) && !t.IsAbstract).OrderBy(t => t.Name.Length).ThenBy(t => t.Name).First();
      }
      return concrete;
    }

    static readonly Dictionary<Type, Type> concreteTypes = new Dictionary<Type, Type>();
  }

  /// <summary>What the device tells the game about itself.</summary>
  public static class Application {
    static string dataPath;

    /// <summary>Where the save file lives: the GAME_DATA_PATH setting, or a folder under the temp folder.</summary>
    public static string persistentDataPath {
      get { return dataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "game-data"); }
      set { dataPath = value; }
    }

    /// <summary>Closes the game: the active scripts get OnApplicationQuit.</summary>
    public static void Quit() {
      foreach (MonoBehaviour mb in Engine.Behaviours()) {
        if (mb.gameObject.activeInHierarchy) mb.Send("OnApplicationQuit");
      }
    }

    /// <summary>The device's network state; the host sets it.</summary>
    public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
  }

  public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
}
