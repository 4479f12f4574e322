/*
 * Orders points by their angle around an origin, for use with a sort. When two points have the
 * same angle, their distance from the origin decides.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClockwiseComparer : IComparer<Vector2>
{
	private Vector2 m_Origin;
	
	public ClockwiseComparer (Vector2 origin)
	{
		m_Origin = origin;
	}
	
	public Vector2 origin{
		get { return m_Origin; }
		set { m_Origin = value; }
	}
	
	public int Compare( Vector2 first, Vector2 second)
	{
		return IsClockwise(first, second, m_Origin);
	}
	
	public static int IsClockwise(Vector2 first,
	                              Vector2 second,
	                              Vector2 origin)
	{
		if( first == second )
		{
			return 0;
		}
		
		Vector2 firstOffset = first - origin;
		Vector2 secondOffset = second - origin;
		
		// Atan2(x, y) measures the angle from +y toward +x, so ascending order runs clockwise
		// starting from straight down; e.g. offset (0,1) gives 0 and (1,0) gives π/2, so (0,1)
		// sorts first.
		float angleToFirst = Mathf.Atan2(firstOffset.x, firstOffset.y);
		float angleToSecond = Mathf.Atan2(secondOffset.x, secondOffset.y);
		
		if(angleToFirst < angleToSecond)
			return -1;
		
		if(angleToFirst > angleToSecond)
			return 1;
		
		// With equal angles the nearer point sorts first; at equal distance this returns 1, not 0,
		// for distinct points.
		return (firstOffset.sqrMagnitude < secondOffset.sqrMagnitude) ? -1 : 1;
	}
}
