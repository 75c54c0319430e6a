// Stand-in for DOTween (the tweening library), written from the game's calls: the entry points
// (DOTween, DOVirtual) and the manager that advances the free tweens on each engine frame step.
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
    internal static bool silent;    // set while Complete jumps to the end: no inner callbacks

    static TweenManager() { Engine.Ticked += Update; }

    internal static void Add(Tween t) { tweens.Add(t); }

    /// <summary>The live free tweens (a copy, safe to act on).</summary>
    internal static Tween[] Free() { return tweens.FindAll(t => t.active && t.parent == null).ToArray(); }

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

    /// <summary>Makes a tweener of a value with + - * (float, Vector3, Color): the start is read
    /// when it starts; relative ends are added to it; Incremental loops add the change each loop.</summary>
    internal static TweenerCore<T1, T2, TO> Value<T1, T2, TO>(Func<T2> get, Action<T2> set, T2 end, float duration,
        Func<T2, T2, T2> add, Func<T2, T2, T2> sub, Func<T2, float, T2> mul) where TO : struct {
      var tween = new TweenerCore<T1, T2, TO> { endValue = end, duration = Math.Max(0f, duration) };
      tween.onStartup = c => {
        c.startValue = get();
        if (c.isRelative) c.endValue = add(c.startValue, c.endValue);
        c.changeValue = sub(c.endValue, c.startValue);
      };
      tween.onApply = (c, e, n) => {
        if (n == 0 && e == 1f) set(c.endValue);
        else if (n == 0 && e == 0f) set(c.startValue);
        else set(add(c.startValue, mul(c.changeValue, n + e)));
      };
      return tween;
    }

    internal static TweenerCore<T1, Vector3, TO> Vector<T1, TO>(Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) where TO : struct {
      return Value<T1, Vector3, TO>(get, set, end, duration, (a, b) => a + b, (a, b) => a - b, (a, f) => a * f);
    }
  }

  /// <summary>Makes sequences and generic tweens, and finds tweens by target or id.</summary>
  public static class DOTween {
    /// <summary>An empty sequence, playing from the next frame step.</summary>
    public static Sequence Sequence() { return new Sequence(); }

    /// <summary>Tweens a float through a getter and a setter.</summary>
    public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
      return TweenManager.Value<float, float, FloatOptions>(() => getter(), v => setter(v), endValue, duration,
        (a, b) => a + b, (a, b) => a - b, (a, f) => a * f);
    }

    /// <summary>Tweens a Vector3 through a getter and a setter.</summary>
    public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) {
      return TweenManager.Vector<Vector3, VectorOptions>(() => getter(), v => setter(v), endValue, duration);
    }

    /// <summary>Tweens a Color (all four channels) through a getter and a setter.</summary>
    public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) {
      return TweenManager.Value<Color, Color, ColorOptions>(() => getter(), v => setter(v), endValue, duration,
        (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a),
        (a, b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a),
        (a, f) => new Color(a.r * f, a.g * f, a.b * f, a.a * f));
    }

    /// <summary>Kills every free tween whose id or target equals targetOrId; with complete, each
    /// first jumps to its end and runs OnComplete. Returns how many were killed.</summary>
    public static int Kill(object targetOrId, bool complete = false) {
      int count = 0;
      foreach (Tween t in TweenManager.Free()) {
        if (!t.Matches(targetOrId)) continue;
        t.Kill(complete);
        count++;
      }
      return count;
    }

    /// <summary>Kills every free tween (handy between runs).</summary>
    public static int KillAll(bool complete = false) {
      Tween[] all = TweenManager.Free();
      foreach (Tween t in all) t.Kill(complete);
      return all.Length;
    }

    /// <summary>Whether a live free tween has targetOrId as id or target (and, if asked, is playing).</summary>
    public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false) {
      foreach (Tween t in TweenManager.Free()) {
        if (t.Matches(targetOrId) && (!alsoCheckIfIsPlaying || t.IsPlaying())) return true;
      }
      return false;
    }

    /// <summary>How many free tweens are playing.</summary>
    public static int TotalPlayingTweens() {
      return Array.FindAll(TweenManager.Free(), t => t.IsPlaying()).Length;
    }
  }

  /// <summary>Tweens with no object behind them.</summary>
  public static class DOVirtual {
    /// <summary>Calls callback after delay seconds of frame steps (a sequence holding one callback).</summary>
    public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) {
      Sequence s = DOTween.Sequence();
      s.AddInterval(delay);
      s.AddCallback(callback, delay);
      return s;
    }
  }
}
