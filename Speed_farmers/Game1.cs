/*
 * Runs the top-level loop that switches between the main menu, the farming game, a game-over
 * restart prompt and a quit prompt. Main and MainMenu each get their own ContentManager. That lets
 * LoadGameState load the active screen's assets and unload the other's whenever the state changes.
 * Update polls the keyboard and lets the active screen update. It then reads that screen's state
 * or game_Over flag to pick the next screen, playing one of three random sounds on menu
 * transitions. Draw clears the screen inside one sprite batch and draws either the active screen
 * or centred prompt text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
namespace Speed_farmers
{
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        Main game;
        MainMenu mainMenu;
        SpriteFont font;
        KeyboardState keyboard, keyboardOld;
        ContentManager gameContent, mainMenuContent;
        SoundEffect button1, button2, button3;
        Shared shared;
        /// <summary>
        /// restart is entered when the game reports game_Over, and quit from a No answer at the
        /// restart prompt; neither has its own object, so Update and Draw handle both inline.
        /// </summary>
        private enum gameStates { game, mainMenu, restart, quit }
        /// <summary>
        /// gStateOld holds the state from the start of each Update, so a change made during that
        /// frame triggers LoadGameState once at its end.
        /// </summary>
        gameStates gState, gStateOld;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }
        protected override void Initialize()
        {
            // Set before base.Initialize, which calls LoadContent, so the first LoadGameState
            // loads the menu.
            gState = gameStates.mainMenu;
            Window.Title = "Speed farmers";
            shared = new Shared();
            base.Initialize();
        }
        protected override void LoadContent()
        {
            // LoadContent also runs on a restart, so the previous batch and content managers are
            // disposed before new ones replace them; on the first call they are null and nothing
            // is disposed.
            spriteBatch?.Dispose();
            gameContent?.Dispose();
            mainMenuContent?.Dispose();
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Content.Load<SpriteFont>("PixelfontBig");
            gameContent = new ContentManager(Services, Content.RootDirectory);
            // A new Main is built on every call, so a restart begins from a fresh game object
            // rather than the finished one.
            game = new Main(GraphicsDevice, graphics, gameContent, Window, shared);
            mainMenuContent = new ContentManager(Services, Content.RootDirectory);
            mainMenu = new MainMenu(mainMenuContent, GraphicsDevice, graphics, shared);
            button1 = Content.Load<SoundEffect>("sell1");
            button2 = Content.Load<SoundEffect>("sell2");
            button3 = Content.Load<SoundEffect>("sell3");
            // Loads the assets of whichever screen gState names and unloads the other one.
            LoadGameState();
        }
        protected override void UnloadContent()
        {
        }
        protected void Sound(SoundEffect sound, SoundEffect sound2, SoundEffect sound3, float volume)
        {
            // The pick decides the effect: -1 plays the first, 0 the second, any other value the
            // third; each plays at the given volume with pitch 0 and pan 0.
            int pick = StaticRandom.Instance.Next(-1, 2);
            if (pick == -1)
            {
                sound.Play(volume, 0, 0);
            }
            else if (pick == 0)
            {
                sound2.Play(volume, 0, 0);
            }
            else
            {
                sound3.Play(volume, 0, 0);
            }
        }
        /// <summary>
        /// Keeps only one screen's assets loaded: the active screen loads its content, the other
        /// manager is unloaded, then a collection reclaims the released objects. restart and quit
        /// unload both, since they draw only text with the font from the main Content manager.
        /// </summary>
        protected void LoadGameState()
        {
            if (gState == gameStates.game)
            {
                game.LoadContent();
                mainMenuContent.Unload();
                GC.Collect();
            }
            else if (gState == gameStates.mainMenu)
            {
                mainMenu.LoadContent();
                gameContent.Unload();
                GC.Collect();
            }
            else
            {
                mainMenuContent.Unload();
                gameContent.Unload();
                GC.Collect();
            }
        }
        protected override void Update(GameTime gameTime)
        {
            gStateOld = gState;
            keyboardOld = keyboard;
            keyboard = Keyboard.GetState();
            // Toggles on the press edge only: F10 must be down now and up last frame, so holding
            // it flips fullscreen once.
            if (keyboard.IsKeyDown(Keys.F10) && keyboardOld.IsKeyUp(Keys.F10))
            {
                graphics.IsFullScreen = !graphics.IsFullScreen;
                graphics.ApplyChanges();
            }
            // Checked before the state branches, so a game that ended in its last Update is
            // replaced by the restart prompt this frame; clearing the flag keeps the prompt from
            // being re-entered every frame.
            if (game.game_Over)
            {
                game.game_Over = false;
                gState = gameStates.restart;
                
            }
            if (gState == gameStates.game)
            {
                game.Update(gameTime);
                // Main reports what it wants through its state: quitReal exits the program,
                // mainMenu returns to the menu with a sound.
                if(game.state == Main.states.quitReal)
                {
                    this.Exit();
                }
                else if (game.state == Main.states.mainMenu)
                {
                    Sound(button1, button2, button3, 1);
                    gState = gameStates.mainMenu;
                   
                }
            }
            else if (gState == gameStates.mainMenu)
            {
                mainMenu.Update();
                if (mainMenu.state == MainMenu.states.quit)
                {
                    this.Exit();
                }
                else if (mainMenu.state == MainMenu.states.game)
                {
                    Sound(button1, button2, button3, 1);
                    gState = gameStates.game;
                }
            }
            else if (gState == gameStates.restart)
            {
              // Any change in keyboard state counts, so a Y or N already held when the prompt
              // appears is ignored until some key changes.
              if (keyboard != keyboardOld)
                {
                    if (keyboard.IsKeyDown(Keys.Y))
                    {
                        gState = gameStates.game;
                        // Rebuilds Main and MainMenu through LoadContent so the new game starts
                        // fresh; because gState now differs from gStateOld, LoadGameState also
                        // runs again at the end of this Update.
                        LoadContent();
                        
                    }
                    else if (keyboard.IsKeyDown(Keys.N))
                    {
                        gState = gameStates.quit;
                    }
                }
            }
            else
            {
                // In the quit state, Y returns to the main menu and N exits the program.
                if (keyboard != keyboardOld)
                {
                    if (keyboard.IsKeyDown(Keys.Y))
                    {
                        gState = gameStates.mainMenu;
                    }
                    else if (keyboard.IsKeyDown(Keys.N))
                    {
                        this.Exit();
                    }
                }
            }
            // Any state change made during this frame reloads content once here; with no change,
            // loaded content stays as it is.
            if (gState != gStateOld)
            {
                LoadGameState();
            }
            base.Update(gameTime);
        }
        protected override void Draw(GameTime gameTime)
        {
            // Point sampling scales the pixel-font and textures without smoothing; the batch is
            // begun before Clear and ended after base.Draw.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullCounterClockwise);
            GraphicsDevice.Clear(Color.Black);
            if (gState == gameStates.game)
            {
                game.Draw(gameTime);
            }
            else if (gState == gameStates.mainMenu)
            {
                mainMenu.Draw(gameTime);
            }
            else if (gState == gameStates.restart)
            {
                    // Each line is centred horizontally by subtracting half its measured width
                    // from half the back-buffer width: with an 800-wide buffer and a 200-wide
                    // string, x is 300. Offsets of -50 and +50 around the vertical centre stack
                    // the lines.
                    spriteBatch.DrawString(font, "GAME OVER", new Vector2(graphics.PreferredBackBufferWidth / 2 - font.MeasureString("GAME OVER").X / 2, graphics.PreferredBackBufferHeight / 2 - font.MeasureString("GAME OVER").Y / 2 - 50), Color.White);
                    // Picks DAYS or DAY so that a single day reads in the singular.
                    if (game.days > 1)
                    {
                        spriteBatch.DrawString(font, "YOU'RE BROKE AFTER " + game.days+" DAYS.", new Vector2(graphics.PreferredBackBufferWidth / 2 - font.MeasureString("YOU'RE BROKE AFTER " + game.days + " DAYS.").X / 2, graphics.PreferredBackBufferHeight / 2 - font.MeasureString("YOU'RE BROKE AFTER " + game.days + " DAYS.").Y / 2 + font.MeasureString("GAME OVER").Y - 50), Color.White);
                    }
                else
                {
                    spriteBatch.DrawString(font, "YOU'RE BROKE AFTER " + game.days + " DAY.", new Vector2(graphics.PreferredBackBufferWidth / 2 - font.MeasureString("YOU'RE BROKE AFTER " + game.days + " DAY.").X / 2, graphics.PreferredBackBufferHeight / 2 - font.MeasureString("YOU'RE BROKE AFTER " + game.days + " DAY.").Y / 2 + font.MeasureString("GAME OVER").Y - 50), Color.White);
                }
                spriteBatch.DrawString(font, "RESTART? Y/N", new Vector2(graphics.PreferredBackBufferWidth / 2 - font.MeasureString("RESTART? Y/N").X / 2, graphics.PreferredBackBufferHeight / 2 - font.MeasureString("GAME OVER").Y / 2 + font.MeasureString("RESTART? Y/N").Y + 50), Color.Red);

            }
            else
            {
                // The quit prompt reuses the GAME OVER heading and asks about the main menu, with
                // the Y/N answer drawn in red below.
                spriteBatch.DrawString(font, "GAME OVER", new Vector2(graphics.PreferredBackBufferWidth / 2 - font.MeasureString("GAME OVER").X / 2, graphics.PreferredBackBufferHeight / 2 - font.MeasureString("GAME OVER").Y / 2 - 50), Color.White);
                spriteBatch.DrawString(font, "QUIT TO MAIN MENU?", new Vector2(graphics.PreferredBackBufferWidth / 2 - font.MeasureString("QUIT TO MAIN MENU?").X / 2, graphics.PreferredBackBufferHeight / 2 - font.MeasureString("QUIT TO MAIN MENU?").Y / 2 + font.MeasureString("GAME OVER").Y - 50), Color.White);
                spriteBatch.DrawString(font, "Y/N", new Vector2(graphics.PreferredBackBufferWidth / 2 - font.MeasureString("Y/N").X / 2, graphics.PreferredBackBufferHeight / 2 - font.MeasureString("Y/N").Y / 2 + font.MeasureString("GAME OVER").Y + 50), Color.Red);
            }

            base.Draw(gameTime);
            spriteBatch.End();
        }
    }
}
