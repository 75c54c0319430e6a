using UnityEngine;

/// <summary>
/// Plays the game's sound effects through the scene's audio source.
/// </summary>
public class AudioManager : MonoSingleton<AudioManager> {
  AudioSource audioSource;

  /// <summary>
  /// Plays the clip named after the sound effect.
  /// </summary>
  public void PlaySoundEffect(Audio audio) {
    if (audioSource == null) {
      audioSource = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();
    }
    audioSource.PlayOneShot(new AudioClip(audio.ToString()));
  }
}
