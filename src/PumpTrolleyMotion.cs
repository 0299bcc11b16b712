/*
 * While acting and updates are allowed, plays its animation and moves 0.01 units along its forward
 * axis each Update call.
 */
using UnityEngine;

public class PumpTrolleyMotion : DecorBehaviour
{
    public void Update()
    {
        if (!PausableMB.CanCallUpdates(true, true) || IsActing == false)
        {
            return;
        }

        animation.Play();
        transform.position += transform.forward.normalized * 0.01f;
    }
}
