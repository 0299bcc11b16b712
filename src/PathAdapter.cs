/*
 * Projects the character's position onto the line through the follower's position, taken at the
 * character's height, along the follower's forward direction.
 */
using UnityEngine;

public class PathAdapter : PausableMB
{
    public Vector3 ProjectPointToPath()
    {
        return transform.position.WorldProjectPointToLine(GraphFollower.Instance.transform.position.WithY(transform.position.y),
                                                          GraphFollower.Instance.transform.forward.normalized);
    }

}
