/*
 * Animated player sprite with two rectangles that follow its position. One is a small square near
 * the lower part of the frame, and the other covers the whole scaled frame. Update moves both
 * rectangles to the current position and then runs the base animation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_farmers {
    class Player : Sprite {
        public Rectangle rect;
        public Rectangle rect2;
        int scale;
        public Player(GraphicsDevice gd, Texture2D textureImage, Vector2 position, Point frameSize, Point currentFrame,
Point startFrame, Point sheetSize, float millisecondsPerFrame, int scale):base(gd, textureImage, position, frameSize, currentFrame, startFrame, sheetSize, millisecondsPerFrame) {
            this.textureImage = textureImage;
            this.position = position;
            this.frameSize = frameSize;
            this.currentFrame = currentFrame;
            this.startFrame = startFrame;
            this.sheetSize = sheetSize;
            this.millisecondsPerFrame = millisecondsPerFrame;
            this.scale = scale;
            // The offset (2, 6) and size 2 are in frame pixels and are multiplied by scale. With
            // scale 4 at position (10, 20), this gives an 8x8 box at (18, 44).
            rect = new Rectangle(new Point((int)position.X + (2 * scale), (int)position.Y + 6 * scale), new Point(2 * scale, 2 * scale));
            rect2 = new Rectangle(new Point((int)position.X, (int)position.Y), new Point(frameSize.X * scale, frameSize.Y * scale));
        }
        public override void Update(GameTime gameTime) {
            rect.Location = new Point((int)position.X + (2 * scale), (int)position.Y + 6 * scale);
            rect2.Location = new Point((int)position.X, (int)position.Y);
            base.Update(gameTime);
        }
    }
}
