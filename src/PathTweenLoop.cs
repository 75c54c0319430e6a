/*
 * While enabled, moves tweenObject forever along a nine-point local curve that is mirrored left or
 * right at random, facing along the path. The tween's id is this component, which lets the
 * IsTweening and DOKill calls find it.
 */
using UnityEngine;
using DG.Tweening;

public class PathTweenLoop : MonoBehaviour {
	public GameObject tweenObject;

	void OnEnable()
	{
		StartTween();
	}

	void OnDisable()
	{
		if(DOTween.IsTweening(this))
			this.DOKill();
	}

	void OnDestroy()
	{
		this.DOKill();
	}

	public void StartTween()
	{
		// Killing any running loop first stops a restart from stacking two path tweens on the same
		// object.
		if(DOTween.IsTweening(this))
			this.DOKill();

		Transform tweenTransform = tweenObject.transform;

		int[] signs = { -1, 1 };
		// A sign of -1 mirrors the whole path across the y axis.
		int sign = signs.Choice();

		// The path starts at (450·sign, 100) and ends at its mirror (-450·sign, 100); the Restart
		// loop jumps back to the start each lap.
		Vector3[] path = new Vector3[]{
			new Vector3(450 * sign, 100, 0),
			new Vector3(100 * sign, -700, 0),
			new Vector3(-300 * sign, -900, 0),
			new Vector3(-400 * sign, -800, 0),
			new Vector3(0 * sign, -300, 0),
			new Vector3(400 * sign, -800, 0),
			new Vector3(300 * sign, -900, 0),
			new Vector3(-100 * sign, -700, 0),
			new Vector3(-450 * sign, 100, 0),
		};

		tweenTransform.localPosition = path[0];

		// Each lap takes 25s at constant speed, with the object turned to face a point 0.01 ahead
		// along the path.
		tweenTransform
			.DOLocalPath(path, 25f, PathType.CatmullRom, PathMode.TopDown2D).SetEase(Ease.Linear)
			.SetLookAt(0.01f, Vector3.back, Vector3.right)
			.SetLoops(-1, LoopType.Restart)
			.SetRecyclable(true)
			.SetId(this);
	}
}
