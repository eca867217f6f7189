/*
 * Runs a Player against ColliderWalls using the same per-frame stepping that Game1 uses, then
 * checks where it stops and how its velocity turns. Test parallelization is disabled for the whole
 * assembly.
 */
using System.Collections.Generic;
using GraveyardGraph;
using Library2D;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WallTests
{
    // one frame of Game1's motion: attempt the velocity, step until it is spent
    static void Move(Player player, List<ColliderWall> walls)
    {
        player.AttemptedMotion = player.Velocity;
        // No circle colliders are passed. The loop stops only when MoveAStep returns false.
        while (player.MoveAStep<ColliderWall, CircleCollidable>(walls, new List<CircleCollidable>()))
        {
        }
    }

    [Fact]
    public void ACircleMovingIntoAWallEndsTouchingItReboundsAndSlides()
    {
        // floor below the wall y = 100
        List<ColliderWall> walls = new List<ColliderWall> { new ColliderWall(new Vector2(0, 100), new Vector2(200, 100)) };
        // Moving (3, -5) from 18 below the wall would reach y 113. The asserts expect the centre
        // to stop at 116, 16 from the wall, with X still advancing 3 and the Y velocity flipped to
        // +5.
        Player player = new Player(new Vector2(100, 118));
        player.Velocity = new Vector2(3, -5);

        Move(player, walls);

        Assert.Equal(103, player.Center.X, 3);
        Assert.Equal(116, player.Center.Y, 3);
        Assert.Equal(3, player.Velocity.X, 3);
        Assert.Equal(5, player.Velocity.Y, 3);
    }

    [Fact]
    public void ACircleBehindAWallIsNotMoved()
    {
        List<ColliderWall> walls = new List<ColliderWall> { new ColliderWall(new Vector2(0, 100), new Vector2(200, 100)) };
        // The wall's normal (0, 200) points to +y, so y 95 is behind it and the player moves
        // freely to 93.
        Player player = new Player(new Vector2(100, 95));
        player.Velocity = new Vector2(0, -2);

        Move(player, walls);

        Assert.Equal(new Vector2(100, 93), player.Center);
        Assert.Equal(new Vector2(0, -2), player.Velocity);
    }

    [Fact]
    public void ACircleAtAConvexCornerTouchesTheCornerPoint()
    {
        // a block of seaweed up and left of the corner (100, 100)
        List<ColliderWall> walls = new List<ColliderWall>
        {
            new ColliderWall(new Vector2(0, 100), new Vector2(100, 100)),
            new ColliderWall(new Vector2(100, 100), new Vector2(100, 0))
        };
        // Seven frames of (-3, -3) would reach (109, 109), about 12.7 from the corner. The asserts
        // expect the player held 16 from the corner point on the diagonal, with both velocity
        // components reversed.
        Player player = new Player(new Vector2(130, 130));
        player.Velocity = new Vector2(-3, -3);

        for (int frame = 0; frame < 7; frame++)
        {
            Move(player, walls);
        }

        Assert.Equal(16, (player.Center - new Vector2(100, 100)).Length(), 3);
        Assert.Equal(player.Center.X, player.Center.Y, 3);
        Assert.Equal(3, player.Velocity.X, 3);
        Assert.Equal(3, player.Velocity.Y, 3);
    }
}
