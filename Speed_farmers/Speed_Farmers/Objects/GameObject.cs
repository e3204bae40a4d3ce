using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Speed_Farmers.SpriteClasses;
using Speed_Farmers.Startup;

namespace Speed_Farmers.Objects
{
    public class GameObject
    {
        public static readonly Point framesize = new Point(8, 8); //size of a frame on a texture

        public byte ID { get; private set; }
        public ObjectType Type { get; private set; } //Type of the object (See Enums)
        public List<Image> Image { get; private set; }

        public GameObject(string textureName, ObjectType type, byte ID)
        {
            string path = ""; //Decides textures source /tile/item etc.
            // Types not listed here get no subfolder and load directly from "Images/".
            switch (type)
            {
                case ObjectType.TILE:
                case ObjectType.TILE_CONNECTION:
                case ObjectType.TILE_SIDE_CONNECTION:
                    path = "Tiles/";
                    break;
                case ObjectType.ITEM:
                    path = "Items/";
                    break;
                case ObjectType.CROP:
                    path = "Crops/";
                    break;
                default:
                    break;
            }

            path += textureName;

            Texture2D textureImage = Assets.MainContent.Load<Texture2D>("Images/" + path); //Gets texture / "sprite sheet" of the object. Sprite sheet is just a texture with multiple objects inside (with multiple instances of the object ). This is used to pip each one of them to an Image in the List.

            Image = new List<Image>();
            // Frames are added row by row, so a frame's index is y * columns + x. A 24x16 sheet
            // gives 3 columns and 2 rows, and frame (1,1) lands at index 4. Integer division drops
            // partial frames, so a width of 20 still yields only 2 columns.
            for (int y = 0; y < textureImage.Height / framesize.Y; y++) //Separates the sprite sheet into the textures.
            {
                for (int x = 0; x < textureImage.Width / framesize.X; x++)
                {
                    Image.Add(new Image(framesize, new Point(x, y), textureImage)); //Adds a frame of the sprite sheet to the image list
                }
            }

            Type = type;
            this.ID = ID;
        }
    }
}
