/*
 * Slices the tile sheet into 6x6 frames. Row 0 becomes tiles, and rows 1 through plantCount become
 * plant. A matching plantWhite set is taken from a white silhouette copy of the same sheet.
 * Loadcontent must run before any array is read, since it creates them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Speed_farmers {
    class Tiles {
        Texture2D texture, texture2;
        public Image[] tiles;
        public Image[,] plant, plantWhite;
        Color[] data;
        public int tileCount = 35;
        public int plantCount = 10;
        public int plantCount2 = 20;
        ContentManager content;
        public void Loadcontent(ContentManager content, GraphicsDevice graphicsDevice) {
            this.content = content;

            // Each array has one extra slot per dimension that the loops never fill, so the last
            // index stays null.
            plant = new Image[plantCount + 1, plantCount2 + 1];
            plantWhite = new Image[plantCount + 1, plantCount2 + 1];
            tiles = new Image[tileCount + 1];




            texture = content.Load<Texture2D>("Images/tiles");
            texture2 = new Texture2D(graphicsDevice, texture.Width, texture.Height);
            data = new Color[texture.Width * texture.Height];
            texture.GetData(data);


            // Any pixel that is not fully transparent black becomes opaque white, including partly
            // transparent ones.
            for (int i = 0; i < data.Length; i++) {
                if (data[i] != new Color(0, 0, 0, 0))
                    data[i] = Color.White;
            }
            texture2.SetData(data);



            for (int i = 0; i < tileCount; i++) {
                tiles[i] = new Image(texture, new Point(6, 6), new Point(i, 0));
            }
            for (int i = 0; i < plantCount; i++) {
                for (int j = 0; j < plantCount2; j++) {
                    // Uses column j and row 1 + i, so plant[2, 5] takes frame (5, 3).
                    plant[i, j] = new Image(texture, new Point(6, 6), new Point(j, 1 + i));
                    plantWhite[i, j] = new Image(texture2, new Point(6, 6), new Point(j, 1 + i));
                }
            }
        }
    }
}
