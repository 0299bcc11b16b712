/*
 * Crashes the character once on its first trigger entry, always as a Left crash on rock.
 */
using UnityEngine;

public class UstEngel : DecorBehaviour
{
    private bool crashed = false;

    void OnTriggerEnter(Collider collider)
    {
        if (crashed == false)
        {
            if (GameSystem.CharacterNode.gameObject == collider.gameObject)
            {
                crashed = true;
                GameSystem.CharacterNode.Crashed(CrashType.Left, true, CrashMaterialType.Rock);
            }
        }
    }
}
