/*
 * Models the player as a circle of radius 16 whose velocity changes only when a wave pushes it.
 * CalculateNewVel adds a push away from a wave's centre, scaled by that wave's force, and caps the
 * speed at 150. Draw shows the animated jelly in a 64-pixel box centred on the player.
 */
using System;

using Library2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace GraveyardGraph
{
    public class Player : CircleCollidable
    {
        public Player(Vector2 center)
        {
            Center = center;
            Radius = 16;
        }

        //calculate a new velocity
        public override void CalculateNewVel(CircleCollidable that)
        {
            if (that.GetType() == typeof(Wave))
            {
                Wave wave = (Wave)that;

                Vector2 difVector = Center - wave.Center;
                difVector.Normalize();
                Velocity += difVector * wave.getForce();
                // Example of the cap: a velocity of (200, 0) becomes (150, 0), while (120, 90) has
                // length 150 and is kept.
                if (Velocity.Length() > 150.0f)
                {
                    Velocity = Vector2.Normalize(Velocity);
                    Velocity *= 150;
                }
            }
        }

        public override void Draw(Rectangle drawArea, SpriteBatch sb, GameTime time)
        {
            sb.Draw(ArtFetcher.AnimatedJelly.GetFrame(time), new Rectangle((int)Game1.CenterToUpperLeft(Center).X, (int)Game1.CenterToUpperLeft(Center).Y, 64, 64), Color.White);
        }
    }
}
