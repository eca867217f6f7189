using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

//Microsoft also provided a number of useful utilities as C# Classes.

namespace GraveyardGraph
{
    public class AnimatedTexture
    {
        private float spf; //how long each frame lasts
        private Texture2D[] textures;

        private float animationDuration { //how long the animation lasts, in seconds (?)
            get { return textures.Length * spf; }
        }

        public AnimatedTexture(float spf, params Texture2D[] textures)
        {
            this.spf = spf;
            this.textures = textures;
        }

        public Texture2D GetFrame(GameTime time)
        {
            float timeCount = (float)time.TotalGameTime.TotalSeconds; //how long game has been running
            // Frame comes from total game time, so every instance with the same frames stays in
            // step. With spf 0.25 and 4 textures, 2.6 s wraps to 0.6 and gives frame 2.
            float relevantTime = timeCount % animationDuration;
            float currentFrame = relevantTime / spf;
            int intFrame = (int)currentFrame;
            // Guards float rounding pushing the index to Length; at least one texture is needed.
            if (intFrame >= textures.Length)
            {
                intFrame = textures.Length - 1; //should never happen
            }
           
            return textures[intFrame];
        }
    }
}
