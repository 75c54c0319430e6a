/*
 * Drives the built scene from outside the game. Click looks up an object by name through a
 * depth-first walk over Engine.Roots and clicks its tk2dUIItem. Print writes the path of each
 * active object with what is visible of it. Report prints the entries added to the
 * AudioSource.Played, Facebook.Shares and Analytics.DesignEvents lists since its last call. Report
 * keeps one counter per list across calls, so each entry is printed once however often Report
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Services;
using UnityEngine;

/// <summary>
/// What the host does with the scene: clicks, the scene print, and what the stand-ins received.
/// </summary>
public static class Host {
  /// <summary>
  /// How many entries of each list Report has already printed; they are only ever incremented.
  /// </summary>
  static int soundsReported, sharesReported, eventsReported;

  /// <summary>
  /// Clicks the active UI item of the object named name, or the Nth one for name#N.
  /// </summary>
  public static void Click(string target) {
    string[] parts = target.Split('#');
    // "optionButton#2" splits into "optionButton" and "2", so the second match is clicked; with no
    // '#' the first match is clicked, and text after '#' that is not a number makes int.Parse
    // throw.
    int index = parts.Length > 1 ? int.Parse(parts[1]) : 1;
    // Matches are counted in walk order, each object before its children. Objects inactive in the
    // hierarchy, without a tk2dUIItem, or with a disabled one are dropped before counting.
    List<tk2dUIItem> items = All().Where(go => go.name == parts[0] && go.activeInHierarchy)
      .Select(go => go.GetComponent<tk2dUIItem>()).Where(item => item != null && item.enabled).ToList();
    // With two matches and "name#3", 2 < 3, so a message is printed and nothing is clicked.
    if (items.Count < index) {
      Console.WriteLine("  nothing to click: " + target);
      return;
    }
    items[index - 1].SimulateClick();
  }

  /// <summary>
  /// Prints each active object's path with what a player sees of it.
  /// </summary>
  public static void Print() {
    foreach (GameObject root in Engine.Roots()) Print(root, "");
  }

  static void Print(GameObject go, string parentPath) {
    // Returning here skips the whole subtree, because children are printed only from the recursion
    // at the end.
    if (!go.activeInHierarchy) return;
    // Paths start with '/', for example "/UIManager/receivedRewardText".
    string path = parentPath + "/" + go.name;
    var seen = new List<string>();
    Transform t = go.transform;
    // Only values that differ from the defaults are listed, so an untouched transform adds
    // nothing.
    if (t.localPosition != Vector3.zero) seen.Add("pos " + t.localPosition);
    if (t.localScale != Vector3.one) seen.Add("scale " + t.localScale);
    if (t.localEulerAngles.z != 0) seen.Add(string.Format("rot {0:0.#}", t.localEulerAngles.z));
    // Every component is tested against each type, so one object can add several entries, in the
    // order GetComponents returns them.
    foreach (Component c in go.GetComponents()) {
      var sprite = c as tk2dBaseSprite;
      if (sprite != null) {
        seen.Add(string.Format("sprite {0} alpha {1:0.##}", sprite.CurrentSprite != null ? sprite.CurrentSprite.name : "-", sprite.color.a));
        if (sprite.scale != Vector3.one) seen.Add("sprite scale " + sprite.scale);
        var sliced = sprite as tk2dSlicedSprite;
        if (sliced != null) seen.Add("size " + sliced.dimensions);
      }
      var text = c as tk2dTextMesh;
      if (text != null) seen.Add(string.Format("text \"{0}\" alpha {1:0.##}", text.text, text.color.a));
      var bar = c as tk2dUIProgressBar;
      if (bar != null) seen.Add(string.Format("progress {0:0.##}", bar.Value));
      var area = c as tk2dUIScrollableArea;
      if (area != null) seen.Add(string.Format("scrolled {0:0.##}", area.Value));
      var particles = c as ParticleSystem;
      // Emitting is tested first, so a system that is playing but no longer emitting reads
      // "particles fading".
      if (particles != null) seen.Add(particles.isEmitting ? "particles emitting" : particles.isPlaying ? "particles fading" : "particles stopped");
      var animator = c as Animator;
      if (animator != null && animator.currentState != null) seen.Add("animation " + animator.currentState);
      var item = c as tk2dUIItem;
      // Only disabled items are marked, so an item printed without "disabled" can be clicked.
      if (item != null && !item.enabled) seen.Add("disabled");
    }
    // An object with nothing to show prints just its path.
    Console.WriteLine("  " + path + (seen.Count > 0 ? "  " + string.Join(", ", seen) : ""));
    for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i).gameObject, path);
  }

  /// <summary>
  /// Prints what the stand-ins received since the last report.
  /// </summary>
  public static void Report() {
    // Each loop starts at its saved counter and stops at the list's current count, which leaves
    // the counter ready for the next call.
    for (; soundsReported < AudioSource.Played.Count; soundsReported++) {
      Console.WriteLine("  sound: " + AudioSource.Played[soundsReported]);
    }
    for (; sharesReported < Facebook.Shares.Count; sharesReported++) {
      Console.WriteLine("  facebook share: " + Facebook.Shares[sharesReported]);
    }
    for (; eventsReported < Analytics.DesignEvents.Count; eventsReported++) {
      Console.WriteLine("  analytics: " + Analytics.DesignEvents[eventsReported]);
    }
  }

  /// <summary>
  /// Walks lazily, root by root, in the order Engine.Roots gives them.
  /// </summary>
  static IEnumerable<GameObject> All() {
    foreach (GameObject root in Engine.Roots()) {
      foreach (GameObject go in Walk(root)) yield return go;
    }
  }

  /// <summary>
  /// Pre-order: the object first, then each child's subtree in transform order.
  /// </summary>
  static IEnumerable<GameObject> Walk(GameObject go) {
    yield return go;
    for (int i = 0; i < go.transform.childCount; i++) {
      foreach (GameObject child in Walk(go.transform.GetChild(i).gameObject)) yield return child;
    }
  }
}
