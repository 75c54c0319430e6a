// Stand-in for DOTween (the tweening library), written from the game's calls: the path that DOPath
// and DOLocalPath follow.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore {

  /// <summary>
  /// A path through waypoints, straight or Catmull-Rom (the curve passes through every point),
  /// walked at constant speed: each segment is measured in resolution steps.
  /// </summary>
  public class Path {
    public readonly PathType type;
    public readonly Vector3[] wps;      // the waypoints given, without the start
    public float length;
    Vector3[] points;                   // the start, then the waypoints
    readonly List<float> sampleU = new List<float>();     // curve parameter (segment + fraction)
    readonly List<float> sampleLength = new List<float>();
    readonly int resolution;

    internal Path(PathType type, Vector3[] waypoints, int resolution) {
      this.type = type;
      wps = (Vector3[])waypoints.Clone();
      this.resolution = Math.Max(1, resolution);
    }

    /// <summary>Builds the path from start (the object's position when the tween starts).</summary>
    internal void Build(Vector3 start, bool relative) {
      points = new Vector3[wps.Length + 1];
      points[0] = start;
      for (int i = 0; i < wps.Length; i++) points[i + 1] = relative ? start + wps[i] : wps[i];
      sampleU.Clear();
      sampleLength.Clear();
      sampleU.Add(0f);
      sampleLength.Add(0f);
      length = 0f;
      Vector3 previous = start;
      for (int segment = 0; segment < points.Length - 1; segment++) {
        for (int step = 1; step <= resolution; step++) {
          float u = segment + step / (float)resolution;
          Vector3 p = At(u);
          length += Vector3.Distance(previous, p);
          previous = p;
          sampleU.Add(u);
          sampleLength.Add(length);
        }
      }
    }

    internal Vector3 Start { get { return points[0]; } }
    internal Vector3 End { get { return points[points.Length - 1]; } }

    /// <summary>The point at fraction perc (0..1) of the path's length.</summary>
    internal Vector3 GetPoint(float perc) {
      if (points.Length < 2 || perc <= 0f) return points[0];
      if (perc >= 1f || length <= 0f) return End;
      float target = perc * length;
      int i = sampleLength.BinarySearch(target);
      if (i >= 0) return At(sampleU[i]);
      i = ~i;   // first sample longer than target
      float span = sampleLength[i] - sampleLength[i - 1];
      float f = span > 0f ? (target - sampleLength[i - 1]) / span : 0f;
      return At(sampleU[i - 1] + (sampleU[i] - sampleU[i - 1]) * f);
    }

    /// <summary>The point at parameter u: segment (int part) and fraction along it.</summary>
    Vector3 At(float u) {
      int s = Math.Min((int)u, points.Length - 2);
      float t = u - s;
      Vector3 p1 = points[s], p2 = points[s + 1];
      if (type == PathType.Linear) return Vector3.LerpUnclamped(p1, p2, t);
      Vector3 p0 = points[Math.Max(s - 1, 0)], p3 = points[Math.Min(s + 2, points.Length - 1)];
      float t2 = t * t, t3 = t2 * t;
      return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }
  }
}
