// Stand-in for DOTween (the tweening library), written from the game's calls: the enums, the
// delegates and the plug-in option types that appear in its signatures.
using UnityEngine;

namespace DG.Tweening {

  /// <summary>A callback with no arguments (OnComplete, AppendCallback, InsertCallback, DelayedCall).</summary>
  public delegate void TweenCallback();

  /// <summary>Reads the value a DOTween.To tween animates.</summary>
  public delegate T DOGetter<out T>();

  /// <summary>Writes the value a DOTween.To tween animates.</summary>
  public delegate void DOSetter<in T>(T value);

  /// <summary>The easing curves the game names; a tweener defaults to OutQuad, a sequence to Linear.</summary>
  public enum Ease {
    Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
    OutElastic, InBack, OutBack
  }

  /// <summary>How a loop starts again: from the start, backwards, or from where the last one ended.</summary>
  public enum LoopType { Restart, Yoyo, Incremental }

  /// <summary>How DORotate turns; Fast takes the shortest way to a non-relative end.</summary>
  public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

  /// <summary>Straight segments or a Catmull-Rom curve through the waypoints.</summary>
  public enum PathType { Linear, CatmullRom }

  /// <summary>How an object following a path with SetLookAt is oriented.</summary>
  public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
}

namespace DG.Tweening.Plugins.Options {

  /// <summary>Options of a float tween (none are used).</summary>
  public struct FloatOptions { }

  /// <summary>Options of a Vector3 tween (none are used).</summary>
  public struct VectorOptions { }

  /// <summary>Options of a Color tween (none are used).</summary>
  public struct ColorOptions { }

  /// <summary>Options of a rotation tween: the rotate mode.</summary>
  public struct QuaternionOptions {
    public RotateMode rotateMode;
  }

  /// <summary>Options of a path tween: the path mode and the SetLookAt settings.</summary>
  public struct PathOptions {
    public PathMode mode;
    public bool lookAt;
    public float lookAhead;
    public Vector3 up;
  }
}
