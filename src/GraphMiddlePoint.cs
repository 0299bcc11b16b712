/*
 * A path point whose turn tolerance depends on how many exits its node has.
 */
using UnityEngine;

public class GraphMiddlePoint : GraphPathObject
{
	/// <summary>
	/// Lazily computed, and kept once validated.
	/// </summary>
	private ValidatedValue<float> turnPointTolerance = new ValidatedValue<float>(0, false);
	
	public GraphMiddlePoint()
	{
	}
	
	protected override void DoPrepareForReUse()
	{
	}
	
	protected override void DoPrepareForPool()
	{
	}

	public bool IsTurnDecisionPoint
	{
		get { return this.Node is GraphTurningNode; }
	}
	
	/// <summary>
	/// A node with a single exit gives GameSystem.DivergeDistance. Any other exit count gives 0.
	/// The value is computed on first access and reused afterwards.
	/// </summary>
	public float TurnPointTolerance
	{
		get
		{
			if (!this.turnPointTolerance.Validated)
			{
				if (this.Node.ExitCount == 1)
				{
					this.turnPointTolerance.Value = GameSystem.DivergeDistance;
					this.turnPointTolerance.Validated = true;
				}
				else
				{
					this.turnPointTolerance.Value = 0;
					this.turnPointTolerance.Validated = true;
				}
			}
			return this.turnPointTolerance.Value;
		}
	}
}
