/*
 * Holds four control points and evaluates the cubic Bernstein blend at t.
 */
using UnityEngine;

/// <summary>
/// 3次ベジェ曲線
/// </summary>
public class Bezier
{
	private Vector3 p0;
	private Vector3 p1;
	private Vector3 p2;
	private Vector3 p3;

	public Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		this.p0 = p0;
		this.p1 = p1;
		this.p2 = p2;
		this.p3 = p3;
	}

	// t : 0～1
	public Vector3 GetPointAtTime(float t)
	{
		float u = 1f - t;
		// t = 0 gives p0 and t = 1 gives p3; t = 0.5 weights the points 0.125, 0.375, 0.375,
		// 0.125.
		float b0 = u * u * u;
		float b1 = 3f * u * u * t;
		float b2 = 3f * u * t * t;
		float b3 = t * t * t;
		return new Vector3(
			p0.x * b0 + p1.x * b1 + p2.x * b2 + p3.x * b3,
			p0.y * b0 + p1.y * b1 + p2.y * b2 + p3.y * b3,
			p0.z * b0 + p1.z * b1 + p2.z * b2 + p3.z * b3);
	}
}
