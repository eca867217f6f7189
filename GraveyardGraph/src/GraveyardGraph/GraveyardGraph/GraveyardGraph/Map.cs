/*
 * Builds a level from a text file under Content/Maps, where each non-empty line is a row and each
 * character a cell: 'p' places the player, 'g' the goal and '#' a wall. Cell (column j, row i)
 * covers a TILE_SIZE square starting at MAP_START, and the player, goal and wall tiles sit at the
 * centre of their cell. Besides a drawable TileWall for each '#', LoadMap scans the edge between
 * every pair of neighbouring rows and columns and merges runs of wall/open boundaries into single
 * ColliderWall segments whose direction encodes which side the wall is on. It then records the
 * map's size and places the four wave generators just outside its corners. The private constructor
 * leaves LoadMap as the only way to get a Map.
 */
using Library2D;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using System.Collections.Generic;
using System.IO;

namespace GraveyardGraph
{
    public class Map
    {

        /// <summary>
        /// Stays null if the file has no 'p'; with several, the last one read in row-major order
        /// wins. Goal works the same way with 'g'.
        /// </summary>
        private Player _player;

        public Player Player
        {
            get { return _player; }
            set { _player = value; }
        }
        private Goal _goal;

        public Goal Goal
        {
            get { return _goal; }
            set { _goal = value; }
        }
        /// <summary>
        /// One entry per '#' cell, added in row-major order.
        /// </summary>
        private List<TileWall> _tileWalls = new List<TileWall>();

        public List<TileWall> TileWalls
        {
            get { return _tileWalls;}
        }
        /// <summary>
        /// Horizontal segments are added first, row by row, and vertical ones after them, column by
        /// column.
        /// </summary>
        private List<ColliderWall> _colliderWalls = new List<ColliderWall>();

        public List<ColliderWall> ColliderWalls
        {
            get{ return _colliderWalls;}
        }

        // sizes (or distances from one side to another)
        public int height;
        /// <summary>
        /// Height is the row count times TILE_SIZE, and width is the first row's length times
        /// TILE_SIZE, both set by LoadMap.
        /// </summary>
        public int width;

        // wavegens
        public WaveGenerator TopLWaveGen;
        public WaveGenerator TopRWaveGen;
        public WaveGenerator BotLWaveGen;
        public WaveGenerator BotRWaveGen;

        /// <summary>
        /// Cell (j, i) spans MAP_START + TILE_SIZE * (j, i) to MAP_START + TILE_SIZE * (j + 1, i +
        /// 1).
        /// </summary>
        public static readonly Vector2 MAP_START = new Vector2(64, 64); //where the top-left corner first block of the Map goes.
        /// <summary>
        /// LoadMap adds this directly to positions in the same units as MAP_START rather than
        /// multiplying it by TILE_SIZE.
        /// </summary>
        public static readonly int WAVEGEN_OFFSET = 2; //how many square units they are outside the board

        private Map() { }

        public static Map LoadMap(string filename)
        {
            Map newMap = new Map();

            List<char[]> tempMapData = new List<char[]>();
            StreamReader sr = new StreamReader(TitleContainer.OpenStream("Content/Maps/" + filename));
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                

                //temporary: used to skip ahead if there are blank lines
                 if (line == "")
                {
                    continue;
                }
               
                // Blank lines are dropped, so row index i counts only kept lines and a blank line
                // in the file leaves no gap in the grid.
                tempMapData.Add(line.ToCharArray());
            }
            char[][] mapData = tempMapData.ToArray();

            for (int i = 0; i < mapData.Length; i++)
            {
                // -1 means no boundary run is open. Otherwise it holds the column where the
                // current run along the edge below row i began.
                int segmentStart = -1;
                for (int j = 0; j < mapData[i].Length; j++)
                {
                    switch (mapData[i][j])
                    {
                        case ' ':
                            break;

                        case 'p':
                            // The +0.5 puts the player at the cell centre; for example, cell (2,
                            // 1) maps to MAP_START + TILE_SIZE * (2.5, 1.5).
                            newMap.Player = new Player(Map.MAP_START + Game1.TILE_SIZE * new Vector2(j + 0.5f, i + 0.5f));
                            break;

                        case 'g':
                            newMap.Goal = new Goal(Map.MAP_START + Game1.TILE_SIZE * new Vector2(j + 0.5f, i + 0.5f));
                            break;

                        case '#':
                            // Neighbours outside the grid stay ' ', so the map edge counts as open
                            // space when choosing the tile graphic.
                            char above = ' ';
                            char below = ' ';
                            char left = ' ';
                            char right = ' ';
                            if (i > 0)
                            {
                                above = mapData[i - 1][j];
                            }
                            if (i < mapData.Length - 1)
                            {
                                below = mapData[i + 1][j];
                            }
                            if (j > 0)
                            {
                                left = mapData[i][j - 1];
                            }
                            if (j < mapData[i].Length - 1)
                            {
                                right = mapData[i][j + 1];
                            }
                            Vector2 center = Map.MAP_START + Game1.TILE_SIZE * new Vector2(j + 0.5f, i + 0.5f);
                            TileWall toAdd = new TileWall(center, above, below, left, right);
                            newMap.TileWalls.Add(toAdd);
                            break;
                        default:
                            break;
                    }
                    
                    
                    // A boundary exists at column j when exactly one of cell (j, i) and the cell
                    // below it is a wall, and consecutive boundary columns merge into one segment
                    // along y = i + 1. Example: row i "##  " over row i+1 "    " opens the run at
                    // j = 0 and closes it at j = 2, giving tile points (0, i+1) to (2, i+1).
                    if (i < mapData.Length - 1)
                    {
                        bool wallAbove = mapData[i][j] == '#';
                        bool wallBelow = mapData[i + 1][j] == '#';

                        if (wallAbove != wallBelow)
                        {
                            if (segmentStart == -1)
                            {
                                segmentStart = j;
                            }
                        }
                        else
                        {
                            if (segmentStart != -1)
                            {
                                Vector2 start = Map.MAP_START + Game1.TILE_SIZE * new Vector2(segmentStart, i + 1);
                                Vector2 end = Map.MAP_START + Game1.TILE_SIZE * new Vector2(j, i + 1);

                                // The run's last column is j - 1, which is at least 0 here because
                                // the run opened at an earlier column. With the wall above, the
                                // segment runs left to right; with the wall below, it is swapped
                                // to run right to left. Either way, with y growing downward, the
                                // wall lies on the left of the direction of travel.
                                if (mapData[i + 1][j - 1] == '#')
                                {
                                    Vector2 temp = end;
                                    end = start;
                                    start = temp;
                                }
                            
                                ColliderWall toAdd = new ColliderWall(start, end);
                                newMap.ColliderWalls.Add(toAdd);

                                segmentStart = -1;
                            }
                        }
                    }
                }
                // A run still open at the end of the row is closed at x = row length, ordered left
                // to right.
                if (segmentStart != -1)
                {
                    Vector2 start = Map.MAP_START + Game1.TILE_SIZE * new Vector2(segmentStart, i + 1);
                    Vector2 end = Map.MAP_START + Game1.TILE_SIZE * new Vector2(mapData[i].Length, i + 1);
                    ColliderWall toAdd = new ColliderWall(start, end);
                    newMap.ColliderWalls.Add(toAdd);

                    segmentStart = -1;
                }
            }

            // Compares column j with column j + 1 on every row; the boundary lies on x = j + 1.
            // Columns are bounded by the first row's length.
            for (int j = 0; j < mapData[0].Length - 1; j++)
            {
                int segmentStart = -1;
                for (int i = 0; i < mapData.Length; i++)
                {
                    bool wallLeft = mapData[i][j] == '#';
                    bool wallRight = mapData[i][j + 1] == '#';

                    if (wallLeft != wallRight)
                    {
                        if (segmentStart == -1)
                        {
                            segmentStart = i;
                        }
                    }
                    else
                    {
                        if (segmentStart != -1)
                        {
                            Vector2 start = Map.MAP_START + Game1.TILE_SIZE * new Vector2(j + 1, segmentStart);
                            Vector2 end = Map.MAP_START + Game1.TILE_SIZE * new Vector2(j + 1, i);

                            // Segments start top to bottom, which puts a wall on the right to the
                            // left of travel. When the wall is in the left column instead, start
                            // and end are swapped so it runs bottom to top, keeping the same
                            // wall-on-the-left rule as the horizontal pass.
                            if (mapData[i - 1][j + 1] != '#')
                            {
                                Vector2 temp = end;
                                end = start;
                                start = temp;
                            }

                            ColliderWall toAdd = new ColliderWall(start, end);
                            newMap.ColliderWalls.Add(toAdd);

                            segmentStart = -1;
                        }
                    }
                }
                // A run reaching the last row is closed at y = row count, ordered top to bottom.
                if (segmentStart != -1)
                {
                    Vector2 start = Map.MAP_START + Game1.TILE_SIZE * new Vector2(j + 1, segmentStart);
                    Vector2 end = Map.MAP_START + Game1.TILE_SIZE * new Vector2(j + 1, mapData.Length);
                    ColliderWall toAdd = new ColliderWall(start, end);
                    newMap.ColliderWalls.Add(toAdd);

                    segmentStart = -1;
                }

            }

            // calc map lengths
            newMap.height = mapData.Length * Game1.TILE_SIZE;
            // Measured from the first row alone.
            newMap.width = mapData[0].Length * Game1.TILE_SIZE;
            // wavegen calcs
	        newMap.TopLWaveGen = new WaveGenerator(Map.MAP_START - new Vector2(WAVEGEN_OFFSET),                                        ArtFetcher.WaveGenerator);
            // Each generator is offset outward from its map corner on both axes by WAVEGEN_OFFSET.
            newMap.TopRWaveGen = new WaveGenerator(Map.MAP_START + new Vector2(newMap.width + WAVEGEN_OFFSET, -1 * WAVEGEN_OFFSET),    ArtFetcher.WaveGeneratorP);
            newMap.BotLWaveGen = new WaveGenerator(Map.MAP_START + new Vector2(-1 * WAVEGEN_OFFSET, newMap.height + WAVEGEN_OFFSET),   ArtFetcher.WaveGeneratorZ);
            newMap.BotRWaveGen = new WaveGenerator(Map.MAP_START + new Vector2(newMap.width + WAVEGEN_OFFSET, newMap.height + WAVEGEN_OFFSET),    ArtFetcher.WaveGeneratorM);

            return newMap;



        }
        
    }
}
