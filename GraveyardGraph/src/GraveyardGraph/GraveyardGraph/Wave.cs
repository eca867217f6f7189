using System;
using System.Linq;

using Library2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace GraveyardGraph
{
    public class Wave : CircleCollidable
    {
        #region waveValues
        private bool _dead;

        public bool dead {
            get { return _dead; }
        }
        private float DEPTH = 15f;
        private float SIZE_LIMIT = 800f;//max size a wave can reach before destruction
        private float RADIUS_RESOLUTION = 0.75f;
        
        public const float DELTA = 0.15f;
        #endregion

        //waves are circleCollidable for now, but we could potentially make wave boundaries more complex
        public Wave(Vector2 center)
        {
            this.Center = center;
        }

        public override void CalculateNewVel(CircleCollidable that)
        {
            return;
        }

        public override void Draw(Rectangle drawArea, SpriteBatch sb, GameTime time)
        {
            sb.Draw(ArtFetcher.Circle, new Rectangle((int)Game1.CenterToUpperLeft(Center).X, (int)Game1.CenterToUpperLeft(Center).Y, 64, 64), Color.White);
        }

        /// <summary>
        /// The push falls as the ring grows; radius 0.1 gives ten times TILE_SIZE.
        /// </summary>
        public float getForce()
        {
            return Game1.TILE_SIZE / Radius;
        }

        public void update(GameTime dT)
        {
            // Grows 0.15 per millisecond, so one second adds 150 and a wave starting at radius 0
            // passes SIZE_LIMIT after about 5333 ms. dead is recomputed on every call.
            Radius += DELTA * (float)dT.ElapsedGameTime.TotalMilliseconds;
            //destroy it if it's too big
            if(Radius > SIZE_LIMIT)
            {
                _dead = true;
            }
            else
            {
                _dead = false;
            }
        }

        

        //additional functionality beyond Circle Collidable
        public override bool isCollidingWith(CircleCollidable that)
        {
            float dist = (that.Center - Center).Length();
            float radiiSum = Radius + that.Radius;
            // Hits only when the gap between the two edges is within ±DEPTH. With radii 100 and 16
            // the centres must be 101 to 131 apart, so a circle well inside the wave is not
            // touched.
            return dist <= (radiiSum + DEPTH) && dist >= (radiiSum - DEPTH);
        }

        public Texture2D makeMap(GraphicsDevice gd)
        {
            // Square just big enough for the ring; radius 100 gives 231. The offsets below stay
            // under 2 * (Radius + curDepth), which is at most width - 1.
            int width = (int)(2 * (DEPTH+Radius) + 1);
            Texture2D map = new Texture2D(gd, width, width);
            Color[] ColorMap = new Color[width * width];

            //get the current depth of the wave
            float curDepth = DEPTH * (1 - (Radius / SIZE_LIMIT));
            
            //inner wave radius that we're adding to
            float baseRad = Radius - curDepth;

            //go through circle, linewise, by distance from center, from inside to outside
            while (baseRad < Radius+curDepth)
            {
                // A ring thicker than its radius would start below zero. The start is raised to 0,
                // and stepping continues from there.
                if (baseRad < 0)
                {
                    baseRad = 0;
                }
                else
                {
                    // Angle step of about one pixel of arc at this radius. At baseRad 0 the step
                    // is infinite, so only theta 0 is drawn.
                    float inc = 1/baseRad;
                    for (float theta = 0; theta < 2 * Math.PI; theta += inc)
                    {
                        float cosT = (float)Math.Cos(theta);
                        float sinT = (float)Math.Sin(theta);

                        //our x's and y's are all situated this way
                        int xOffset = (int)(baseRad * cosT + Radius + curDepth);
                        int yOffset = (int)(baseRad * sinT + Radius + curDepth);

                        //this way less intense at the edges
                        float percentToOrigin = (baseRad - Radius) / curDepth;

                        //our color scales from 0 to 1 for blue, 0 to 1 for green
                        float blue = 0.5f + percentToOrigin * cosT / 2;
                        // percentToOrigin runs from -1 at the inner edge to 1 at the outer edge.
                        // Both channels are 0.5 mid-ring and swing toward the outward direction
                        // outside and against it inside.
                        float green = 0.5f + percentToOrigin * sinT / 2; 

                        ColorMap[(xOffset * width) + yOffset] = new Color(new Vector3(blue, green, 0));
                    }
                }

                baseRad += RADIUS_RESOLUTION;
            }

            // Pixels never written keep the all-zero default Color.
            map.SetData(ColorMap);
            return map;
        }
    }
}
