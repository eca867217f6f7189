/*
 * Marks the target the player must reach: a circle collidable that ignores pushes, since its
 * CalculateNewVel does nothing, drawn as an animated fish that turns once about every 6.28
 * seconds.
 */
using Library2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace GraveyardGraph
{
    public class Goal : CircleCollidable
    {
        
        public Goal(Vector2 center)
        {
            Center = center;
        }

        public override void CalculateNewVel(CircleCollidable that)
        {
            return;
        }

        public override void Draw(Rectangle drawArea, SpriteBatch sb, GameTime time)
        {
            sb.Draw(ArtFetcher.AnimatedFish.GetFrame(time), new Rectangle((int)Center.X , (int)Center.Y, 64,64), null, Color.White, (float)time.TotalGameTime.TotalSeconds % 6.28f, new Vector2(32.0f), SpriteEffects.None, 0);
        }
    }
}
