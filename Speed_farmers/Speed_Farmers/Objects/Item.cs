using Microsoft.Xna.Framework;

namespace Speed_Farmers.Objects
{
    /// <summary>
    /// Adds nothing to ObjectInstance and starts at texture index 0.
    /// </summary>
    public class Item: ObjectInstance //An Item placed in the world
    {
        public Item(GameObject gameObj, Vector2 position) : base(gameObj, position)
        {
        }
    }
}
