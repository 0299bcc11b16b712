/*
 * Crashes the character once when it enters this trigger, choosing the crash side from where the
 * character is relative to this object.
 */
using UnityEngine;

public class PumpTrolleyCrash : MonoBehaviour
{
    public bool crashed = false;

    /// <summary>
    /// Gets parent graph node. Assumes node is always 3 levels above.
    /// </summary>
    /// <returns>Parent GraphNode object</returns>
    public GraphNode GetNode()
    {
        return transform.parent.parent.parent.GetComponent<GraphNode>();
    }

    CrashType GetCrashType()
    {
        GraphNode node = GetNode();
        // Both positions are put into the node's local space, so the x comparison runs along the
        // node's sideways axis whatever its rotation.
        Vector3 playerPosition = node.transform.worldToLocalMatrix.MultiplyPoint3x4(GameSystem.CharacterNode.transform.position);
        Vector3 gameObjectPosition = node.transform.worldToLocalMatrix.MultiplyPoint3x4(transform.position);

        CrashType type;

        // A character left of the object gives Right; equal x gives Left.
        if(playerPosition.x < gameObjectPosition.x)
        {
            type = CrashType.Right;
        }
        else
        {
            type = CrashType.Left;
        }

        return type;
    }


    void OnTriggerEnter(Collider collider)
    {
        if (crashed || GameSystem.CharacterNode.gameObject != collider.gameObject)
            return;

        crashed = true;
        GameSystem.CharacterNode.Crashed(GetCrashType(), true, CrashMaterialType.Rock);
    }
}
