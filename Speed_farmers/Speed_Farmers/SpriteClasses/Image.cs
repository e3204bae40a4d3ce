using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_Farmers.SpriteClasses
{
    public class Image : SpriteBase //an image but with more than one frame, like textures with more than one subimages.
    {
        public Image(Point frameSize, Point currentFrame, Texture2D textureImage) : base(frameSize, currentFrame, textureImage)
        {
        }

        /// <summary>
        /// Defaults to the first frame at (0,0).
        /// </summary>
        public Image(Point frameSize, Texture2D textureImage) : this(frameSize, new Point(0,0), textureImage) { }

        /// <summary>
        /// Uses the whole texture as a single frame.
        /// </summary>
        public Image(Texture2D textureImage) : this(new Point(textureImage.Width, textureImage.Height), new Point(0, 0), textureImage) { }
    }
}
