/*
 * Draws screen text with a dark shadow and a white outline, and switches its color while a given
 * rectangle overlaps it. Each constructor stores its arguments and calls LoadContent. LoadContent
 * makes a private SpriteBatch, remembers the starting color and, when updating is on, measures a
 * hit box. Update checks a caller's rectangle against that box. Draw renders the layered copies in
 * its own Begin/End pair. Call UpdateBox after changing text or position, because nothing else
 * resizes the box.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_farmers {
    class Text {
        private SpriteBatch spriteBatch;
        GraphicsDevice graphicsDevice;

        public SpriteFont font;
        /// <summary>
        /// color is what Draw uses for the top copy. color2 replaces it while touching, and
        /// colorOld, taken once in LoadContent, restores it.
        /// </summary>
        public Color color, color2, colorOld;
        public Rectangle collisionBox;
        public Vector2 position;
        public bool touching;
        public string text;
        /// <summary>
        /// When false, no hit box is built and Update never changes the color.
        /// </summary>
        public bool updating = true;
        public Text(GraphicsDevice graphicsDevice, string text, SpriteFont font, Vector2 position, Color color, Color color2) {
            this.graphicsDevice = graphicsDevice;
            this.text = text;
            this.font = font;
            this.position = position;
            this.color = color;
            this.color2 = color2;
            LoadContent();
        }
        public Text(GraphicsDevice graphicsDevice, string text, SpriteFont font, Vector2 position, Color color) {
            this.graphicsDevice = graphicsDevice;
            this.text = text;
            this.font = font;
            this.position = position;
            this.color = color;
            this.color2 = Color.Black;
            LoadContent();
        }
        public Text(GraphicsDevice graphicsDevice, string text, SpriteFont font, Vector2 position, Color color, bool updating) {
            this.graphicsDevice = graphicsDevice;
            this.text = text;
            this.font = font;
            this.position = position;
            this.color = color;
            this.color2 = Color.Black;
            this.updating = updating;
            LoadContent();
        }
        public void LoadContent() {

            colorOld = color;
            spriteBatch = new SpriteBatch(graphicsDevice);

            // The box starts half a "." width left of position and an eighth of the text height
            // below it. It is one "." width wider than the text. With "." 8 wide and text 80x32 at
            // (100, 50), it spans from (96, 54) with size 88x32.
            if (updating)
                collisionBox = new Rectangle(new Point((int)(position.X - (font.MeasureString(".").X / 2)), (int)(position.Y + (font.MeasureString(text).Y / 8))), new Point((int)(font.MeasureString(text).X + font.MeasureString(".").X), (int)font.MeasureString(text).Y));
        }

        public void UpdateBox() {
            collisionBox.Location = new Point((int)(position.X - (font.MeasureString(".").X / 2)), (int)(position.Y + (font.MeasureString(text).Y / 8)));
            collisionBox.Size = new Point((int)(font.MeasureString(text).X + font.MeasureString(".").X), (int)font.MeasureString(text).Y);
        }

        public void Update(Rectangle mr) {
            if (updating) {
                if (mr.Intersects(collisionBox) && !touching) {
                    touching = true;
                    color = color2;
                }
                else if (!mr.Intersects(collisionBox) && (touching || color == color2)) {
                    touching = false;
                    color = colorOld;
                }
            }
        }

        public void Draw(GameTime gameTime) {

            // Each call has its own Begin/End in Immediate mode, so the copies are drawn in code
            // order and later ones cover earlier ones. PointClamp samples glyph pixels without
            // blending.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullCounterClockwise);

            // Five dark gray copies, shifted right and down by up to one "." width and a quarter
            // "." height, form the shadow.
            spriteBatch.DrawString(font, text, new Vector2(position.X + (font.MeasureString(".").X / 2), position.Y + (font.MeasureString(".").Y / 4)), new Color(37, 37, 37));
            spriteBatch.DrawString(font, text, new Vector2(position.X + font.MeasureString(".").X, position.Y + (font.MeasureString(".").Y / 8)), new Color(37, 37, 37));
            spriteBatch.DrawString(font, text, new Vector2(position.X + font.MeasureString(".").X, position.Y + (font.MeasureString(".").Y / 4)), new Color(37, 37, 37));
            spriteBatch.DrawString(font, text, new Vector2(position.X + font.MeasureString(".").X, position.Y), new Color(37, 37, 37));
            spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y + (font.MeasureString(".").Y / 4)), new Color(37, 37, 37));


            // Eight white copies, offset by half a "." width and an eighth of its height in each
            // direction around position, form the outline.
            spriteBatch.DrawString(font, text, new Vector2(position.X + (font.MeasureString(".").X / 2), position.Y + (font.MeasureString(".").Y / 8)), Color.White);
            spriteBatch.DrawString(font, text, new Vector2(position.X + (font.MeasureString(".").X / 2), position.Y - (font.MeasureString(".").Y / 8)), Color.White);
            spriteBatch.DrawString(font, text, new Vector2(position.X - (font.MeasureString(".").X / 2), position.Y + (font.MeasureString(".").Y / 8)), Color.White);
            spriteBatch.DrawString(font, text, new Vector2(position.X - (font.MeasureString(".").X / 2), position.Y - (font.MeasureString(".").Y / 8)), Color.White);
            spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y - (font.MeasureString(".").Y / 8)), Color.White);
            spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y + (font.MeasureString(".").Y / 8)), Color.White);
            spriteBatch.DrawString(font, text, new Vector2(position.X - (font.MeasureString(".").X / 2), position.Y), Color.White);
            spriteBatch.DrawString(font, text, new Vector2(position.X + (font.MeasureString(".").X / 2), position.Y), Color.White);

            // Drawn last so the colored text sits on top of the shadow and outline.
            spriteBatch.DrawString(font, text, position, color);

            spriteBatch.End();

        }

    }
}
