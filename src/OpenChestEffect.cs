/*
 * Plays a chest opening: the chest shakes and shrinks while its glow fades, then it vanishes in a
 * fragment burst. At that moment every part flies from the chest to its slot, and then parts are
 * revealed one at a time with a sound and a text fade. Completion is reported when the whole
 * sequence ends. parts and partPositions are paired by index.
 */
using UnityEngine;
using DG.Tweening;

public class OpenChestEffect : VisualEffect
{
	public tk2dBaseSprite chestSprite;
	public ParticleSystem chestFragmentsParticleSystem;

	public AlphaLoopTween glowLoopTween;

	public tk2dBaseSprite glowSprite;

	public ChestCustomCreaturePartUI[] parts;
	public Transform[] partPositions;

	public override void PlayEffect(System.Action onCompleteHandler, System.Action onTriggerHandler)
	{
		base.PlayEffect(onCompleteHandler, onTriggerHandler);

		for (int i = 0; i < parts.Length; i++)
		{
			// Each part is reset to the effect's position with its text hidden, so every play
			// starts from the chest.
			parts[i].transform.localPosition = transform.localPosition;

			parts[i].SetTextAlpha(0);
		}

		Sequence chestSequence = DOTween.Sequence();

		// Stops the glow's running loop so that it does not fight the fade-out below.
		DOTween.Kill(glowLoopTween);

		chestSequence
			.AppendCallback(() =>
			{
				MonoSingleton<AudioManager>.Instance.PlaySoundEffect(Audio.CHEST_SHAKE);
			})
			.Append(chestSprite.transform.DOShakePosition(1f, new Vector3(40f, 40f, 0)))
			.Join(chestSprite.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 1))
			.Join(glowSprite.DOToAlpha(0, 1));

		chestSequence.AppendCallback(() =>
		{
			// A scale of zero hides the chest at the moment the fragments burst.
			chestSprite.transform.localScale = Vector3.zero;

			chestFragmentsParticleSystem.Play();
			MonoSingleton<AudioManager>.Instance.PlaySoundEffect(Audio.CHEST_BURST);
		});

		// This is taken after the burst callback, so every part's flight below starts at the
		// moment of the burst.
		float duration = chestSequence.Duration();

		for (int i = 0; i < parts.Length; i++)
		{
			// Each closure needs its own copy of the index; capturing i directly would give every
			// callback the final value.
			int localIndex = i;

			chestSequence.InsertCallback(duration, () =>
			{
				parts[localIndex].gameObject.SetActiveWithCheck(true);
				parts[localIndex].HideItem();
			});

			chestSequence.Insert(duration, parts[i].transform.DOLocalMove(partPositions[i].localPosition, 0.3f).SetEase(Ease.OutQuad));
		}

		chestSequence.AppendInterval(0.5f);

		for (int i = 0; i < parts.Length; i++)
		{
			chestSequence.AppendCallback(() => 
            {
                MonoSingleton<AudioManager>.Instance.PlaySoundEffect(Audio.CHEST_ITEM); 
            });

			// Each reveal lasts 0.7s with the text fade joined to it, followed by a 0.3s gap
			// before the next part.
			chestSequence.Append(parts[i].RevealItem(0.7f));
			chestSequence.Join(parts[i].FadeInText(0.7f, 0.3f));

			chestSequence.AppendInterval(0.3f);
		}

		chestSequence.OnComplete(() =>
		{
			InvokeCompleteEvent();
		});
	}
}
