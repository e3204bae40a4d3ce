/*
 * Wraps Sprite and adds imageRect, a destination rectangle at the given position whose size is the
 * frame size times a scale; the first constructor leaves it as an empty rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_farmers
{
    class Image : Sprite
    {
        public Rectangle imageRect;
        public Image(Texture2D textureImage, Point frameSize, Point currentFrame) : base(textureImage, frameSize, currentFrame)
        {

        }
        public Image(Texture2D textureImage, Point frameSize, Point currentFrame, Vector2 position, int scale) : base(textureImage, frameSize, currentFrame, position)
        {
            // Position is truncated to whole pixels; a 16x16 frame at scale 4 gives a 64x64
            // rectangle.
            imageRect = new Rectangle((int)position.X, (int)position.Y, frameSize.X * scale, frameSize.Y * scale);
        }
        public Image(GraphicsDevice gd, Texture2D textureImage, Vector2 position, Point frameSize, Point currentFrame, Point startFrame, Point sheetSize, float millisecondsPerFrame) : base(gd, textureImage, position, frameSize, currentFrame, startFrame, sheetSize, millisecondsPerFrame)
        {
            // The animated form uses a fixed scale of 3.
            imageRect = new Rectangle((int)position.X, (int)position.Y, frameSize.X * 3, frameSize.Y * 3);
        }
    }
}
