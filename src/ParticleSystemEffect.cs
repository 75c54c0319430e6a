/*
 * Activating the GameObject plays the effect. StopEffect stops the particle system and reports
 * completion at once.
 */
using UnityEngine;

public class ParticleSystemEffect : VisualEffect
{
	/// <summary>
	/// Keeps values that were saved under the old field name.
	/// </summary>
	[UnityEngine.Serialization.FormerlySerializedAs("particleSystem")]
	public ParticleSystem effectsParticleSystem;

    public override void PlayEffect(System.Action onCompleteHandler, System.Action onTriggerHandler)
	{
		base.PlayEffect(onCompleteHandler, onTriggerHandler);
		
		gameObject.SetActive(true);
	}

    public override void StopEffect()
    {
        base.StopEffect();

        effectsParticleSystem.Stop();
        InvokeCompleteEvent();
    }
}
