/*
 * Draws a 64-by-64 wave generator sprite around a centre fixed at construction. MakeWave starts a
 * new Wave at that centre and plays the SlowSwish and Water sounds, so SoundFetcher.Initialize
 * must have run before it is called.
 */
using Library2D;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

//Microsoft also provided a number of useful utilities as C# Classes.

namespace GraveyardGraph
{
    public class WaveGenerator : Drawable
    {
        private Vector2 _center = Vector2.Zero;
        public Vector2 Center
        {
            get { return new Vector2(_center.X, _center.Y); }
            set { _center = value; }
        }

        Texture2D Art;

        public WaveGenerator(Vector2 center, Texture2D art)
        {
            Center = center;
            Art = art;
        }

        public void Draw(SpriteBatch sb)
        {
            sb.Draw(Art, new Rectangle((int)Game1.CenterToUpperLeft(Center).X, (int)Game1.CenterToUpperLeft(Center).Y, 64, 64), Color.White);
        }

        public Wave MakeWave()
        {
            SoundFetcher.SlowSwish.Play();
            SoundFetcher.Water.Play();
            return new Wave(Center);
        }
    }
}
