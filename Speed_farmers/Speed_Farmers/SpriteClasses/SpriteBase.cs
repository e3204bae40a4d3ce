/*
 * Draws one frame of a sprite sheet through the shared sprite batch, picking the frame by a grid
 * position times the frame size. The shorter Draw overloads default the scale to 1 and the tint to
 * white.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_Farmers.SpriteClasses
{
    public abstract class SpriteBase
    {
        public Point FrameSize { get; private set; }
        public Texture2D TextureImage { get; private set; }
        protected Point currentFrame;

        protected SpriteBase(Point frameSize, Point currentFrame, Texture2D textureImage)
        {
            FrameSize = frameSize;
            TextureImage = textureImage;
            this.currentFrame = currentFrame;
        }

        public void Draw(Vector2 position, float scale, Color color)
        {
            // The source rectangle is the frame's grid cell in pixels; for example, frame (2,1)
            // with a 16x16 frame size starts at (32,16).
            Startup.Assets.SpriteBatch.Draw(TextureImage, position, new Rectangle(currentFrame.X * FrameSize.X, currentFrame.Y * FrameSize.Y, FrameSize.X, FrameSize.Y), color, 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        public void Draw(Vector2 position)
        {
            Draw(position, 1f, Color.White);
        }

        public void Draw(Vector2 position, float scale)
        {
            Draw(position, scale, Color.White);
        }

        public void Draw(Vector2 position, Color color)
        {
            Draw(position, 1f, color);
        }
    }
}
