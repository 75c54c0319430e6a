/*
 * Plays each visual effect from the game in a scene and checks its state at set times: scale,
 * colour alpha, position, rotation, whether it is still active or tweening, and the callbacks
 * recorded in calls. Runs follow one another, so each check is at the sum of the Runs before it.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest {
  [Fact]
  public void BloodEffectScalesInFadesOutAndDeactivates() {
    var effect = Engine.Build<BloodEffect>("blood");
    Play(effect);
    Assert.True(effect.gameObject.activeSelf);
    Run(0.1f);
    // At 0.1 s the sprite is partway scaled in; by 0.25 s it is at full scale, by 0.75 s partly
    // faded, and by 1.35 s deactivated.
    Assert.InRange(effect.sprite.scale.x, 0.01f, 0.99f);
    Run(0.15f);
    Assert.Equal(Vector3.one, effect.sprite.scale);
    Run(0.5f);
    Assert.InRange(effect.sprite.color.a, 0.01f, 0.99f);
    Run(0.6f);
    Assert.False(effect.gameObject.activeSelf);
  }

  [Fact]
  public void BingoLineCompleteFadesInAndOutThenCompletes() {
    var effect = Engine.Build<BingoLineCompleteEffect>("line");
    effect.lineSprite.dimensions = new Vector2 { x = 10, y = 40 };
    // SetLength changes only the width of the line sprite; the height of 40 set above stays.
    effect.SetLength(300);
    Assert.Equal(300, effect.lineSprite.dimensions.x);
    Assert.Equal(40, effect.lineSprite.dimensions.y);
    Play(effect);
    Run(0.5f);
    Assert.InRange(effect.lineSprite.color.a, 0.99f, 1);
    Assert.Empty(calls);
    // No completion at 0.5 s; it comes by 2.05 s, with the object deactivated.
    Run(1.55f);
    Assert.Equal(new[] { "complete" }, calls);
    Assert.False(effect.gameObject.activeSelf);
  }

  [Fact]
  public void BoostedRuneLineGlowStaysUntilStopped() {
    var effect = Engine.Build<BoostedRuneLineGlowEffect>("glow");
    effect.SetLength(200);
    Play(effect);
    // After 5 s the glow is still active and looping, so it ends only through StopEffect, which
    // deactivates it and ends its tween.
    Run(5);
    Assert.True(effect.gameObject.activeSelf);
    Assert.True(DOTween.IsTweening(effect.alphaLoopTween));
    Assert.Equal(200, effect.lineSprite.dimensions.x);
    effect.StopEffect();
    Assert.False(effect.gameObject.activeSelf);
    Assert.False(DOTween.IsTweening(effect.alphaLoopTween));
  }

  [Fact]
  public void ParticleSystemEffectStopReportsCompletion() {
    var effect = Engine.Build<ParticleSystemEffect>("particles");
    Play(effect);
    Assert.True(effect.gameObject.activeSelf);
    Assert.True(effect.effectsParticleSystem.isEmitting);
    effect.StopEffect();
    Assert.False(effect.effectsParticleSystem.isEmitting);
    Assert.Equal(new[] { "complete" }, calls);
  }

  [Fact]
  public void ArtifactSetCompleteRunsItsTimeline() {
    var effect = Engine.Build<ArtifactSetCompleteEffect>("artifact");
    // With playOnAwake on, activating the object would play the particles at once; turned off, the
    // effect's own timeline has to start them.
    effect.effectsParticleSystem.playOnAwake = false;
    Play(effect);
    Run(0.1f);
    Assert.False(effect.effectsParticleSystem.isPlaying);
    // The particles start between 0.1 s and 0.4 s and are stopped by 2.1 s; the text is fading at
    // 3.0 s and the object is inactive by 3.6 s, with no completion callback.
    Run(0.3f);
    Assert.True(effect.effectsParticleSystem.isEmitting);
    Assert.Equal(1, effect.background.color.a);
    Run(0.4f);
    Assert.Equal(Vector3.one, effect.textMesh.transform.localScale);
    Run(1.3f);
    Assert.False(effect.effectsParticleSystem.isEmitting);
    Assert.Equal(1, effect.textMesh.color.a);
    Run(0.9f);
    Assert.InRange(effect.textMesh.color.a, 0.01f, 0.99f);
    Run(0.6f);
    Assert.False(effect.gameObject.activeSelf);
    Assert.Empty(calls);
  }

  [Fact]
  public void BurrowCrabBuyGrowsHoldsShrinksAndSpins() {
    var effect = Engine.Build<BurrowCrabBuyEffect>("crab");
    Play(effect);
    Assert.Equal(new[] { "ARTIFACT_BOUGHT" }, AudioSource.Played);
    Run(0.35f);
    Assert.Equal(Vector3.one, effect.iconContainer.localScale);
    // The icon is at full scale from 0.35 s through 1.25 s while the glow turns; by 1.65 s it has
    // shrunk to zero and the object is inactive.
    Run(0.9f);
    Assert.Equal(Vector3.one, effect.iconContainer.localScale);
    Assert.InRange(effect.glowEffectContainer.localEulerAngles.z, -60, -30);
    Run(0.4f);
    Assert.False(effect.gameObject.activeSelf);
    Assert.Equal(Vector3.zero, effect.iconContainer.localScale);
  }

  [Fact]
  public void BingoChestParticleFlyTriggersWaitsItsDelayFliesAndCompletesLater() {
    var effect = Engine.Build<BingoChestParticleFlyEffect>("fly");
    var particles = new GameObject("sparks").AddComponent<ParticleSystem>();
    particles.transform.SetParent(effect.transform, false);
    // The particles go into the effect's private field, and the second position given to SetParams
    // is where the effect is placed at once.
    SetField(effect, "particleSysArr", new[] { particles });
    effect.SetParams(new Vector3(300, 500, 0), new Vector3(10, 20, 0));
    Assert.Equal(new Vector3(10, 20, 0), effect.transform.position);
    Play(effect);
    Assert.Equal(new[] { "trigger" }, calls);
    Assert.True(particles.isEmitting);
    Run(1.05f);
    Assert.Equal(new Vector3(300, 500, 0), effect.transform.position);
    Assert.False(particles.isEmitting);
    // The effect reaches the target by 1.05 s, but completion comes between 2.95 s and 3.05 s.
    Run(1.9f);
    Assert.Equal(new[] { "trigger" }, calls);
    Run(0.1f);
    Assert.Equal(new[] { "trigger", "complete" }, calls);
    Assert.False(effect.gameObject.activeSelf);

    // With a delay of 0.5 the effect still sits at its start after 0.45 s and has arrived by 1.55
    // s.
    effect.SetParams(new Vector3(300, 500, 0), new Vector3(10, 20, 0), 0.5f);
    Play(effect);
    Run(0.45f);
    Assert.Equal(new Vector3(10, 20, 0), effect.transform.position);
    Run(1.1f);
    Assert.Equal(new Vector3(300, 500, 0), effect.transform.position);
  }

  [Fact]
  public void PathTweenLoopFollowsThePathAndStopsOnlyItsOwnTween() {
    var loop = Engine.Build<PathTweenLoop>("loop");
    Transform target = loop.tweenObject.transform;
    Transform other = new GameObject("other").transform;
    // A 50 s tween on another object checks that stopping the loop leaves tweens it does not own
    // running.
    other.DOLocalMoveY(100, 50);
    loop.gameObject.SetActive(true);
    Assert.Equal(100, target.localPosition.y);
    Assert.Equal(450, Math.Abs(target.localPosition.x));
    // side records which of the two points at x ±450 the loop started on.
    int side = Math.Sign(target.localPosition.x);
    Run(1);
    // Heading down to the second point, facing the way it moves.
    Vector3 before = target.localPosition;
    Run(1f / 30);
    Vector3 step = target.localPosition - before;
    // One frame after 1 s the target moves down and toward the other side.
    Assert.True(step.y < 0 && Math.Sign(-step.x) == side);
    float heading = MathF.Atan2(step.y, step.x) * Mathf.Rad2Deg;
    // DeltaAngle compares the angles across the wrap, so 359 and -1 count as 2 degrees apart.
    Assert.InRange(Math.Abs(Mathf.DeltaAngle(heading, target.localEulerAngles.z)), 0, 5);
    loop.gameObject.SetActive(false);
    Assert.False(DOTween.IsTweening(loop));
    Assert.True(DOTween.IsTweening(other));
  }
}
