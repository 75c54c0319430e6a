// Stand-in for the Unity engine's built-in components the game uses (Animator, ParticleSystem,
// AudioSource) and its attributes, written from the game's calls. There is no renderer or sound
// device: these keep the state the game and the host can read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

  /// <summary>Plays animation states by name; remembers the state it was told to play. A state's
  /// animation events (held by its clip in the engine; the host adds them with AddEvent) call their
  /// method on the scripts of this object, time seconds after the state starts.</summary>
  public class Animator : Behaviour {
    readonly List<KeyValuePair<string, AnimationEvent>> events = new List<KeyValuePair<string, AnimationEvent>>();
    public string currentState { get; private set; }

    public void AddEvent(string stateName, AnimationEvent animationEvent) {
      events.Add(new KeyValuePair<string, AnimationEvent>(stateName, animationEvent));
    }

    public void Play(string stateName) {
      currentState = stateName;
      foreach (var e in events) {
        if (e.Key != stateName) continue;
        foreach (MonoBehaviour mb in gameObject.GetComponents().OfType<MonoBehaviour>()) {
          if (mb.GetType().GetMethod(e.Value.functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) {
            mb.Invoke(e.Value.functionName, e.Value.time);
          }
        }
      }
    }
  }

  /// <summary>A call of a script method at a time of an animation.</summary>
  public class AnimationEvent {
    public string functionName;
    public float time;
  }

  public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

  /// <summary>A particle emitter: emits while playing, from activation when playOnAwake is set; after
  /// Stop the particles already out live on for startLifetime seconds, unless they are cleared.</summary>
  public class ParticleSystem : Component {
    public bool playOnAwake = true;
    public float startLifetime = 1f;
    bool playing;
    float stopTime;

    public bool isEmitting { get; private set; }
    public bool isPlaying { get { return playing && (isEmitting || Time.time < stopTime + startLifetime); } }

    public void Play() { playing = true; isEmitting = true; }

    public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) {
      if (!isEmitting) return;
      isEmitting = false;
      stopTime = Time.time;
      if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) playing = false;
    }
  }

  /// <summary>A sound asset, known by name.</summary>
  public class AudioClip : Object {
    public AudioClip(string name) { this.name = name; }
  }

  /// <summary>The sound device: it records the name of every clip played, in order.</summary>
  public class AudioSource : Behaviour {
    public static readonly List<string> Played = new List<string>();
    public void PlayOneShot(AudioClip clip) { Played.Add(clip.name); }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute { }

  /// <summary>A component that the engine adds with the script (see GameObject.AddComponent).</summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class RequireComponent : Attribute {
    public readonly Type type;
    public RequireComponent(Type type) { this.type = type; }
  }

  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public sealed class HeaderAttribute : Attribute {
    public HeaderAttribute(string header) { }
  }

  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public sealed class SpaceAttribute : Attribute {
    public SpaceAttribute(float height) { }
  }
}

namespace UnityEngine.Serialization {
  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public sealed class FormerlySerializedAsAttribute : Attribute {
    public FormerlySerializedAsAttribute(string oldName) { }
  }
}
