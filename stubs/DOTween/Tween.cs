// Stand-in for DOTween (the tweening library), written from the game's calls: the tween classes and their clock.
using System;
using UnityEngine;

namespace DG.Tweening {

  /// <summary>A tweener or a sequence. It plays from the next frame step, unless put in a sequence, which then drives it.</summary>
  public abstract class Tween {
    internal float duration, delay;           // duration: one loop, delay excluded
    internal float position;                  // time since the tween began, delay included
    internal int loops = 1;                   // -1: forever
    internal LoopType loopType;
    internal Ease ease;
    internal bool isRelative, started, completed, active = true;   // active: false once killed, or finished when free
    internal object id, target;
    internal TweenCallback onComplete;
    internal Action onStartup;                // reads the start values, when the time first passes the delay
    internal Sequence parent;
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

    /// <summary>Shows the state at fraction t (0..1, Yoyo already mirrored) of loop number loop.</summary>
    internal abstract void Render(int loop, float t);

    /// <summary>Moves the tween to time pos (delay included); completes it at the end of its last loop.</summary>
    internal void Goto(float pos) {
      float full = FullDuration;
      position = pos = Math.Max(0f, Math.Min(pos, full));
      if (pos < delay && !started) return;
      if (!started) { started = true; if (onStartup != null) onStartup(); }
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
        if (onComplete != null) onComplete();
      }
    }

    /// <summary>Stops the tween for good (and everything nested in it).</summary>
    internal virtual void Despawn() { active = false; }
  }

  /// <summary>A tween of one value from a start (read when it starts) to an end; OutQuad unless set.</summary>
  public abstract class Tweener : Tween {
    internal Action<float, int> onApply;      // writes the value at an eased fraction, after n Incremental loops

    internal Tweener() { ease = Ease.OutQuad; }

    internal override void Render(int loop, float t) {
      onApply(Easing.Evaluate(ease, t), loopType == LoopType.Incremental ? loop : 0);
    }
  }
}

namespace DG.Tweening.Core {

  /// <summary>A tweener of a T2 value held as T1, with TPlugOptions options; the function that made it reads and writes the value.</summary>
  public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct {
    public TPlugOptions plugOptions;

    internal TweenerCore(float duration, object target) { this.duration = Math.Max(0f, duration); this.target = target; }
  }
}
