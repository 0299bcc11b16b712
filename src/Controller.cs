/*
 * Base class for the character's controllers. It holds the character and exposes its transform and
 * rigidbody. The public Update and LateUpdate forward to virtual hooks that subclasses override.
 * DivergeDelta moves the character sideways from its projection on the path, using the squared
 * delta times 10 with its sign kept. The offset is then limited to GameSystem.DivergeDistance, and
 * CharacterRotate rolls the model.
 */
using UnityEngine;

public abstract class Controller
{
    public Controller(CharacterNode character)
    {
        Character = character;
    }

    public CharacterNode Character { get; protected set; }
    public Transform transform
    {
        get{ return Character.transform; }
    }
    public Rigidbody rigidbody{
    get{ return Character.rigidbody; }
}

    protected virtual void OnUpdate(float deltaTime)
    {
    }

    public void Update(float deltaTime)
    {
        OnUpdate(deltaTime);
    }

    protected virtual void OnLateUpdate(float deltaTime)
    {
    }

    public void LateUpdate(float deltaTime)
    {
        OnLateUpdate(deltaTime);
    }

    public virtual void DivergeDelta(float divergeDelta)
    {
        Vector3 projectionToPath = Character.PathAdapter.ProjectPointToPath();

        // A zero delta leaves the position alone, but the model is still rolled below.
        if (divergeDelta.Abs() > 0)
        {
            if (divergeDelta > 0)
            {
                // Squaring gives fine control for small inputs: 0.1 becomes 0.01 * 10 = 0.1 units
                // to the right, and -0.1 gives 0.1 units to the left.
                transform.position = projectionToPath + InternalOptimizeMoveDivergeWithDelta((divergeDelta * divergeDelta) * 10, projectionToPath);
            }
            else
            {
                transform.position = projectionToPath + InternalOptimizeMoveDivergeWithDelta((-(divergeDelta * divergeDelta)) * 10, projectionToPath);
            }
        }

        GameSystem.CharacterNode.GetComponentInChildren<CharacterRotate>().RotateCharacter(divergeDelta);
    }

    private Vector3 InternalOptimizeMoveDivergeWithDelta(float requestedPathDivergeDelta,
                                                         Vector3 projectionToPath)
    {
        Vector3 currentPathDivergeVector = transform.position - projectionToPath;
        // The requested offset is the current offset from the path plus the step along the
        // character's right axis.
        return InternalOptimizeMoveDiverge(currentPathDivergeVector + (transform.right.normalized * requestedPathDivergeDelta), currentPathDivergeVector);
    }

    private Vector3 InternalOptimizeMoveDiverge(Vector3 requestedPathDivergeVector, Vector3 currentPathDivergeVector)
    {
        
        var result = requestedPathDivergeVector;
   
        // Offsets within DivergeDistance pass through unchanged.
        if (result.magnitude < GameSystem.DivergeDistance) 
        {
        }
        else if (result.magnitude >= currentPathDivergeVector.magnitude)
        {

            
            // When the request is past the limit and not shrinking the offset, it snaps to the
            // full DivergeDistance on whichever side the requested point is nearer; corners are
            // measured from the current position. Requests past the limit that shrink the offset
            // are returned as they are.
            var leftCorner = transform.position - transform.right.normalized*GameSystem.DivergeDistance;
            var rightCorner = transform.position + transform.right.normalized*GameSystem.DivergeDistance;
            
            var requestedPoint = transform.position + result;
            
            // On a tie the right side wins.
            if (requestedPoint.DistanceTo(leftCorner) < requestedPoint.DistanceTo(rightCorner))
            {
                result = -(transform.right.normalized * GameSystem.DivergeDistance);
            }
            else 
            {
                result = transform.right.normalized * GameSystem.DivergeDistance;
            } 
        }

        return result;
    }
}
