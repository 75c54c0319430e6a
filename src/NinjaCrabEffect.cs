/*
 * Plays the NinjaCrab animator state; KillMonster kills whichever monster is active at the time it
 * is called.
 */
using UnityEngine;

public class NinjaCrabEffect : VisualEffect
{
	public Animator animator;

	public override void PlayEffect(System.Action onCompleteHandler, System.Action onTriggerHandler)
	{
		base.PlayEffect(onCompleteHandler, onTriggerHandler);
		animator.Play("NinjaCrab");
	}

	public void KillMonster()
	{
		MonsterSystem.Instance.ActiveMonster.Kill();
	}
}
