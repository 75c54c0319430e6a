/*
 * Checks three small tk2d helpers: sprite data that names and applies one sprite of a collection,
 * a group that colours and fades its sprites together, and clip data that plays a named clip of a
 * library. Data that lacks its collection or library must leave the sprite or animator unchanged.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

public class Tk2dHelperTests : SceneTest {
  /// <summary>
  /// Definition i gets names[i], so an Index picks its name directly.
  /// </summary>
  static tk2dSpriteCollectionData Collection(params string[] names) {
    var collection = new GameObject("collection").AddComponent<tk2dSpriteCollectionData>();
    collection.spriteDefinitions = System.Array.ConvertAll(names, n => new tk2dSpriteDefinition { name = n });
    return collection;
  }

  [Fact]
  public void SpriteDataNamesAndSetsTheSprite() {
    tk2dSpriteCollectionData coins = Collection("coin_gold", "coin_silver");
    var data = new tk2dSpriteData { Collection = coins, Index = 1 };
    Assert.Equal("coin_silver", data.SpriteName);
    var sprite = new GameObject("coin").AddComponent<tk2dSprite>();
    sprite.SetSprite(data);
    Assert.Same(coins, sprite.Collection);
    Assert.Equal(1, sprite.spriteId);
    sprite.SetSprite(new tk2dSpriteData { Index = 0 });
    // Data without a collection is ignored, so the sprite keeps index 1.
    Assert.Equal(1, sprite.spriteId);
  }

  [Fact]
  public void SpriteGroupReachesEverySpriteAndFadesThemTogether() {
    var group = new tk2dSpriteGroup { sprites = new tk2dBaseSprite[] {
      new GameObject("a").AddComponent<tk2dSprite>(), new GameObject("b").AddComponent<tk2dSlicedSprite>() } };
    group.SetColor(new Color(1, 0, 0, 1));
    Assert.All(group.sprites, s => Assert.Equal(0, s.color.g));
    group.SetAlpha(0.2f);
    Assert.All(group.sprites, s => Assert.Equal(0.2f, s.color.a));
    group.DOToAlpha(1, 1);
    Run(1.05f);
    Assert.All(group.sprites, s => Assert.Equal(1, s.color.a));
    group.DOToAlpha(0, 1);
    Run(0.5f);
    // Killing by the group stops the fade half way, so the tween's target is the group itself;
    // both sprites keep the same alpha, strictly between 0 and 1.
    DOTween.Kill(group);
    float stoppedAt = group.sprites[0].color.a;
    Run(1);
    Assert.InRange(stoppedAt, 0.01f, 0.99f);
    Assert.All(group.sprites, s => Assert.Equal(stoppedAt, s.color.a));
  }

  [Fact]
  public void AnimatorPlaysTheNamedClipOfTheGivenLibrary() {
    var animator = new GameObject("crab").AddComponent<tk2dSpriteAnimator>();
    var library = new GameObject("lib").AddComponent<tk2dSpriteAnimation>();
    library.clips = new[] { new tk2dSpriteAnimationClip { name = "idle" }, new tk2dSpriteAnimationClip { name = "attack" } };
    animator.Play(new tk2dSpriteAnimationClipData { Animation = library, ClipName = "attack" });
    Assert.Same(library, animator.Library);
    Assert.Equal("attack", animator.CurrentClip.name);
    animator.Play(new tk2dSpriteAnimationClipData { ClipName = "idle" });
    // Without a library the call is ignored, and attack keeps playing.
    Assert.Equal("attack", animator.CurrentClip.name);
  }
}
