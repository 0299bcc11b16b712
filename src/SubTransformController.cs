/*
 * Default controller. It adds no per-frame movement and only aims the main camera in LateUpdate.
 * The camera turns toward a point near the path, easing by deltaTime * 2 each frame.
 */
using UnityEngine;

public class SubTransformController : Controller
{
    public SubTransformController(CharacterNode character) : base(character)
    {
    }

    protected override void OnLateUpdate(float deltaTime)
    {
        var pathAtShiftedPoint = GameSystem.CharacterNode.PathAdapter.ProjectPointToPath();
		// The height is scaled so the camera looks low: a path point at y 10 becomes 2, and a
		// character at y 10 gives an offset of 8 and a target at y 2 + 1.6 = 3.6.
		pathAtShiftedPoint.y = pathAtShiftedPoint.y * 0.2f;
        Vector3 offset = (GameSystem.CharacterNode.transform.position - pathAtShiftedPoint);

        Camera.main.transform.forward = Vector3.Lerp(Camera.main.transform.forward,
                                                     ((pathAtShiftedPoint + offset * 0.2f) -
                                                     Camera.main.transform.position).normalized, deltaTime * 2);
    }
}
