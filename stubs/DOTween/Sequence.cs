// Stand-in for DOTween (the tweening library), written from the game's calls: the Sequence.
using System;
using System.Collections.Generic;

namespace DG.Tweening {

  /// <summary>
  /// A time line of tweens and callbacks, itself a tween; its ease (Linear unless set) bends the whole
  /// time line. Nested tweens start when the time reaches them; callbacks fire once. No caller loops one.
  /// </summary>
  public sealed class Sequence : Tween {
    sealed class Item {
      public float at;
      public Tween tween;
      public TweenCallback callback;
      public bool fired;
    }

    readonly List<Item> items = new List<Item>();   // sorted by start time, insertion order kept
    internal float lastInsert;                       // where Join puts the next tween

    internal Sequence() { ease = Ease.Linear; }

    internal void Add(Tween t, float at, bool first = false) {
      t.parent = this;
      Insert(new Item { at = at, tween = t }, first);
      duration = Math.Max(duration, at + t.FullDuration);
      lastInsert = at;
    }

    internal void AddCallback(TweenCallback callback, float at) {
      Insert(new Item { at = at, callback = callback }, false);
      duration = Math.Max(duration, at);
    }

    internal void AddInterval(float interval) {
      lastInsert = duration;
      duration += interval;
    }

    /// <summary>Moves everything later by shift, to make room at the start.</summary>
    internal void Shift(float shift) {
      foreach (Item item in items) item.at += shift;
      duration += shift;
      lastInsert = 0f;
    }

    void Insert(Item item, bool first) {
      int i = first ? 0 : items.FindIndex(x => x.at > item.at);
      items.Insert(i < 0 ? items.Count : i, item);
    }

    internal override void Render(int loop, float t) {
      float p = Easing.Evaluate(ease, t) * duration;
      for (int i = 0; i < items.Count && active; i++) {
        Item item = items[i];
        if (p < item.at) break;
        if (item.callback != null) {
          if (!item.fired) { item.fired = true; item.callback(); }
        } else if (!item.tween.completed && !item.tween.TargetDestroyed) {
          item.tween.Goto(p - item.at);
        }
      }
    }

    internal override void Despawn() {
      base.Despawn();
      foreach (Item item in items) if (item.tween != null) item.tween.Despawn();
    }
  }
}
