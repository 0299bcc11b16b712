using UnityEngine;

/// <summary>
/// The template for managing decorations inside the game.
/// </summary>
public class InternalDecorationTemplate
{
    /// <summary>
    /// Initializes a new instance of the <see cref="InternalDecorationTemplate"/> class.
    /// </summary>
    /// <param name="decorId">Decor id.</param>
    /// <param name="laneId">Assigned lane id.</param>
    /// <param name="z">Local scale.</param>
    public InternalDecorationTemplate(int decorId, int laneId, float z)
    {
        DecorId = decorId;
        LaneId = laneId;
        Z = z;
    }

    /// <summary>
    /// Gets the decoration identifier.
    /// </summary>
    /// <value>The decoration identifier.</value>
    public int DecorId { get; protected set; }

    /// <summary>
    /// Gets the lane identifier.
    /// </summary>
    /// <value>The lane identifier.</value>
    public int LaneId { get; protected set; }

    /// <summary>
    /// Gets the z parameter of the decoration.
    /// </summary>
    /// <value>The z.</value>
    public float Z { get; protected set; }

    /// <summary>
    /// Does nothing if either id is missing from the GameSystem catalogues.
    /// </summary>
    public void AddToSystem(Transform parentTransform)
    {
        Decor decor = GameSystem.GetDecorById(this.DecorId);
        Lane lane = GameSystem.GetLaneById(this.LaneId);

        if (decor != null && lane != null)
        {
            decor.AddToSystem(lane, this.Z, parentTransform);
        }
    }
}
