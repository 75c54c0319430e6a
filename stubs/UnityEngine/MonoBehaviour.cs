// Stand-in for the Unity engine's scripting base (MonoBehaviour, coroutines, yield instructions),
// written from the game's calls. The engine's messages (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy) are found by name, as the engine does, and run from the frame step in Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

  /// <summary>The base of the game's scripts.</summary>
  public class MonoBehaviour : Behaviour {
    static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
    internal bool awoken, started;

    /// <summary>Runs the routine now up to its first yield, then from the frame step.</summary>
    public Coroutine StartCoroutine(IEnumerator routine) {
      var coroutine = new Coroutine(this, routine);
      Engine.coroutines.Add(coroutine);
      coroutine.Advance();
      return coroutine;
    }

    public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }

    /// <summary>Calls the method of that name after time seconds of frame time.</summary>
    public void Invoke(string methodName, float time) {
      Engine.invokes.Add(new Engine.PendingInvoke { target = this, method = methodName, due = Time.time + time });
    }

    public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }

    internal void Activate() {
      if (!awoken) { awoken = true; Send("Awake"); }
      if (enabled && gameObject.activeInHierarchy) Send("OnEnable");
    }

    internal void Deactivate() {
      if (awoken && enabled) Send("OnDisable");
      StopAllCoroutines();
    }

    internal void DestroyBehaviour() {
      if (destroyed) return;
      StopAllCoroutines();
      CancelInvoke();
      if (awoken) Send("OnDestroy");
    }

    /// <summary>Calls a message method by name (any visibility, no parameters) when the script has one.</summary>
    internal void Send(string message) {
      var key = (GetType(), message);
      MethodInfo method;
      if (!messages.TryGetValue(key, out method)) {
        for (Type type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType) {
          method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
        }
        messages[key] = method;
      }
      if (method != null) method.Invoke(this, null);
    }
  }

  /// <summary>A running coroutine: a stack of routines, the top one running.</summary>
  public sealed class Coroutine {
    internal readonly MonoBehaviour owner;
    internal readonly int startFrame = Engine.frame;
    readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    object waitingOn;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
      this.owner = owner;
      stack.Push(routine);
    }

    internal bool Done { get { return stack.Count == 0; } }

    internal bool Waiting {
      get {
        var custom = waitingOn as CustomYieldInstruction;
        return custom != null && custom.keepWaiting;
      }
    }

    /// <summary>Runs until the next yield that waits; a yielded routine runs nested.</summary>
    internal void Advance() {
      waitingOn = null;
      while (stack.Count > 0) {
        IEnumerator top = stack.Peek();
        if (!top.MoveNext()) { stack.Pop(); continue; }
        var nested = top.Current as IEnumerator;
        if (nested != null) { stack.Push(nested); continue; }
        waitingOn = top.Current;
        return;
      }
    }
  }

  /// <summary>A yield that holds a coroutine while keepWaiting is true.</summary>
  public abstract class CustomYieldInstruction {
    public abstract bool keepWaiting { get; }
  }

  /// <summary>Holds a coroutine until the predicate is true.</summary>
  public sealed class WaitUntil : CustomYieldInstruction {
    readonly Func<bool> predicate;
    public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    public override bool keepWaiting { get { return !predicate(); } }
  }
}
