/*
 * Holds a button's rectangle, given at construction and readable or replaceable through
 * ButtonSize; the class keeps no other state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace GraveyardGraph
{
    /// <summary>
    /// A button available to the player
    /// </summary>
    public class PegButton
    {
        Rectangle buttonsize;

        public Rectangle ButtonSize
        {
            get { return buttonsize; }
            set { buttonsize = value; }
        }

        public PegButton(Rectangle buttonsize, Texture2D art)
        {
            this.buttonsize = buttonsize;
        }
    }
}
