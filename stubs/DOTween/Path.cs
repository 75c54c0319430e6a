// Stand-in for DOTween (the tweening library), written from the game's calls: the path of DOPath and DOLocalPath.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore {

  /// <summary>A Catmull-Rom path (through every point) walked at constant speed: each segment is measured in 10 steps.</summary>
  public class Path {
    const int Resolution = 10;
    readonly Vector3[] wps;             // the waypoints given, without the start
    Vector3[] points;                   // the start, then the waypoints
    readonly List<float> sampleU = new List<float> { 0f };        // curve parameter (segment + fraction)
    readonly List<float> sampleLength = new List<float> { 0f };
    float length;

    internal Path(Vector3[] waypoints) { wps = (Vector3[])waypoints.Clone(); }

    /// <summary>Builds the path from start (the position when the tween starts).</summary>
    internal void Build(Vector3 start) {
      points = new Vector3[wps.Length + 1];
      points[0] = start;
      wps.CopyTo(points, 1);
      Vector3 previous = start;
      for (int segment = 0; segment < wps.Length; segment++) {
        for (int step = 1; step <= Resolution; step++) {
          float u = segment + step / (float)Resolution;
          Vector3 p = At(u);
          length += Vector3.Distance(previous, p);
          previous = p;
          sampleU.Add(u);
          sampleLength.Add(length);
        }
      }
    }

    /// <summary>The point at fraction perc (0..1) of the path's length.</summary>
    internal Vector3 GetPoint(float perc) {
      if (perc <= 0f) return points[0];
      if (perc >= 1f || length <= 0f) return points[wps.Length];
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
      float t = u - s, t2 = t * t, t3 = t2 * t;
      Vector3 p1 = points[s], p2 = points[s + 1], p0 = points[Math.Max(s - 1, 0)], p3 = points[Math.Min(s + 2, points.Length - 1)];
      return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }
  }
}
