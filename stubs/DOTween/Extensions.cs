// Stand-in for DOTween (the tweening library), written from the game's calls: the chained settings and the controls.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening {

  /// <summary>Settings, chained: each returns the tween with its own type.</summary>
  public static class TweenSettingsExtensions {
    public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

    /// <summary>loops: how many times to play (-1 forever); a Yoyo loop plays backwards every other time.</summary>
    public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween {
      t.loops = loops < 0 ? -1 : Math.Max(1, loops);
      t.loopType = loopType;
      return t;
    }

    /// <summary>The end value becomes start + the given value (read when the tween starts).</summary>
    public static T SetRelative<T>(this T t) where T : Tween { t.isRelative = true; return t; }

    /// <summary>No effect here: tweens are not pooled.</summary>
    public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween { return t; }

    public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
    public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
    public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = Math.Max(0f, delay); return t; }

    /// <summary>Runs action once, when the tween has played all its loops.</summary>
    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

    /// <summary>While moving, turns localEulerAngles.z (a 2D game) so that up, turned by z, points lookAhead (a fraction of the path) ahead.</summary>
    public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t,
        float lookAhead, Vector3 forwardDirection, Vector3 up) {
      t.plugOptions = new PathOptions { lookAt = true, lookAhead = Math.Max(0.0001f, lookAhead), up = up };
      return t;
    }

    /// <summary>Adds t at the end of the sequence.</summary>
    public static Sequence Append(this Sequence s, Tween t) { s.Add(t, s.duration); return s; }

    /// <summary>Adds t at the start of the last tween appended, joined or inserted.</summary>
    public static Sequence Join(this Sequence s, Tween t) { s.Add(t, s.lastInsert); return s; }

    public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(t, atPosition); return s; }

    /// <summary>Adds t at the start, moving everything else later by its length.</summary>
    public static Sequence Prepend(this Sequence s, Tween t) {
      s.Shift(t.FullDuration);
      s.Add(t, 0f, true);
      return s;
    }

    public static Sequence AppendInterval(this Sequence s, float interval) { s.AddInterval(interval); return s; }
    public static Sequence PrependInterval(this Sequence s, float interval) { s.Shift(interval); return s; }
    public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.AddCallback(callback, s.duration); return s; }
    public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { s.AddCallback(callback, atPosition); return s; }
  }

  /// <summary>Controls and queries on a tween.</summary>
  public static class TweenExtensions {
    /// <summary>Tweens play on their own; this only returns t.</summary>
    public static T Play<T>(this T t) where T : Tween { return t; }

    /// <summary>Length of all loops, without the delay (infinity when looping forever).</summary>
    public static float Duration(this Tween t) { return t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops; }
  }
}
