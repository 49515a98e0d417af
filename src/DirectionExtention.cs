/*
 * Converts Direction values to and from vectors and provides helpers for diagonals and opposites.
 * Every value other than NONE is treated as 1 to 8, one step per 45 degrees, going
 * counterclockwise from +x.
 */
using UnityEngine;

public static class DirectionExtention
{

	public static readonly Direction[] basicDirecitons = new Direction[]
	{
		Direction.U,
		Direction.R,
		Direction.L
	};

	public static readonly Direction[] advancedDirecitons = new Direction[]
	{
		Direction.U,
		Direction.UR,
		Direction.R,
		Direction.L,
		Direction.UL
	};

	public static Vector3 GetVector(this Direction direction, float length)
	{
		switch (direction)
		{
			case Direction.NONE: return Vector3.zero;
		}
		// Value 1 points along +x, and each step adds 45 degrees in the x-z plane; value 3 gives
		// 90 degrees, which is (0, 0, length).
		float angle = ((int)direction - 1) * 45 * Mathf.Deg2Rad;
		Vector3 dir = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
		return dir * length;
	}

	public static Direction FromVector(Vector3 vector)
	{
		if (vector == Vector3.zero)
		{
			return Direction.NONE;
		}
		// Vector3.Angle gives 0 to 180 degrees from +x; a negative y makes the cross product's z
		// positive, so the angle is mirrored into the 180 to 360 range.
		float angle = Vector3.Angle(vector, Vector3.right);
		if (Vector3.Cross(vector, Vector3.right).z > 0)
			angle = 360 - angle;

		// Truncation picks the 45-degree sector: (1, 1) gives 45 degrees and value 2, while (0,
		// -1) gives 270 degrees and value 7.
		return (Direction)((int)(angle / 45) + 1);
	}

	public static bool IsDiagonal(this Direction direction)
	{
		return direction == Direction.UL || direction == Direction.UR || direction == Direction.DL || direction == Direction.DR;
	}

	public static bool IsPartOf(this Direction part, Direction other)
    {
		// True only when other is diagonal and part is one of its two straight components.
		switch(other)
        {
			case Direction.DL: return (part == Direction.D || part == Direction.L);
			case Direction.DR: return (part == Direction.D || part == Direction.R);
			case Direction.UL: return (part == Direction.U || part == Direction.L);
			case Direction.UR: return (part == Direction.U || part == Direction.R);
			default: return false;
        }
    }

	public static Direction Opposite(this Direction direction)
	{
		switch (direction)
		{
			case Direction.NONE: 
				return Direction.NONE;
		}
		// Adding 4 steps makes a half turn, and values above 8 wrap around; 6 becomes 10, which
		// wraps to 2.
		int op = (int)direction;
		op += 4;
		if(op > 8)
		{
			op -= 8;
		}
		return (Direction)op;
	}
}
