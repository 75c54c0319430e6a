/*
 * Turns an offline gold total into coinCount pooled coins spawned evenly over spawnDuration. Each
 * coin is launched in a random direction with a varied force and homes in on the gold icon. Each
 * coin credits its share when it arrives, and completion is reported once the last coin has
 * landed. SpawnCoinEffect is a separate path-tween variant that credits gold when its tween
 * completes.
 */
using UnityEngine;
using DG.Tweening;

public class OfflineGoldEffect : VisualEffect
{
    public int coinCount;

    public BigNumber totalAmount = default(BigNumber);
    public float spawnDuration;
    public float tweenDuration;

    public float explosionForce = 1500f;
    public float explosionForceVariance = 500f;

    public tk2dSpriteData[] randomCoinSprite;

    private ObjectPool coinEffectPool;
    private Transform thisTransform;
    private int coinsInFlight;


	public override void PlayEffect(System.Action onCompleteHandler, System.Action onTriggerHandler)
	{
		base.PlayEffect(onCompleteHandler, onTriggerHandler);

        StartEffect();
	}

    void StartEffect()
	{
		// Each coin carries an equal share; for example, 1000 split across 20 coins gives 50 each.
		BigNumber coinAmount = totalAmount / coinCount;
		// The counter is set before any spawn so that ParticleTargetReached can count down to
		// zero.
		coinsInFlight = coinCount;

		Sequence sequence = DOTween.Sequence();

		for (int i = 0; i < coinCount; i++)
		{
            // Spawn times are i * spawnDuration / coinCount; with a duration of 2 and 4 coins,
            // coins spawn at 0, 0.5, 1 and 1.5s.
            sequence.InsertCallback(spawnDuration * i / coinCount, () =>
            {
                SpawnExplodingCoinEffect(coinAmount);
            });
		}
	}

	/// <summary>
	/// Flies a coin along a Catmull-Rom curve through a point 300 units away in a random direction
	/// to the gold icon, then credits coinAmount and deactivates the coin.
	/// </summary>
	Tween SpawnCoinEffect(double coinAmount, float tweenDuration)
	{
		GameObject coinEffectObject = MonoSingleton<ObjectPoolManager>.Instance.GetPool("CoinEffect").RequestObject();

		coinEffectObject.GetComponent<tk2dBaseSprite>().SetSprite(randomCoinSprite.Choice());
		coinEffectObject.SetActive(true);

		Transform coinTransform = coinEffectObject.transform;

		coinTransform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));

		Quaternion rand = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.forward);

		Vector3[] path = new Vector3[]
		{
			transform.position,
			transform.position + rand * new Vector3(0, 300f, 0),
			MonoSingleton<CoinManager>.Instance.goldCoinIcon.position
		};

		coinTransform.position = path[0];

		return coinTransform
			.DOPath(path, Random.Range(tweenDuration * 1f, tweenDuration * 1.0f), PathType.CatmullRom).SetEase(Ease.InOutSine)
			.OnComplete(() =>
			{
				MonoSingleton<CoinManager>.Instance.PoolGold(coinAmount);
				coinEffectObject.SetActive(false);
			});
	}

	void SpawnExplodingCoinEffect(BigNumber coinAmount)
	{
		GameObject coinEffectObject = MonoSingleton<ObjectPoolManager>.Instance.GetPool("CoinEffect").RequestObject();

		coinEffectObject.GetComponent<tk2dBaseSprite>().SetSprite(randomCoinSprite.Choice());

		Transform coinTransform = coinEffectObject.transform;

		coinTransform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
		coinTransform.position = transform.position;

		coinEffectObject.GetComponent<CoinParticle>().amount = coinAmount;

		ExplosionParticle explosionParticle = coinEffectObject.GetComponent<ExplosionParticle>();
		// Pooled objects are reused, so the handler removes this subscription on arrival to avoid
		// crediting the same coin twice later.
		explosionParticle.OnTargetReached += ParticleTargetReached;
		explosionParticle.SetTarget(MonoSingleton<CoinManager>.Instance.goldCoinIcon);

		Quaternion rand = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.forward);
		Vector3 randVector = rand * Vector3.up;

		// With the defaults, each coin's force lies between 1000 and 2000.
		explosionParticle.SetExplosion(randVector, explosionForce + Random.Range(-explosionForceVariance, explosionForceVariance));

		// The coin is activated only after its amount, target and launch are set.
		coinEffectObject.SetActive(true);
	}

	void ParticleTargetReached(ExplosionParticle explosionParticle)
	{
		explosionParticle.OnTargetReached -= ParticleTargetReached;
		// Gold is credited per coin on arrival, so the counter rises as coins land; the effect
		// completes when the last one has landed.
		MonoSingleton<CoinManager>.Instance.PoolGold(explosionParticle.GetComponent<CoinParticle>().amount);
		explosionParticle.gameObject.SetActive(false);
		// The pre-decrement means completion fires on the landing that takes the count from 1 to
		// 0.
		if (--coinsInFlight == 0)
			InvokeCompleteEvent();
	}

}
