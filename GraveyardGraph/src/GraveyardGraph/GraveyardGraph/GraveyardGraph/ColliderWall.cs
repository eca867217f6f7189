using Library2D;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

//Microsoft also provided a number of useful utilities as C# Classes.

namespace GraveyardGraph
{
    public class ColliderWall : Wall {
        /// <summary>
        /// Adds nothing to Wall; only the distinct type differs.
        /// </summary>
        public ColliderWall(Vector2 _a, Vector2 _b) : base(_a, _b) { }
    }
}
