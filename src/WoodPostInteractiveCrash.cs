/*
 * Crashes the character once when it enters this trigger, choosing the crash side from where the
 * character is relative to this post.
 */
using UnityEngine;

public class WoodPostInteractiveCrash : MonoBehaviour
{
    public bool crashed = false;

    /// <summary>
    /// Gets parent graph node. Assumes node is always 2 level above.
    /// </summary>
    /// <returns>Parent GraphNode object</returns>
    public GraphNode GetCurrentNode()
    {
        return transform.parent.parent.GetComponent<GraphNode>();
    }

    CrashType GetCrashType()
    {
        GraphNode node = GetCurrentNode();
        // Both positions are put into the node's local space, so the x comparison runs along the
        // node's sideways axis whatever its rotation.
        Vector3 playerPosition = node.transform.worldToLocalMatrix.MultiplyPoint3x4(GameSystem.CharacterNode.transform.position);
        Vector3 gameObjectPosition = node.transform.worldToLocalMatrix.MultiplyPoint3x4(transform.position);

        CrashType type;

        // A character left of the post gives Right; equal x gives Left.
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
