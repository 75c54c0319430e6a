using UnityEngine;

/// <summary>
/// Plays the game's sound effects through the scene's audio source.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoSingleton<AudioManager> {
  /// <summary>
  /// Plays the clip named after the sound effect.
  /// </summary>
  public void PlaySoundEffect(Audio audio) {
    GetComponent<AudioSource>().PlayOneShot(new AudioClip(audio.ToString()));
  }
}
