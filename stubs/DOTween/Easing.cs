// Stand-in for DOTween (the tweening library), written from the game's calls: the easing curves.
using System;

namespace DG.Tweening {

  /// <summary>Maps a time fraction to a progress fraction; exactly 0 at t=0 and 1 at t=1.</summary>
  internal static class Easing {
    const float Overshoot = 1.70158f;   // the usual Back overshoot

    internal static float Evaluate(Ease ease, float t) {
      if (t <= 0f) return 0f;
      if (t >= 1f) return 1f;
      float u = t - 1f;
      switch (ease) {
        case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
        case Ease.InOutSine: return 0.5f * (1f - MathF.Cos(MathF.PI * t));
        case Ease.InQuad: return t * t;
        case Ease.OutQuad: return t * (2f - t);
        case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * u * u * u;
        case Ease.OutElastic: return MathF.Pow(2f, -10f * t) * MathF.Sin((t * 10f - 0.75f) * (2f * MathF.PI / 3f)) + 1f;
        case Ease.OutBack: return u * u * ((Overshoot + 1f) * u + Overshoot) + 1f;
        default: return t;   // Linear
      }
    }
  }
}
