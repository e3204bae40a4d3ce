using Microsoft.Xna.Framework;
using Speed_Farmers.SpriteClasses;

namespace Speed_Farmers.Objects
{
    public abstract class ObjectInstance
    {
        public Vector2 Position { get; set; } //Position in worldspace
        public byte TextureIndex { get; set; } //Every Item/Tile has multiple textures with 0 as default
        public GameObject GameObj { get; set; } //The GameObject the instance has (contains defining characteristics as textures, interactions, etc.)

        protected ObjectInstance(GameObject gameObj, Vector2 position)
        {
            GameObj = gameObj;
            Position = position;
            TextureIndex = 0;
        }

        /// <summary>
        /// No range check; any byte is accepted and only fails later in Draw.
        /// </summary>
        public void ChangeTextureIndex(byte textureIndex)
        {
            TextureIndex = textureIndex;
        }

        public void Draw()
        {
            // TextureIndex must be below GameObj.Image.Count, otherwise the list indexer throws
            // here.
            GameObj.Image[TextureIndex].Draw(Position);
        }
    }
}
