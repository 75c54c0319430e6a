// Stand-in for DOTween (the tweening library), written from the game's calls: the tween classes and
// their clock (delay, loops, easing, completion).
using System;
using UnityEngine;

namespace DG.Tweening {

  /// <summary>
  /// A running animation, a tweener or a sequence. It plays from the next frame step (the engine's
  /// Ticked event), unless it is put in a sequence, which then drives it alone.
  /// </summary>
  public abstract class Tween {
    internal float duration;                  // one loop, delay excluded
    internal float delay;
    internal int loops = 1;                   // -1: forever
    internal LoopType loopType = LoopType.Restart;
    internal Ease ease;
    internal bool isRelative;
    internal object id, target;
    internal TweenCallback onComplete;
    internal Sequence parent;                 // set once the tween is nested
    internal bool active = true;              // false once killed, or finished when free
    internal bool started, completed;
    internal float position;                  // time since the tween began, delay included
    internal readonly int createdFrame = TweenManager.frame;
    internal readonly float createdTime = Time.time;

    internal Tween() { TweenManager.Add(this); }

    internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

    /// <summary>True when the target is an engine object that has been destroyed.</summary>
    internal bool TargetDestroyed {
      get { var o = target as UnityEngine.Object; return !ReferenceEquals(o, null) && o == null; }
    }

    internal bool Matches(object targetOrId) {
      return targetOrId != null && (Equals(id, targetOrId) || Equals(target, targetOrId));
    }

    /// <summary>Reads the start values; called once, when the tween's time first passes its delay.</summary>
    internal virtual void Startup() { }

    /// <summary>Shows the state at fraction t (0..1, Yoyo already mirrored) of loop number loop.</summary>
    internal abstract void Render(int loop, float t);

    /// <summary>Moves the tween to time pos (delay included); completes it at the end of its last loop.</summary>
    internal void Goto(float pos) {
      float full = FullDuration;
      position = pos = Math.Max(0f, Math.Min(pos, full));
      if (pos < delay && !started) return;
      if (!started) { started = true; Startup(); }
      bool done = pos >= full;
      int loop = 0;
      float t = 1f;
      if (done) loop = loops - 1;
      else if (duration > 0f) {
        float time = Math.Max(0f, pos - delay);
        loop = (int)(time / duration);
        t = Math.Min(1f, (time - loop * duration) / duration);
      }
      if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
      Render(loop, t);
      if (done && !completed) {
        completed = true;
        if (onComplete != null && (parent == null || !TweenManager.silent)) onComplete();
      }
    }

    /// <summary>Puts a started tween back at its start so a looping parent can play it again.</summary>
    internal virtual void Rewind() {
      if (started) Goto(0f);
      completed = false;
    }

    /// <summary>Stops the tween for good (and everything nested in it).</summary>
    internal virtual void Despawn() { active = false; }
  }

  /// <summary>A tween that animates one value from a start (read when it starts) to an end.</summary>
  public abstract class Tweener : Tween {
    internal Tweener() { ease = Ease.OutQuad; }

    /// <summary>Writes the value at eased fraction e; n is the number of Incremental loops done.</summary>
    internal abstract void Apply(float e, int n);

    internal override void Render(int loop, float t) {
      Apply(Easing.Evaluate(ease, t), loopType == LoopType.Incremental ? loop : 0);
    }
  }
}

namespace DG.Tweening.Core {

  /// <summary>
  /// A tweener of a T2 value (T1 is the type the target holds, TPlugOptions the options type). How it
  /// reads its start and writes its value is given by the function that made it.
  /// </summary>
  public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct {
    public T2 startValue, endValue, changeValue;
    public TPlugOptions plugOptions;
    internal Action<TweenerCore<T1, T2, TPlugOptions>> onStartup;
    internal Action<TweenerCore<T1, T2, TPlugOptions>, float, int> onApply;

    internal TweenerCore() { }

    internal override void Startup() { onStartup(this); }
    internal override void Apply(float e, int n) { onApply(this, e, n); }
  }
}
