/*
 * Declares a contract for objects that render themselves through a SpriteBatch.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Library2D {
    public interface Drawable {
        void Draw(SpriteBatch sb);
    }
}
