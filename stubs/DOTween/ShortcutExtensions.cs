// Stand-in for DOTween (the tweening library), written from the game's calls: the Transform shortcuts and DOKill.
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

    public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) {
      return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
    }

    /// <summary>Tweens the world position.</summary>
    public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration) {
      return Vector(target, () => target.position, v => target.position = v, endValue, duration);
    }

    public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration) {
      return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
    }

    /// <summary>Tweens localPosition.y only.</summary>
    public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration) {
      return Vector(target, () => target.localPosition, v => {
        Vector3 p = target.localPosition;
        p.y = v.y;
        target.localPosition = p;
      }, new Vector3(0f, endValue, 0f), duration);
    }

    /// <summary>Tweens localEulerAngles (degrees): the shortest way to a non-relative end; by the given angles when relative.</summary>
    public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) {
      return TweenManager.Vector<Quaternion, Vector3, QuaternionOptions>(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, target, true);
    }

    /// <summary>
    /// Shakes localPosition: 10 shakes a second, each a random offset up to strength, turned 180 +/- 90
    /// degrees from the last and shrinking to nothing; it ends where it started.
    /// </summary>
    public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength) {
      Vector3 start = default;
      Vector3[] offsets = null;   // the first and the last are zero
      var t = new TweenerCore<Vector3, Vector3, VectorOptions>(duration, target) { ease = Ease.Linear };
      t.onStartup = () => {
        start = target.localPosition;
        int n = Math.Max(2, (int)(10 * duration));
        offsets = new Vector3[n + 1];
        float angle = UnityEngine.Random.Range(0f, 360f);
        for (int k = 1; k < n; k++) {
          if (k > 1) angle += 180f + UnityEngine.Random.Range(-90f, 90f);
          float rad = angle * Mathf.Deg2Rad;
          offsets[k] = new Vector3(MathF.Cos(rad) * strength.x, MathF.Sin(rad) * strength.y, UnityEngine.Random.Range(-1f, 1f) * strength.z) * (1f - k / (float)n);
        }
      };
      t.onApply = (e, _) => {
        float f = e * (offsets.Length - 1);
        int k = Math.Min((int)f, offsets.Length - 2);
        target.localPosition = start + Vector3.LerpUnclamped(offsets[k], offsets[k + 1], f - k);
      };
      return t;
    }

    /// <summary>Moves the world position along a path that starts at the current position.</summary>
    public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType) {
      return PathTween(target, () => target.position, v => target.position = v, path, duration);
    }

    /// <summary>Moves localPosition along a path that starts at the current local position.</summary>
    public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode) {
      return PathTween(target, () => target.localPosition, v => target.localPosition = v, path, duration);
    }

    /// <summary>Kills the free tweens whose target or id is this component.</summary>
    public static int DOKill(this Component target) { return DOTween.Kill(target); }

    static TweenerCore<Vector3, Vector3, VectorOptions> Vector(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) {
      return TweenManager.Vector<Vector3, Vector3, VectorOptions>(get, set, end, duration, target);
    }

    static TweenerCore<Vector3, Path, PathOptions> PathTween(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3[] waypoints, float duration) {
      var path = new Path(waypoints);
      var t = new TweenerCore<Vector3, Path, PathOptions>(duration, target);
      t.onStartup = () => path.Build(get());
      t.onApply = (e, _) => {
        set(path.GetPoint(e));
        if (t.plugOptions.lookAt) LookAlong(target, path, e, t.plugOptions);
      };
      return t;
    }

    /// <summary>Turns localEulerAngles.z so that options.up, turned by z, points along the path
    /// lookAhead further on (or from lookAhead back, at the end).</summary>
    static void LookAlong(Transform target, Path path, float e, PathOptions options) {
      float ahead = Math.Min(1f, e + options.lookAhead);
      Vector3 dir = ahead > e ? path.GetPoint(ahead) - path.GetPoint(e) : path.GetPoint(e) - path.GetPoint(Math.Max(0f, e - options.lookAhead));
      if (dir.sqrMagnitude < 1e-10f) return;
      Vector3 euler = target.localEulerAngles;
      euler.z = (MathF.Atan2(dir.y, dir.x) - MathF.Atan2(options.up.y, options.up.x)) * Mathf.Rad2Deg;
      target.localEulerAngles = euler;
    }
  }
}
