using UnityEngine;

/// <summary>
/// The butterfly event's help panel in its pop-up: the yes button opens the explanation and the
/// confirm button closes it. It starts closed at each show and closes with the pop-up; the butterfly
/// flies while the pop-up shows.
/// </summary>
public class EventButterflyPanel : MonoBehaviour {
  public SpriteButton yesButton;
  public SpriteButton confirmButton;
  public GameObject explanationObject;
  public Animator butterflyAnimator;

  public void Init() {
    yesButton.OnClick += () => explanationObject.SetActive(true);
    confirmButton.OnClick += () => explanationObject.SetActive(false);
  }

  public void OnPrepareBeforeShow() {
    explanationObject.SetActive(false);
  }

  public void OnShowPopUp() {
    butterflyAnimator.Play("Fly");
  }

  public void OnHidePopUp() {
    butterflyAnimator.Play("Idle");
  }
}
