/*
 * Checks Map.LoadMap against Content/Maps/TestMap.txt, whose rows the helpers read directly so
 * that expected positions come from the same text the loader parses. At and CentreOf convert
 * between world points and characters through Map.MAP_START and Game1.TILE_SIZE. A theory test
 * checks how TileWall picks its graphic from four neighbours.
 */
using System;
using System.IO;
using System.Linq;
using GraveyardGraph;
using Microsoft.Xna.Framework;
using Xunit;

public class MapTests
{
    static readonly string[] rows = File.ReadAllLines("Content/Maps/TestMap.txt");

    /// <summary>
    /// Removes the map origin, divides by the tile size and floors to a row and column.
    /// </summary>
    static char At(Vector2 point)
    {
        Vector2 cell = (point - Map.MAP_START) / Game1.TILE_SIZE;
        return rows[(int)Math.Floor(cell.Y)][(int)Math.Floor(cell.X)];
    }

    static Vector2 CentreOf(char c)
    {
        // Finds the first row containing c and its first column there. The 0.5 offsets centre the
        // point in that tile.
        int row = Array.FindIndex(rows, r => r.Contains(c));
        return Map.MAP_START + Game1.TILE_SIZE * new Vector2(rows[row].IndexOf(c) + 0.5f, row + 0.5f);
    }

    [Fact]
    public void LoadMapPlacesThePiecesAndWallsInTheSeaweed()
    {
        Map map = Map.LoadMap("TestMap.txt");

        Assert.Equal(CentreOf('p'), map.Player.Center);
        Assert.Equal(CentreOf('g'), map.Goal.Center);
        Assert.Equal(rows[0].Length * Game1.TILE_SIZE, map.width);
        Assert.Equal(rows.Length * Game1.TILE_SIZE, map.height);

        Assert.Equal(rows.Sum(r => r.Count(c => c == '#')), map.TileWalls.Count);
        Assert.All(map.TileWalls, t => Assert.Equal('#', At(t.Center)));

        // every side between floor and seaweed is walled, with the open side toward the floor
        int sides = 0;
        // Counts adjacent cell pairs where exactly one cell is '#'. Only right and down neighbours
        // are checked, so each shared side is counted once.
        for (int i = 0; i < rows.Length; i++)
        {
            for (int j = 0; j < rows[i].Length; j++)
            {
                if (j + 1 < rows[i].Length && (rows[i][j] == '#') != (rows[i][j + 1] == '#')) { sides++; }
                if (i + 1 < rows.Length && (rows[i][j] == '#') != (rows[i + 1][j] == '#')) { sides++; }
            }
        }
        // Each side is one tile long, so the wall lengths must sum to sides * TILE_SIZE, however
        // the loader merges sides into walls.
        Assert.Equal(sides * Game1.TILE_SIZE, map.ColliderWalls.Sum(w => (w.B - w.A).Length()));
        foreach (ColliderWall wall in map.ColliderWalls)
        {
            Vector2 middle = (wall.A + wall.B) / 2;
            Vector2 normal = Vector2.Normalize(new Vector2(-(wall.B - wall.A).Y, (wall.B - wall.A).X));
            // Probes 8 units along the unit normal from each wall's middle: the open side must be
            // non-'#' and the back must be '#'.
            Assert.NotEqual('#', At(middle + 8 * normal));
            Assert.Equal('#', At(middle - 8 * normal));
        }

        Vector2 size = new Vector2(map.width, map.height);
        // Each wave generator must lie within twice WAVEGEN_OFFSET of its corner of the map
        // rectangle.
        Assert.InRange((map.TopLWaveGen.Center - Map.MAP_START).Length(), 0, 2 * Map.WAVEGEN_OFFSET);
        Assert.InRange((map.TopRWaveGen.Center - Map.MAP_START - size * Vector2.UnitX).Length(), 0, 2 * Map.WAVEGEN_OFFSET);
        Assert.InRange((map.BotLWaveGen.Center - Map.MAP_START - size * Vector2.UnitY).Length(), 0, 2 * Map.WAVEGEN_OFFSET);
        Assert.InRange((map.BotRWaveGen.Center - Map.MAP_START - size).Length(), 0, 2 * Map.WAVEGEN_OFFSET);
    }

    [Theory]
    [InlineData(' ', '#', ' ', ' ', TileWall.TileGraphic.TCap)]
    [InlineData('#', ' ', ' ', ' ', TileWall.TileGraphic.BCap)]
    [InlineData('#', '#', ' ', ' ', TileWall.TileGraphic.I)]
    [InlineData('#', ' ', '#', ' ', TileWall.TileGraphic.L)]
    [InlineData('#', '#', ' ', '#', TileWall.TileGraphic.T)]
    [InlineData('#', '#', '#', '#', TileWall.TileGraphic.X)]
    public void CalculateGraphicsPicksTheTileFromTheNeighbours(char above, char below, char left, char right, TileWall.TileGraphic tile)
    {
        Assert.Equal(tile, new TileWall(Vector2.Zero, above, below, left, right).Tile);
    }
}
