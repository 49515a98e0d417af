/*
 * Checks the Direction helpers without loading a level: reading a vector as one of eight
 * directions, turning a direction around, and testing which axis directions make up a diagonal.
 */
using UnityEngine;
using Xunit;

public class DirectionTests
{
    [Fact]
    public void FromVectorReadsEachOfTheEightDirections()
    {
        // A zero vector has no direction. The others go round counterclockwise from the right in
        // 45 degree steps in the x, y plane.
        Assert.Equal(Direction.NONE, DirectionExtention.FromVector(Vector3.zero));
        Assert.Equal(Direction.R, DirectionExtention.FromVector(new Vector3(1, 0, 0)));
        Assert.Equal(Direction.UR, DirectionExtention.FromVector(new Vector3(1, 1, 0)));
        Assert.Equal(Direction.U, DirectionExtention.FromVector(new Vector3(0, 1, 0)));
        Assert.Equal(Direction.UL, DirectionExtention.FromVector(new Vector3(-1, 1, 0)));
        Assert.Equal(Direction.L, DirectionExtention.FromVector(new Vector3(-1, 0, 0)));
        Assert.Equal(Direction.DL, DirectionExtention.FromVector(new Vector3(-1, -1, 0)));
        Assert.Equal(Direction.D, DirectionExtention.FromVector(new Vector3(0, -1, 0)));
        Assert.Equal(Direction.DR, DirectionExtention.FromVector(new Vector3(1, -1, 0)));
    }

    [Fact]
    public void OppositeTurnsHalfwayRoundAndWraps()
    {
        Assert.Equal(Direction.D, Direction.U.Opposite());
        Assert.Equal(Direction.R, Direction.L.Opposite());
        Assert.Equal(Direction.DR, Direction.UL.Opposite());
        // DR turns into UL, going past the end of the order back to its start, and NONE stays
        // NONE.
        Assert.Equal(Direction.UL, Direction.DR.Opposite());
        Assert.Equal(Direction.NONE, Direction.NONE.Opposite());
    }

    [Fact]
    public void IsPartOfTakesOnlyTheTwoAxesOfADiagonal()
    {
        Assert.True(Direction.U.IsPartOf(Direction.UR));
        Assert.True(Direction.R.IsPartOf(Direction.UR));
        Assert.False(Direction.L.IsPartOf(Direction.UR));
        Assert.True(Direction.D.IsPartOf(Direction.DL));
        // A direction is not part of itself, even an axis one.
        Assert.False(Direction.U.IsPartOf(Direction.U));
    }
}
