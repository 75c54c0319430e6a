using System;
using UnityEngine;

/// <summary>
/// A particle that bursts out along a direction, slows down, then homes in on its target. On
/// arrival it raises OnTargetReached and goes back to its pool (inactive).
/// </summary>
public class ExplosionParticle : MonoBehaviour {
  /// <summary>
  /// Share of the speed lost each second while flying out.
  /// </summary>
  public float drag = 4f;

  /// <summary>
  /// Seconds of flying out before homing in.
  /// </summary>
  public float explosionTime = 0.5f;

  /// <summary>
  /// Speed gained each second while homing in.
  /// </summary>
  public float homingAcceleration = 6000f;

  public event Action<ExplosionParticle> OnTargetReached;

  Transform target;
  Vector3 velocity;
  float homingSpeed;
  float elapsed;

  public void SetTarget(Transform target) {
    this.target = target;
  }

  /// <summary>
  /// Starts a burst: force is the starting speed along direction.
  /// </summary>
  public void SetExplosion(Vector3 direction, float force) {
    velocity = direction.normalized * force;
    homingSpeed = 0;
    elapsed = 0;
  }

  void Update() {
    float dt = Time.deltaTime;
    elapsed += dt;
    if (elapsed < explosionTime || target == null) {
      transform.position += velocity * dt;
      velocity *= Mathf.Max(0, 1 - drag * dt);
      return;
    }
    homingSpeed += homingAcceleration * dt;
    Vector3 toTarget = target.position - transform.position;
    if (toTarget.magnitude > homingSpeed * dt) {
      transform.position += toTarget.normalized * homingSpeed * dt;
      return;
    }
    transform.position = target.position;
    target = null;
    if (OnTargetReached != null) {
      OnTargetReached(this);
    }
    gameObject.SetActive(false);
  }
}
