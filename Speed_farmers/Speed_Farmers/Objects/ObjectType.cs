/*
 * Categories given to each game object when the object database defines it.
 */
using Speed_Farmers.SpriteClasses;

namespace Speed_Farmers.Objects
{
    public enum ObjectType
    {
        TILE,
        TILE_SIDE_CONNECTION,
        TILE_CONNECTION,
        ITEM,
        CROP
    }
}
