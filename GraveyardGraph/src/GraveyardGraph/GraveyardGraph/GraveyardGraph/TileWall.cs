/*
 * Draws one '#' map cell as seaweed pieces chosen by which of its four neighbours are also walls.
 * CalculateGraphics, run by the constructor, packs the neighbours into a 4-bit mask (above 8, left
 * 4, right 2, below 1) and classifies it into a TileGraphic. Draw then uses both the class and the
 * mask to pick textures, quarter-turn rotations and layer depths, and draws every piece centred on
 * the cell. Map.LoadMap creates one per wall cell, passing the characters around it; the
 * neighbours are fixed unless CalculateGraphics is called again.
 */
using Library2D;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

//Microsoft also provided a number of useful utilities as C# Classes.
using System;
using System.Collections.Generic;

namespace GraveyardGraph
{
    public class TileWall : Drawable
    {
        public enum TileGraphic {
            TCap,
            BCap,
            I,
            L,
            T,
            X
        }

        /// <summary>
        /// The six tables are disjoint and together cover masks 1 to 15 exactly once. A mask of 0
        /// appears in none, so a wall with no wall neighbours keeps Tile at its default TCap, and
        /// Draw adds no pieces for it.
        /// </summary>
        public static readonly int[] tcapNeighborCase = { 0b0001, 0b0010};
        public static readonly int[] bcapNeighborCase = { 0b0100, 0b1000};
        public static readonly int[] lNeighborCase = { 0b0011, 0b0101, 0b1010, 0b1100 };
        public static readonly int[] iNeighborCase = { 0b0110, 0b1001 };
        public static readonly int[] tNeighborCase = { 0b0111, 0b1011, 0b1101, 0b1110 };
        public static readonly int[] xNeighborCase = { 0b1111 };

        private Vector2 _center = Vector2.Zero;
        
        public Vector2 Center
        {
            get { return new Vector2(_center.X, _center.Y); }
            set { _center = value; }
        }
        
        private TileGraphic _tile;
        public TileGraphic Tile
        {
            get { return _tile; }
            set { _tile = value; }
        }
        /// <summary>
        /// Neighbour bit mask from CalculateGraphics; Draw needs it as well as Tile to orient the
        /// pieces.
        /// </summary>
        private int neighborCase;

        /// <summary>
        /// Rotation step: Draw multiplies it by 0 or 1 for an unrotated or quarter-turned piece.
        /// </summary>
        public const float HALF_PI = MathHelper.PiOver2;
        /// <summary>
        /// Passed as the SpriteBatch layer depth, which orders pieces only when the batch is begun
        /// with a depth-sorting mode; horizontal pieces sit at 0.2 and vertical ones at 0.4.
        /// </summary>
        public const float HORIZ_DEPTH = 0.2f; // how 'far back' the thing is (1.0 = most-back). Used for sorting.
        public const float VERT_DEPTH = 0.4f; //two different #s because two different things. Should be the same tho
        
        public TileWall(Vector2 center, char above, char below, char left, char right)
        {
            _center = center;
            CalculateGraphics(above, below, left, right);
        }

        /// <summary>
        /// The three lists are index-aligned, so each branch must add one rotation and one depth
        /// for every texture it adds.
        /// </summary>
        public void Draw(SpriteBatch sb)
        {
            List<Texture2D> textures = new List<Texture2D>();
            List<int> intRotations = new List<int>();
            List<float> depths  = new List<float>();

            
            switch (Tile)
            {
                case TileGraphic.I:
                    textures.Add(ArtFetcher.SeaweedI);
                    if (neighborCase == 0b0110) //based on picture for the case
                    {
                        intRotations.Add(1);
                        depths.Add(HORIZ_DEPTH);
                    }
                    else
                    {
                        intRotations.Add(0);
                        depths.Add(VERT_DEPTH);
                    }
                    break; 
                case TileGraphic.TCap:
                case TileGraphic.BCap:
                case TileGraphic.L:
                    // TCap, BCap and L tiles are drawn as one cap per set bit: above gives an
                    // upright BCap, left a rotated TCap, right a rotated BCap and below an upright
                    // TCap. Example: L mask 0b1010 (above, right) draws an upright BCap plus a
                    // rotated BCap.
                    if ((neighborCase & 0b1000) > 0) //lengthwide 
                    {
                        textures.Add(ArtFetcher.SeaweedBCap);
                        intRotations.Add(0); //just for consistency(for readability sake?)
                        depths.Add(VERT_DEPTH);
                    }
                    if ((neighborCase & 0b0100) > 0) //widthlong
                    {
                        textures.Add(ArtFetcher.SeaweedTCap);
                        intRotations.Add(1);
                        depths.Add(HORIZ_DEPTH);
                    }
                    if ((neighborCase & 0b0010) > 0) //widthlong
                    {
                        textures.Add(ArtFetcher.SeaweedBCap);
                        intRotations.Add(1); //rotate
                        depths.Add(HORIZ_DEPTH);
                    }
                    if ((neighborCase & 0b0001) > 0) //lengthwide
                    {
                        textures.Add(ArtFetcher.SeaweedTCap);
                        intRotations.Add(0); //consistency
                        depths.Add(VERT_DEPTH);
                    }
                    break;
                case TileGraphic.T:
                    //always draw the I
                    textures.Add(ArtFetcher.SeaweedI);
                    
                    //cheeky way to cause the rest of the if statements to only fire on the ends
                    int remainder = neighborCase;

                    if ((neighborCase & 0b0110) == 0b0110) //I vertical
                    {
                        intRotations.Add(1);//rotate
                        depths.Add(HORIZ_DEPTH);
                        remainder -= 0b0110;
                    }
                    else //I horizontal
                    {
                        intRotations.Add(0);
                        depths.Add(VERT_DEPTH);
                        remainder -= 0b1001;
                    }

                    if ((remainder & 0b1000) > 0) //lengthwide 
                    {
                        textures.Add(ArtFetcher.SeaweedBCap);
                        intRotations.Add(0); //just for consistency(for readability sake?)
                        depths.Add(VERT_DEPTH);
                    }
                    if ((remainder & 0b0100) > 0) //widthlong
                    {
                        textures.Add(ArtFetcher.SeaweedTCap);
                        intRotations.Add(1);
                        depths.Add(HORIZ_DEPTH);
                    }
                    if ((remainder & 0b0010) > 0) //widthlong
                    {
                        textures.Add(ArtFetcher.SeaweedBCap);
                        intRotations.Add(1); //rotate
                        depths.Add(HORIZ_DEPTH);
                    }
                    if ((remainder & 0b0001) > 0) //lengthwide
                    {
                        textures.Add(ArtFetcher.SeaweedTCap);
                        intRotations.Add(0); //consistency
                        depths.Add(VERT_DEPTH);
                    }
                    break;
                case TileGraphic.X:
                    textures.Add(ArtFetcher.SeaweedI);
                    intRotations.Add(0); //lengthwide
                    depths.Add(VERT_DEPTH);
                    textures.Add(ArtFetcher.SeaweedI);
                    intRotations.Add(1); //widthlong
                    depths.Add(HORIZ_DEPTH);
                    break;
            }

            for(int i = 0;i<textures.Count; i++)
            {
                // Origin (32, 32) is in source texture pixels, so that texture point lands on
                // Center and every piece rotates around it.
                sb.Draw(textures[i], new Rectangle((int)Center.X, (int)Center.Y, Game1.TILE_SIZE, Game1.TILE_SIZE), null, Color.White, intRotations[i] * HALF_PI, new Vector2(32, 32), SpriteEffects.None, depths[i]);
            }
        }

        /// <summary>
        /// Public, so the tile can be reclassified if its neighbours change; the mask is rebuilt
        /// from zero each time. Because the tables are disjoint, the order of the checks does not
        /// affect the result.
        /// </summary>
        public void CalculateGraphics(char above, char below, char left, char right)
        {

            neighborCase = 0;
            if (above == '#')       { neighborCase += 0b1000; }
            if (left == '#')        { neighborCase += 0b0100; }
            if (right == '#')       { neighborCase += 0b0010; }
            if (below == '#')       { neighborCase += 0b0001; }

            if(Array.IndexOf(tcapNeighborCase, neighborCase) != -1)
            {
                Tile = TileGraphic.TCap;
            } else if(Array.IndexOf(bcapNeighborCase, neighborCase) != -1)
            {
                Tile = TileGraphic.BCap;
            } else if(Array.IndexOf(lNeighborCase, neighborCase) != -1)
            {
                Tile = TileGraphic.L;
            } else if(Array.IndexOf(iNeighborCase, neighborCase) != -1)
            {
                Tile = TileGraphic.I;
            } else if(Array.IndexOf(tNeighborCase, neighborCase) != -1)
            {
                Tile = TileGraphic.T;
            } else if(Array.IndexOf(xNeighborCase, neighborCase) != -1)
            {
                Tile = TileGraphic.X;
            }
        }
        

    }
}
