/*
 * Pickup that, when the character enters its trigger, is knocked forward, pulled back toward the
 * character and finally adds health. OnTriggerEnter runs as a coroutine: Explode, then FlyBack 0.2
 * seconds later, then Collect 0.3 seconds after that. FixedUpdate moves the body only while
 * flyingBack is set, and DoPrepareForReUse restores the kinematic, gravity-free state of Start for
 * pooling.
 */
using System.Collections;
using UnityEngine;

public class HealthObject : PoolObject
{
    public int bonus = 30;
    public bool exploded = false;
    public bool flyingBack = false;

    public int type = 0;
    public AudioClip[] explosionEffect;
    public AudioClip flybackEffect;

    void Start()
    {
        rigidbody.isKinematic = true;
        rigidbody.useGravity = false;
        rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
    }

    protected void FixedUpdate()
    {
        if (!PausableMB.CanCallUpdates(true, true) || !flyingBack)
        {
            return;
        }

        var characterTransform = GameSystem.CharacterNode.transform;
        // Target sits one unit above and one unit to the left of the character, measured along the
        // character's own axes.
        var destination = characterTransform.position + characterTransform.up - characterTransform.right;
        // Covers a fraction of 4 × fixed step of the remaining gap per step; with a 0.02 step that
        // is 8 percent each time, so it eases in without overshooting.
        rigidbody.position = Vector3.Lerp(rigidbody.position, destination, Time.fixedDeltaTime * 4);
    }

    void Explode()
    {
        exploded = true;

        if (explosionEffect.Length > 0)
        {
            audio.clip = explosionEffect[Random.Range(0, explosionEffect.Length)];
            audio.Play();
        }

        rigidbody.isKinematic = false;
        rigidbody.useGravity = true;

        var forceDirection = GameSystem.CharacterNode.transform.forward * 42;
        rigidbody.AddForce(forceDirection, ForceMode.Impulse);
    }

    void FlyBack()
    {
        rigidbody.useGravity = false;
        rigidbody.velocity = Vector3.zero;
        flyingBack = true;
    }

    void Collect()
    {
        SingletonBehaviour<CharacterHUD>.Instance.IncreaseHealth();
    }

    IEnumerator OnTriggerEnter(Collider other)
    {
        // exploded stops a second entry from starting the sequence again while it is running.
        if (other.gameObject == GameSystem.CharacterNode.gameObject && !exploded)
        {
            Explode();

            yield return new WaitForSeconds(0.2f);
            FlyBack();

            yield return new WaitForSeconds(0.3f);
            Collect();
        }
    }

    protected override void DoPrepareForReUse()
    {
        exploded = false;
        flyingBack = false;

        rigidbody.isKinematic = true;
        rigidbody.useGravity = false;
        rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
    }

    protected override void DoPrepareForPool()
    {
    }
}
