// Stand-in for DOTween (the tweening library), written from the game's calls: the Sequence, a time
// line of nested tweens and callbacks.
using System;
using System.Collections.Generic;

namespace DG.Tweening {

  /// <summary>
  /// A time line of tweens and callbacks, itself a tween. Its ease (Linear unless set) bends the
  /// whole time line. Nested tweens start (read their start values) when the time reaches them;
  /// callbacks fire once per loop when the time passes them. Incremental loops play like Restart.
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
    float time;                                      // eased time within the current loop
    int loop;

    internal Sequence() { ease = Ease.Linear; }

    internal void Add(Tween t, float at, bool first = false) {
      if (t == null) return;
      t.parent = this;
      if (t.loops < 0) t.loops = 1;   // a nested tween cannot loop forever
      Insert(new Item { at = at, tween = t }, first);
      duration = Math.Max(duration, at + t.FullDuration);
      lastInsert = at;
    }

    internal void AddCallback(TweenCallback callback, float at) {
      if (callback == null) return;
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

    internal override void Render(int newLoop, float t) {
      float p = Easing.Evaluate(ease, t) * duration;
      if (newLoop != loop) {
        Scrub(time, loopType == LoopType.Yoyo && loop % 2 == 1 ? 0f : duration);   // finish this loop
        if (!active) return;
        loop = newLoop;
        if (loopType == LoopType.Yoyo) {
          time = loop % 2 == 1 ? duration : 0f;
          foreach (Item item in items) { item.fired = false; if (item.tween != null) item.tween.completed = false; }
        } else {
          RewindItems();
        }
      }
      Scrub(time, p);
      time = p;
    }

    /// <summary>Moves the time line from a to b: forwards fires callbacks and plays the tweens
    /// reached, backwards (Yoyo) puts the tweens passed back.</summary>
    void Scrub(float a, float b) {
      if (b >= a) {
        for (int i = 0; i < items.Count && active; i++) {
          Item item = items[i];
          if (b < item.at) break;
          if (item.callback != null) {
            if (!item.fired) { item.fired = true; if (!TweenManager.silent) item.callback(); }
          } else if (!item.tween.completed && !item.tween.TargetDestroyed) {
            item.tween.Goto(b - item.at);
          }
        }
      } else {
        for (int i = items.Count - 1; i >= 0 && active; i--) {
          Tween tween = items[i].tween;
          if (tween == null || !tween.started || a < items[i].at || b > items[i].at + tween.FullDuration) continue;
          if (!tween.TargetDestroyed) tween.Goto(b - items[i].at);
        }
      }
    }

    void RewindItems() {
      for (int i = items.Count - 1; i >= 0; i--) {
        items[i].fired = false;
        if (items[i].tween != null && !items[i].tween.TargetDestroyed) items[i].tween.Rewind();
      }
      time = 0f;
    }

    internal override void Rewind() {
      RewindItems();
      loop = 0;
      completed = false;
    }

    internal override void Despawn() {
      base.Despawn();
      foreach (Item item in items) if (item.tween != null) item.tween.Despawn();
    }
  }
}
