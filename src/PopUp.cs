using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A pop-up screen: initialised once, prepared before every show, shown plainly or with a scale-in,
/// hidden by its close button, and sent to the back while another pop-up sits on top.
/// </summary>
public class PopUp : MonoBehaviour {
  public enum State {
    Closed,
    Opened,
    SentToBack
  }

  public SpriteButton closeButton;

  /// <summary>
  /// When set, the pop-up's buttons are disabled at each show and enabled delayDuration seconds
  /// after it has opened, so a tap meant for the screen beneath does not reach them.
  /// </summary>
  [SerializeField]
  protected bool delayButtonsEnabling;
  [SerializeField]
  protected float delayDuration;

  protected bool isInit;
  protected GameObject thisGameObject;
  protected State currentState = State.Closed;

  /// <summary>
  /// Raised each time the pop-up has finished showing.
  /// </summary>
  public event Action OnPopUpShown;

  /// <summary>
  /// Runs once: true only the first time, so the overrides attach their handlers once.
  /// </summary>
  public virtual bool Init() {
    if (isInit) {
      return false;
    }
    isInit = true;
    thisGameObject = gameObject;
    closeButton.OnClick += CloseButtonClickHandler;
    return true;
  }

  /// <summary>
  /// Runs before every show; the overrides read their values again here.
  /// </summary>
  protected virtual void PrepareBeforeShowPopUp() {
    if (delayButtonsEnabling) {
      SetButtonsEnabled(transform, false);
    }
  }

  /// <summary>
  /// Shows the pop-up at once.
  /// </summary>
  public virtual void ShowPopUp(bool isSilent = false) {
    if (!isInit) {
      Init();
    }
    PrepareBeforeShowPopUp();
    thisGameObject.SetActive(true);
    PlayShowSound(isSilent);
    OnShown();
  }

  /// <summary>
  /// Shows the pop-up scaling in from zero over 0.3 s; it is opened when the scale-in ends.
  /// </summary>
  public virtual void ShowPopUpWithEffect(bool isSilent = false) {
    if (!isInit) {
      Init();
    }
    PrepareBeforeShowPopUp();
    thisGameObject.SetActive(true);
    transform.localScale = Vector3.zero;
    transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InSine).OnComplete(OnShown);
    PlayShowSound(isSilent);
  }

  /// <summary>
  /// Hides the pop-up, stopping a scale-in or button enabling still to come; the pop-up manager
  /// brings the one beneath it back to the front.
  /// </summary>
  public virtual void HidePopUp(bool isSilent = false) {
    transform.DOKill();
    CancelInvoke();
    currentState = State.Closed;
    gameObject.SetActive(false);
    if (MonoSingleton<PopUpManager>.isInstanceReady) {
      MonoSingleton<PopUpManager>.Instance.RemoveFromStack(this);
    }
  }

  /// <summary>
  /// Another pop-up opened on top: this one is hidden until it comes back to the front.
  /// </summary>
  public virtual void SendToBack() {
    currentState = State.SentToBack;
    gameObject.SetActive(false);
  }

  /// <summary>
  /// The pop-up on top has closed: this one shows again, without being prepared again.
  /// </summary>
  public virtual void BringToFront() {
    if (currentState == State.SentToBack) {
      currentState = State.Opened;
      gameObject.SetActive(true);
    }
  }

  /// <summary>
  /// Waits while the pop-up is open or sent to the back; ends at once when it is closed.
  /// </summary>
  public IEnumerator WaitUntilStateClosed() {
    yield return new WaitUntil(() => currentState == State.Closed);
  }

  protected void ExternalOnPopUpShown() {
    if (OnPopUpShown != null) {
      OnPopUpShown();
    }
  }

  /// <summary>
  /// Invoked by name delayDuration seconds after the pop-up opened.
  /// </summary>
  protected void EnableButtons() {
    SetButtonsEnabled(transform, true);
  }

  void OnShown() {
    currentState = State.Opened;
    if (delayButtonsEnabling) {
      Invoke("EnableButtons", delayDuration);
    }
    ExternalOnPopUpShown();
  }

  void PlayShowSound(bool isSilent) {
    if (!isSilent && MonoSingleton<AudioManager>.isInstanceReady) {
      MonoSingleton<AudioManager>.Instance.PlaySoundEffect(Audio.POPUP_SHOW);
    }
  }

  void CloseButtonClickHandler() {
    HidePopUp();
  }

  /// <summary>
  /// Enables or disables every button below parent.
  /// </summary>
  static void SetButtonsEnabled(Transform parent, bool value) {
    for (int i = 0; i < parent.childCount; i++) {
      Transform child = parent.GetChild(i);
      SpriteButton button = child.GetComponent<SpriteButton>();
      if (button != null) {
        button.enabled = value;
      }
      SetButtonsEnabled(child, value);
    }
  }
}
