// Stand-in for DOTween (the tweening library), written from the game's calls: the enums, delegates and option types.
using UnityEngine;

namespace DG.Tweening {

  /// <summary>A callback with no arguments.</summary>
  public delegate void TweenCallback();

  /// <summary>Reads the value a DOTween.To tween animates.</summary>
  public delegate T DOGetter<out T>();

  /// <summary>Writes the value a DOTween.To tween animates.</summary>
  public delegate void DOSetter<in T>(T value);

  /// <summary>The easing curves the game names; a tweener defaults to OutQuad, a sequence to Linear.</summary>
  public enum Ease { Linear, InSine, InOutSine, InQuad, OutQuad, InOutCubic, OutElastic, OutBack }

  /// <summary>How a loop starts again: from the start, backwards, or from where the last one ended.</summary>
  public enum LoopType { Restart, Yoyo, Incremental }

  /// <summary>How DORotate turns: the shortest way to a non-relative end.</summary>
  public enum RotateMode { Fast }

  /// <summary>A Catmull-Rom curve through the waypoints.</summary>
  public enum PathType { CatmullRom }

  /// <summary>How an object following a path with SetLookAt is oriented (here: turned about z).</summary>
  public enum PathMode { TopDown2D }
}

namespace DG.Tweening.Plugins.Options {

  /// <summary>Options of a float tween (none).</summary>
  public struct FloatOptions { }

  /// <summary>Options of a Vector3 tween (none).</summary>
  public struct VectorOptions { }

  /// <summary>Options of a rotation tween (none).</summary>
  public struct QuaternionOptions { }

  /// <summary>Options of a path tween: the SetLookAt settings.</summary>
  public struct PathOptions {
    public bool lookAt;
    public float lookAhead;
    public Vector3 up;
  }
}
