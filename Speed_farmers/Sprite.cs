/*
 * Base for sprites cut from a sheet of equal-sized frames. Update steps currentFrame through the
 * sheet on a timer. The draw methods copy that frame's rectangle to the screen, scaled uniformly
 * with no rotation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_farmers {
    abstract class Sprite {
        /// <summary>
        /// Milliseconds gathered since the last frame step. It is reset to 0 on each step, so any
        /// overshoot past millisecondsPerFrame is dropped.
        /// </summary>
        int timeSinceLastFrame = 0;
        public float millisecondsPerFrame;
        public Point frameSize;
        public Point sheetSize;
        public Vector2 position;
        public Point startFrame;
        public Point currentFrame;
        public Texture2D textureImage;

        public Sprite(GraphicsDevice gd, Texture2D textureImage, Vector2 position, Point frameSize, Point currentFrame, Point startFrame, Point sheetSize, float millisecondsPerFrame) {
            this.textureImage = textureImage;
            this.position = position;
            this.frameSize = frameSize;
            this.currentFrame = currentFrame;
            this.startFrame = startFrame;
            this.sheetSize = sheetSize;
            this.millisecondsPerFrame = millisecondsPerFrame;
        }

        /// <summary>
        /// The shorter constructors leave sheetSize, startFrame and millisecondsPerFrame at zero.
        /// Drawing only needs the texture, frameSize and currentFrame.
        /// </summary>
        public Sprite(Texture2D textureImage, Point frameSize, Point currentFrame, Vector2 position) {
            this.textureImage = textureImage;
            this.frameSize = frameSize;
            this.currentFrame = currentFrame;
            this.position = position;
        }

        public Sprite(Texture2D textureImage, Point frameSize, Point currentFrame) {
            this.textureImage = textureImage;
            this.frameSize = frameSize;
            this.currentFrame = currentFrame;
        }

        /// <summary>
        /// Frames advance left to right, then down a row, wrapping back to startFrame. With
        /// sheetSize (4, 2), startFrame (0, 0) and currentFrame (3, 1), X becomes 4 and wraps to 0,
        /// then Y becomes 2 and wraps to 0.
        /// </summary>
        public virtual void Update(GameTime gameTime) {
            timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
            if (timeSinceLastFrame > millisecondsPerFrame) {
                timeSinceLastFrame = 0;
                ++currentFrame.X;
                if (currentFrame.X >= sheetSize.X) {
                    currentFrame.X = startFrame.X;
                    ++currentFrame.Y;
                    if (currentFrame.Y >= sheetSize.Y)
                        currentFrame.Y = startFrame.Y;
                }
            }
        }
        /// <summary>
        /// The source rectangle is currentFrame times frameSize, so frame (2, 1) with 6x6 frames
        /// reads (12, 6, 6, 6). DrawImage does the same at p instead of position.
        /// </summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch, Color color, float scaleSize) {
            spriteBatch.Draw(textureImage, position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), color, 0, Vector2.Zero, scaleSize, SpriteEffects.None, 0f);
        }
        public virtual void DrawImage(GameTime gameTime, SpriteBatch spriteBatch, Color color, Vector2 p, float scaleSize) {
            spriteBatch.Draw(textureImage, p, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), color, 0, Vector2.Zero, scaleSize, SpriteEffects.None, 0f);

        }
    }
}
