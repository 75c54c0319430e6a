// Stand-in for DOTween (the tweening library), written from the game's calls: the shortcuts on
// Transform (scale, move, rotate, shake, path) and DOKill. Each shortcut's target is the Transform.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening {

  /// <summary>Tweens on Transforms; each tween's target is the Transform.</summary>
  public static class ShortcutExtensions {
    /// <summary>Tweens localScale.</summary>
    public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) {
      return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
    }

    /// <summary>Tweens localScale to (endValue, endValue, endValue).</summary>
    public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) {
      return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
    }

    /// <summary>Tweens the world position; snapping rounds to whole units.</summary>
    public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
      return Vector(target, () => target.position, v => target.position = Snap(v, snapping), endValue, duration);
    }

    /// <summary>Tweens localPosition; snapping rounds to whole units.</summary>
    public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
      return Vector(target, () => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration);
    }

    /// <summary>Tweens localPosition.y only; x and z stay free.</summary>
    public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) {
      return Vector(target, () => target.localPosition, v => {
        Vector3 p = target.localPosition;
        p.y = Snap(v, snapping).y;
        target.localPosition = p;
      }, new Vector3(0f, endValue, 0f), duration);
    }

    /// <summary>Tweens localEulerAngles (degrees). Fast turns the shortest way to a non-relative end;
    /// relative (SetRelative) turns by the given angles, any size.</summary>
    public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
      var t = TweenManager.Vector<Quaternion, QuaternionOptions>(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
      t.target = target;
      t.plugOptions.rotateMode = mode;
      t.onStartup = c => {
        Vector3 s = c.startValue = target.localEulerAngles, e = c.endValue;
        if (c.isRelative) c.endValue = s + e;
        else if (mode == RotateMode.Fast) c.endValue = s + new Vector3(DeltaAngle(s.x, e.x), DeltaAngle(s.y, e.y), DeltaAngle(s.z, e.z));
        c.changeValue = c.endValue - s;
      };
      return t;
    }

    /// <summary>
    /// Shakes localPosition: vibrato shakes a second, each a random offset up to strength (a turn
    /// of 180 +/- randomness degrees from the last), shrinking to nothing when fadeOut; it ends
    /// exactly where it started.
    /// </summary>
    public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) {
      Vector3[] offsets = null;   // offsets[0] and the last are zero
      var t = Vector(target, () => target.localPosition, v => target.localPosition = v, Vector3.zero, duration);
      t.ease = Ease.Linear;
      t.onStartup = c => {
        c.startValue = c.endValue = target.localPosition;
        int n = Math.Max(2, (int)(vibrato * duration));
        offsets = new Vector3[n + 1];
        float angle = UnityEngine.Random.Range(0f, 360f);
        for (int k = 1; k < n; k++) {
          if (k > 1) angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
          float size = fadeOut ? 1f - k / (float)n : 1f;
          float rad = angle * Mathf.Deg2Rad;
          offsets[k] = new Vector3(MathF.Cos(rad) * strength.x, MathF.Sin(rad) * strength.y, UnityEngine.Random.Range(-1f, 1f) * strength.z) * size;
        }
      };
      t.onApply = (c, e, n) => {
        float f = e * (offsets.Length - 1);
        int k = Math.Min((int)f, offsets.Length - 2);
        target.localPosition = Snap(c.startValue + Vector3.LerpUnclamped(offsets[k], offsets[k + 1], f - k), snapping);
      };
      return t;
    }

    /// <summary>Moves the world position along a path that starts at the current position.</summary>
    public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
        PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null) {
      return PathTween(target, () => target.position, v => target.position = v, path, duration, pathType, pathMode, resolution);
    }

    /// <summary>Moves localPosition along a path that starts at the current local position.</summary>
    public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
        PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null) {
      return PathTween(target, () => target.localPosition, v => target.localPosition = v, path, duration, pathType, pathMode, resolution);
    }

    /// <summary>Kills the free tweens whose target or id is this component.</summary>
    public static int DOKill(this Component target, bool complete = false) {
      return DOTween.Kill(target, complete);
    }

    static TweenerCore<Vector3, Vector3, VectorOptions> Vector(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) {
      var t = TweenManager.Vector<Vector3, VectorOptions>(get, set, end, duration);
      t.target = target;
      return t;
    }

    static TweenerCore<Vector3, Path, PathOptions> PathTween(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3[] waypoints, float duration,
        PathType type, PathMode mode, int resolution) {
      var path = new Path(type, waypoints, resolution);
      var t = new TweenerCore<Vector3, Path, PathOptions> { startValue = path, endValue = path, changeValue = path, duration = Math.Max(0f, duration), target = target };
      t.plugOptions.mode = mode;
      t.onStartup = c => path.Build(get(), c.isRelative);
      t.onApply = (c, e, n) => {
        set(n == 0 ? path.GetPoint(e) : path.GetPoint(e) + (path.End - path.Start) * n);
        if (c.plugOptions.lookAt) LookAlong(target, path, e, c.plugOptions);
      };
      return t;
    }

    /// <summary>Turns localEulerAngles.z so that options.up, turned by z, points along the path
    /// lookAhead further on (or from lookAhead back, at the end). The 2D game needs no more.</summary>
    static void LookAlong(Transform target, Path path, float e, PathOptions options) {
      float ahead = Math.Min(1f, e + options.lookAhead);
      Vector3 dir = ahead > e ? path.GetPoint(ahead) - path.GetPoint(e) : path.GetPoint(e) - path.GetPoint(Math.Max(0f, e - options.lookAhead));
      if (dir.sqrMagnitude < 1e-10f) return;
      Vector3 euler = target.localEulerAngles;
      euler.z = (MathF.Atan2(dir.y, dir.x) - MathF.Atan2(options.up.y, options.up.x)) * Mathf.Rad2Deg;
      target.localEulerAngles = euler;
    }

    /// <summary>The signed difference from a to b in degrees, in [-180, 180).</summary>
    static float DeltaAngle(float a, float b) {
      float d = (b - a) % 360f;
      if (d >= 180f) d -= 360f;
      if (d < -180f) d += 360f;
      return d;
    }

    static Vector3 Snap(Vector3 v, bool snapping) {
      return snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;
    }
  }
}
