/*
 * Holds the sprite batch, content manager and graphics manager that other code reads statically.
 * Initialize must run after the graphics device exists and before any of these is used, since all
 * three are null until then.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Speed_farmers;

namespace Speed_Farmers.Startup
{
    public static class Assets
    {
        public static ContentManager MainContent { get; private set; } //Contains assets like images, fonts etc.
        public static SpriteBatch SpriteBatch { get; private set;  } //Main drawing class
        public static GraphicsDeviceManager Graphics { get; private set; }

        public static void Initialize(Game1 game, GraphicsDeviceManager graphics)
        {
            SpriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            // This is a separate ContentManager from game.Content, so assets loaded through it are
            // cached apart from that one.
            MainContent = new ContentManager(game.Services, game.Content.RootDirectory);
            Graphics = graphics;
        }
    }
}
