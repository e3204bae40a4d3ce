using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_Farmers.SpriteClasses
{
    public class Sprite : SpriteBase //Base for animated textures. An Sprite is a combination of several frames that represents an animation.
    {
        public int MillisecondsPerFrame { get; set; } //How many milliseconds should pass before a new frame is being loaded (little bit similar to fps but not).
        public Point SheetSize { get; private set; } //The size of the whole sprite
        public Point StartFrame { get; private set; } //Where the frames start to count

        private DelayTimer timer; // times how much time passed since last frame

        public Sprite(Point frameSize, Point sheetSize, Point startFrame, Texture2D textureImage, int millisecondsPerFrame) : base(frameSize, startFrame, textureImage)
        {
            SheetSize = sheetSize;
            StartFrame = startFrame;
            timer = new DelayTimer(millisecondsPerFrame);
        }

        /// <summary>
        /// Steps one frame each time the timer fires. It goes left to right along a row, then to
        /// the next row, and after the last row it wraps back to the start row.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            timer.Wait(gameTime, () =>
            {
                currentFrame.X++; //new frame in the animation
                if (currentFrame.X >= SheetSize.X)
                {
                    // Wraps to StartFrame.X, not 0, so columns left of the start frame are skipped
                    // on every row.
                    currentFrame.X = StartFrame.X;
                    currentFrame.Y++; //row change
                    if (currentFrame.Y >= SheetSize.Y)
                        currentFrame.Y = StartFrame.Y;
                }
            });
        }
    }
}
