/*
 * A tile placed in the world; position, texture choice and drawing all come from ObjectInstance.
 */
using Microsoft.Xna.Framework;
using Speed_Farmers.Database;

namespace Speed_Farmers.Objects
{
    public class Tile : ObjectInstance //A tile inside the world
    {
        public Tile(GameObject gameObj, Vector2 position) : base(gameObj, position)
        {
        }
    }
}
