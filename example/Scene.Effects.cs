using UnityEngine;

/// <summary>
/// The effects of the scene, with the values a saved scene holds and the set-up their callers do.
/// </summary>
public static partial class Scene {
  static void BuildEffects() {
    AddEffect<BloodEffect>();
    AddEffect<BingoLineCompleteEffect>(effect => effect.SetLength(320));
    AddEffect<BoostedRuneLineGlowEffect>(effect => effect.SetLength(320));
    AddEffect<ParticleSystemEffect>();
    ArtifactSetCompleteEffect artifactSet = AddEffect<ArtifactSetCompleteEffect>();
    artifactSet.effectsParticleSystem.playOnAwake = false;
    artifactSet.textMesh.text = "Set complete!";
    AddEffect<BurrowCrabBuyEffect>();
    BingoChestParticleFlyEffect chestFly = AddEffect<BingoChestParticleFlyEffect>(
      effect => effect.SetParams(new Vector3(300, 500, 0), Vector3.zero));
    Set(chestFly, "particleSysArr", new[] { AddChild<ParticleSystem>(chestFly, "sparks"), AddChild<ParticleSystem>(chestFly, "trail") });
    // The butterfly path loop runs from the start, as in the scene.
    Engine.Build<PathTweenLoop>("PathTweenLoop").gameObject.SetActive(true);
  }

  static T AddChild<T>(Component parent, string name) where T : Component {
    var go = new GameObject(name);
    go.transform.SetParent(parent.transform, false);
    return go.AddComponent<T>();
  }
}
