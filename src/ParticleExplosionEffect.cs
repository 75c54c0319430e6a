/*
 * Enabling the GameObject fires the trigger event, launches particleAmount pooled particles toward
 * particleDestination at random angles between startAngle and endAngle, and then deactivates
 * itself straight away. Completion is reported when the first particle launched reaches the
 * target. PlayEffect starts this by activating the object.
 */
using UnityEngine;

public class ParticleExplosionEffect : VisualEffect
{
	public Transform particleDestination;
	public float explosionForce = 1000f;
	public float explosionForceVariance = 200f;
	public int particleAmount;

	public float startAngle = 0;
	public float endAngle = 360;

	[SerializeField]
	private Transform thisTransform;

	private ObjectPool particlePool;
	public ObjectPool ParticlePool
	{
		get
		{
			return particlePool;
		}
		set
		{
			if (particlePool != value)
				particlePool = value;
		}
	}

    void Awake()
	{
		thisTransform = transform;

		// The JadeParticle pool is used only when no pool was assigned before Awake.
		if (particlePool == null)
			particlePool = MonoSingleton<ObjectPoolManager>.Instance.GetPool("JadeParticle");
	}

    void OnEnable()
    {
        DoExplosionEffect();
		// Deactivating right away means the next SetActive(true) runs OnEnable, and so the
		// explosion, again.
		gameObject.SetActive(false);
    }

	void DoExplosionEffect()
	{
		InvokeTriggerEvent();

		for (int i = 0; i < particleAmount; i++)
		{
            GameObject effectObject = particlePool.RequestObject();
			ExplosionParticle control = effectObject.GetComponent<ExplosionParticle>();

			control.transform.position = thisTransform.position;

			control.SetTarget(particleDestination);

			// Angles turn the up vector around z; 90 gives left and 270 gives right.
			Quaternion rand = Quaternion.AngleAxis(Random.Range(startAngle, endAngle), Vector3.forward);
			Vector3 randVector = rand * Vector3.up;

			control.SetExplosion(randVector, explosionForce + Random.Range(-explosionForceVariance, explosionForceVariance));

			effectObject.SetActive(true);

            // Only the first particle is watched, so with particleAmount at 0 completion is never
            // reported.
            if (i == 0)
			    control.OnTargetReached += Particle_OnTargetReached;
		}
	}

	void Particle_OnTargetReached(ExplosionParticle particle)
	{
		particle.OnTargetReached -= Particle_OnTargetReached;
		InvokeCompleteEvent();
	}

    public override void PlayEffect(System.Action onCompleteHandler, System.Action onTriggerHandler)
	{
		base.PlayEffect(onCompleteHandler, onTriggerHandler);
		
		gameObject.SetActive(true);
	}
}
