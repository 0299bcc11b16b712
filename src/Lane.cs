/*
 * Draws one lane as a 200-unit GL line centred on GraphFollower, running 100 units back and 100
 * forward along its forward axis.
 */
using UnityEngine;
using System.Collections.Generic;

public class Lane
{
    public Lane(int laneId, float x)
    {
        LaneId = laneId;
        X = x;
    }

    public int LaneId
    {
        get;
        protected set;
    }

    public float X
    {
        get;
        protected set;
    }

    public void Draw()
    {
        List<Vector3> linePositions = new List<Vector3>();

        // Lane X is multiplied by 10 for the sideways world offset, so X 0.5 sits 5 units to the
        // right.
        linePositions.Add(GraphFollower.Instance.transform.position + GraphFollower.Instance.transform.right * X * 10f - GraphFollower.Instance.transform.forward * 100f);
        linePositions.Add(GraphFollower.Instance.transform.position + GraphFollower.Instance.transform.right * X * 10f + GraphFollower.Instance.transform.forward * 100f);

        GameSystem.LineMaterialGL.SetPass(0);
        GL.Begin(GL.LINES);
        for (int i = 0; i < linePositions.Count - 1; i++)
        {
            GL.Vertex(linePositions[i].WithY(-0.7f));
            GL.Vertex(linePositions[i + 1].WithY(-0.7f));
        }
        GL.End();
    }
}
