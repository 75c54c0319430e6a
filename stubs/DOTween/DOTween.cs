// Stand-in for DOTween (the tweening library), written from the game's calls: DOTween, DOVirtual and the tween manager.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening {

  /// <summary>Keeps the free (not nested) tweens and advances them on UnityEngine.Engine.Ticked.</summary>
  internal static class TweenManager {
    static readonly List<Tween> tweens = new List<Tween>();
    internal static int frame;      // frame steps seen

    static TweenManager() { Engine.Ticked += Update; }

    internal static void Add(Tween t) { tweens.Add(t); }

    /// <summary>The live free tweens that match (a copy, safe to act on).</summary>
    internal static Tween[] Free(Predicate<Tween> match) { return tweens.FindAll(t => t.active && t.parent == null && match(t)).ToArray(); }

    internal static int Kill(Predicate<Tween> match) {
      Tween[] found = Free(match);
      foreach (Tween t in found) t.Despawn();
      return found.Length;
    }

    static void Update(float dt) {
      foreach (Tween t in tweens.ToArray()) {
        if (!t.active || t.parent != null) continue;
        if (t.TargetDestroyed) { t.Despawn(); continue; }
        // A tween made during this frame step (same frame, same time) starts on the next one.
        if (t.createdFrame == frame && t.createdTime == Time.time) continue;
        t.Goto(t.position + dt);
        if (t.completed) t.Despawn();
      }
      tweens.RemoveAll(t => !t.active || t.parent != null);
      frame++;
    }

    /// <summary>
    /// Tweens a Vector3 (a float as x). The start is read when it starts; a relative end is added to it,
    /// angles turn the shortest way; Incremental loops add the change each loop.
    /// </summary>
    internal static TweenerCore<T1, T2, TO> Vector<T1, T2, TO>(Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration,
        object target = null, bool angles = false) where TO : struct {
      var t = new TweenerCore<T1, T2, TO>(duration, target);
      Vector3 start = default, to = end, change = default;
      t.onStartup = () => {
        start = get();
        if (t.isRelative) to = start + end;
        else if (angles) to = start + new Vector3(Mathf.DeltaAngle(start.x, end.x), Mathf.DeltaAngle(start.y, end.y), Mathf.DeltaAngle(start.z, end.z));
        change = to - start;
      };
      t.onApply = (e, n) => set(n == 0 && e == 1f ? to : n == 0 && e == 0f ? start : start + change * (n + e));
      return t;
    }
  }

  /// <summary>Makes sequences and generic tweens, and finds tweens by target or id.</summary>
  public static class DOTween {
    public static Sequence Sequence() { return new Sequence(); }

    public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
      return TweenManager.Vector<float, float, FloatOptions>(() => new Vector3(getter(), 0f, 0f), v => setter(v.x), new Vector3(endValue, 0f, 0f), duration);
    }

    public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) {
      return TweenManager.Vector<Vector3, Vector3, VectorOptions>(() => getter(), v => setter(v), endValue, duration);
    }

    /// <summary>Kills every free tween whose id or target equals targetOrId; returns how many.</summary>
    public static int Kill(object targetOrId) { return TweenManager.Kill(t => t.Matches(targetOrId)); }

    public static int KillAll() { return TweenManager.Kill(t => true); }

    /// <summary>Whether a live free tween has targetOrId as id or target.</summary>
    public static bool IsTweening(object targetOrId) { return TweenManager.Free(t => t.Matches(targetOrId)).Length > 0; }
  }

  /// <summary>Tweens with no object behind them.</summary>
  public static class DOVirtual {
    /// <summary>Calls callback after delay seconds (a sequence holding one callback).</summary>
    public static Tween DelayedCall(float delay, TweenCallback callback) {
      return DOTween.Sequence().AppendInterval(delay).AppendCallback(callback);
    }
  }
}
