/*
 * Checks waves: a generator spawns a wave at its own centre, the wave grows by Wave.DELTA per
 * elapsed millisecond and dies past a size limit, it hits the player only in a band at its edge
 * and pushes it outward, and the push is capped. The player wins by touching the goal. Each test
 * first initializes SoundFetcher from the Content folder.
 */
using System;
using GraveyardGraph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

public class WaveTests
{
    public WaveTests()
    {
        SoundFetcher.Initialize(new ContentManager(new GameServiceContainer(), "Content"));
    }

    /// <summary>
    /// Only the elapsed time is set, and the total time stays zero.
    /// </summary>
    static GameTime Elapsed(double milliseconds)
    {
        return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
    }

    [Fact]
    public void AGeneratorMakesAWaveAtItselfThatGrowsAndDiesPastItsSizeLimit()
    {
        WaveGenerator generator = new WaveGenerator(new Vector2(62, 62), null);

        Wave wave = generator.MakeWave();
        Assert.Equal(generator.Center, wave.Center);

        float radius = wave.Radius;
        // Growth of 5300 ms leaves the wave alive, and 50 ms more kills it.
        wave.update(Elapsed(5300));
        Assert.Equal(radius + Wave.DELTA * 5300, wave.Radius, 3);
        Assert.False(wave.dead);

        wave.update(Elapsed(50));
        Assert.True(wave.dead);
    }

    [Fact]
    public void AWaveTouchesThePlayerOnlyInsideItsRingAndPushesItAwayFromItsCentre()
    {
        Wave wave = new Wave(new Vector2(100, 100));
        wave.Radius = 100;
        // This is a unit vector, since 0.6² + 0.8² = 1. The centre distances 100 and 132 lie 16
        // either side of 116, which is the only one expected inside the band.
        Vector2 away = new Vector2(-0.6f, 0.8f);

        // the ring band: the player's edge within 15 of the wave's
        Assert.False(wave.isCollidingWith(new Player(wave.Center + 100 * away)));
        Assert.False(wave.isCollidingWith(new Player(wave.Center + 132 * away)));
        Player player = new Player(wave.Center + 116 * away);
        Assert.True(wave.isCollidingWith(player));

        // The expected velocity is getForce times the unit direction away from the wave centre.
        player.CalculateNewVel(wave);
        Assert.Equal(wave.getForce() * away.X, player.Velocity.X, 4);
        Assert.Equal(wave.getForce() * away.Y, player.Velocity.Y, 4);
    }

    [Fact]
    public void AStrongPushLeavesThePlayerAtTheSpeedCap()
    {
        Wave wave = new Wave(new Vector2(100, 100));
        // A tiny radius with the player 20 straight below makes the push purely vertical, and its
        // length is expected to be cut to 150.
        wave.Radius = 0.1f;
        Player player = new Player(new Vector2(100, 120));

        player.CalculateNewVel(wave);

        Assert.Equal(150, player.Velocity.Length(), 3);
        Assert.Equal(0, player.Velocity.X, 3);
    }

    [Fact]
    public void ThePlayerWinsWhenItTouchesTheFish()
    {
        Map map = Map.LoadMap("TestMap.txt");
        Assert.False(map.Player.isCollidingWith(map.Goal));

        // A player one player-radius from the goal's centre counts as touching it.
        map.Player.Center = map.Goal.Center + new Vector2(map.Player.Radius, 0);
        Assert.True(map.Player.isCollidingWith(map.Goal));
    }
}
