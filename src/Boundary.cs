/*
 * Plain holder for a 2D rectangle's min and max corners, zero by default.
 */
using UnityEngine;

public class Boundary
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
