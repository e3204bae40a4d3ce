using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Speed_Farmers.SpriteClasses;

namespace Speed_Farmers
{
    internal static class Textures
    {
        public static List<Sprite> Players { get; private set; }
        public static readonly int textureSize = 8;

        /// <summary>
        /// Player frames are 6 wide by 9 high, unlike square 8x8 frames.
        /// </summary>
        public static readonly Point playerSize = new Point(6, 9);

        private static readonly int tileYValue = 7;
        private static readonly int itemYValue = 2;

        public static void LoadContent(ContentManager content)
        {
        }
    }
}
