/*
 * Runs the title menu as a state machine. LoadContent reads the settings file, applies the window
 * size, and builds every menu entry, grouped into one list per screen. Update then moves the
 * cursor, plays a click sound, and acts on the entry under the cursor for the current state. Draw
 * renders the background, logo, that state's list and the cursor. The new-game spawn choices go
 * into the shared object, while the video screen keeps pending resolution and fullscreen values
 * that only SaveSettings applies and writes back. LoadContent must run before Update or Draw.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_farmers
{
    internal class MainMenu
    {
        /// <summary>
        /// Settings file read by LoadSettings and rewritten by SaveSettings; both rely on the "Key:
        /// value" line layout written there.
        /// </summary>
        private const string SettingsPath = "Content/Other/Settings.set";

        private Image icon;
        private Image back;
        private Image mouseTexture;
        private Image backPanel;
        private Input input;
        private Texture2D blankTexture;
        private ContentManager content;
        private SpriteBatch spriteBatch;
        private GraphicsDevice graphicsDevice;
        private GraphicsDeviceManager graphics;
        private SpriteFont font;
        /// <summary>
        /// Holds the single white pixel uploaded into blankTexture.
        /// </summary>
        private Color[] color;
        private Text main_Play;
        private Text main_Quit;
        private Text main_Settings;
        private Text play_New;
        private Text play_Load;
        private Text play_Back;
        private Text settings_Controls;
        private Text settings_Audio;
        private Text settings_Video;
        private Text settings_Back;
        private Text controls_P1;
        private Text controls_P2;
        private Text controls_P3;
        private Text controls_P4;
        private Text controls_Back;
        private Text controlChange_Type;
        private Text controlChange_Keys;
        private Text controlChange_Back;
        private Text video_Fullscreen;
        private Text video_Resolution;
        private Text video_Apply;
        private Text video_Back;
        private Text newGame_Name;
        private Text newGame_Stone;
        private Text newGame_Dirt;
        private Text newGame_Start;
        private Text newGame_Back;
        private SoundEffect button1;
        private SoundEffect button2;
        private SoundEffect button3;
        private SoundEffect noButton1;
        private SoundEffect noButton2;
        private SoundEffect noButton3;
        /// <summary>
        /// Pending resolution on the video screen; it only reaches the window when SaveSettings
        /// runs.
        /// </summary>
        private Vector2 res;
        private Shared shared;
        private List<Text> textMain;
        private List<Text> textPlay;
        private List<Text> textSettings;
        private List<Text> textControls;
        private List<Text> textControlChange;
        private List<Text> textAudio;
        private List<Text> textVideo;
        private List<Text> textNewGame;
        /// <summary>
        /// Every menu list, scanned by the click-sound check and by ResetPositionAll; within each
        /// list, index order is top-to-bottom screen order.
        /// </summary>
        private List<List<Text>> textAll;
        private List<Vector2> textPos;
        private List<Vector2> resList;
        /// <summary>
        /// Spawn amount labels cycled by NextSpawn; shared.stoneSpawn and shared.dirtSpawn are set
        /// only to these strings here.
        /// </summary>
        private List<string> spawn;
        /// <summary>
        /// Pending fullscreen flag on the video screen, which can differ from graphics.IsFullScreen
        /// until applied.
        /// </summary>
        private bool fullscreen;
        /// <summary>
        /// Player number 1 to 4 picked on the controls screen just before entering controlChange.
        /// </summary>
        private int controlN;
        public states state;
        /// <summary>
        /// Copy of state taken at the start of each Update, so a caller can tell whether this frame
        /// changed the screen.
        /// </summary>
        public states oldState;
        /// <summary>
        /// Pixel scale for the cursor image and the highlight panel.
        /// </summary>
        private int scale = 4;

        public MainMenu(ContentManager content, GraphicsDevice graphicsDevice, GraphicsDeviceManager graphics, Shared shared)
        {
            this.content = content;
            this.graphicsDevice = graphicsDevice;
            this.graphics = graphics;
            this.shared = shared;
        }

        /// <summary>
        /// Left edge that centers s horizontally in the back buffer, using the font's measured
        /// width.
        /// </summary>
        private float CenterX(string s)
        {
            return (graphics.PreferredBackBufferWidth - font.MeasureString(s).X) / 2f;
        }

        /// <summary>
        /// Top edge of the vertical center row; measuring a fixed "TEST" string gives every row the
        /// same height whatever its text.
        /// </summary>
        private float CenterY()
        {
            return (graphics.PreferredBackBufferHeight - font.MeasureString("TEST").Y) / 2f;
        }

        private string ResolutionText()
        {
            return "RESOLUTION:   " + res.X + "   X   " + res.Y;
        }

        /// <summary>
        /// Matches the current back buffer size against resList; when no entry matches, Find
        /// returns the default Vector2, which is (0, 0).
        /// </summary>
        private Vector2 CurrentResolution()
        {
            return resList.Find(x => x == new Vector2(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight));
        }

        /// <summary>
        /// Order matters here: LoadSettings sets the back buffer size before any text is placed,
        /// and the font must be loaded before CenterX or CenterY run.
        /// </summary>
        public void LoadContent()
        {
            spriteBatch = new SpriteBatch(graphicsDevice);
            input = new Input();
            input.LoadContent(true, graphics);
            state = states.main;
            // LoadSettings sets res from the file; it is replaced further down by the matching
            // resList entry.
            LoadSettings();

            spawn = new List<string> { "LITTLE", "NORMAL", "A   LOT" };
            // Both spawn settings start at NORMAL each time the menu loads.
            shared.stoneSpawn = spawn[1];
            shared.dirtSpawn = spawn[1];

            resList = new List<Vector2>
            {
                new Vector2(1280f, 720f),
                new Vector2(1280f, 768f),
                new Vector2(1280f, 800f),
                new Vector2(1280f, 960f),
                new Vector2(1280f, 1024f),
                new Vector2(1360f, 768f),
                new Vector2(1366f, 768f),
                new Vector2(1400f, 1050f),
                new Vector2(1440f, 900f),
                new Vector2(1680f, 1050f),
                new Vector2(1920f, 1080f),
                new Vector2(2560f, 1440f)
            };
            // res becomes the resList entry equal to the current buffer size, or (0, 0) if that
            // size is not listed.
            res = CurrentResolution();
            fullscreen = graphics.IsFullScreen;

            button1 = content.Load<SoundEffect>("sell1");
            button2 = content.Load<SoundEffect>("sell2");
            button3 = content.Load<SoundEffect>("sell3");
            noButton1 = content.Load<SoundEffect>("mine1");
            noButton2 = content.Load<SoundEffect>("mine2");
            noButton3 = content.Load<SoundEffect>("mine3");

            // A 1x1 texture filled with white from the color array.
            blankTexture = new Texture2D(graphicsDevice, 1, 1, false, SurfaceFormat.Color);
            color = new Color[1];
            color[0] = Color.White;
            blankTexture.SetData(color);

            icon = new Image(content.Load<Texture2D>("Images/SF_Icon"), new Point(38, 17), new Point(0, 0));
            back = new Image(content.Load<Texture2D>("Images/back"), new Point(468, 287), new Point(0, 0));
            backPanel = new Image(content.Load<Texture2D>("Images/Backp"), new Point(1000, 10), new Point(0, 0));
            mouseTexture = new Image(content.Load<Texture2D>("Images/Mouse_Texture"), new Point(3, 3), new Point(0, 0));
            // The cursor rectangle is 3 * 4 = 12 pixels square; Update moves it to the mouse and
            // the texts test against it.
            mouseTexture.imageRect.Size = new Point(3 * scale, 3 * scale);

            font = content.Load<SpriteFont>("PixelfontBig");

            Color orange = new Color(255, 114, 70);

            // Each screen anchors one entry at CenterY and puts the others at multiples of 50
            // pixels above or below it, the same offsets ResetPositionAll later derives from list
            // index.
            main_Quit = new Text(graphicsDevice, "QUIT", font, new Vector2(CenterX("QUIT"), CenterY()), Color.DarkRed);
            main_Play = new Text(graphicsDevice, "PLAY", font, new Vector2(CenterX("PLAY"), main_Quit.position.Y - 100f), orange);
            main_Settings = new Text(graphicsDevice, "SETTINGS", font, new Vector2(CenterX("SETTINGS"), main_Quit.position.Y - 50f), orange);

            play_Back = new Text(graphicsDevice, "BACK", font, new Vector2(CenterX("BACK"), CenterY()), Color.DarkRed);
            play_New = new Text(graphicsDevice, "NEW   GAME", font, new Vector2(CenterX("NEW   GAME"), play_Back.position.Y - 100f), orange);
            // Entries given DimGray as their first colour have no action in Update and play the
            // "no" sounds when clicked.
            play_Load = new Text(graphicsDevice, "LOAD   GAME", font, new Vector2(CenterX("LOAD   GAME"), play_Back.position.Y - 50f), Color.DimGray, Color.DarkRed);

            settings_Controls = new Text(graphicsDevice, "CONTROLS", font, new Vector2(CenterX("CONTROLS"), CenterY()), orange);
            settings_Video = new Text(graphicsDevice, "VIDEO", font, new Vector2(CenterX("VIDEO"), settings_Controls.position.Y - 100f), orange);
            settings_Audio = new Text(graphicsDevice, "AUDIO", font, new Vector2(CenterX("AUDIO"), settings_Controls.position.Y - 50f), Color.DimGray, Color.DarkRed);
            settings_Back = new Text(graphicsDevice, "BACK", font, new Vector2(CenterX("BACK"), settings_Controls.position.Y + 50f), Color.DarkRed);

            controls_P3 = new Text(graphicsDevice, "PLAYER   3", font, new Vector2(CenterX("PLAYER   3"), CenterY()), orange);
            controls_P1 = new Text(graphicsDevice, "PLAYER   1", font, new Vector2(CenterX("PLAYER   1"), controls_P3.position.Y - 100f), orange);
            controls_P2 = new Text(graphicsDevice, "PLAYER   2", font, new Vector2(CenterX("PLAYER   2"), controls_P3.position.Y - 50f), orange);
            controls_P4 = new Text(graphicsDevice, "PLAYER   4", font, new Vector2(CenterX("PLAYER   4"), controls_P3.position.Y + 50f), orange);
            controls_Back = new Text(graphicsDevice, "BACK", font, new Vector2(CenterX("BACK"), controls_P3.position.Y + 100f), Color.DarkRed);

            controlChange_Back = new Text(graphicsDevice, "BACK", font, new Vector2(CenterX("BACK"), CenterY()), Color.DarkRed);
            controlChange_Type = new Text(graphicsDevice, "TYPE:   CONTROLLER", font, new Vector2(CenterX("TYPE:   CONTROLLER"), controlChange_Back.position.Y - 100f), Color.DimGray, Color.DarkRed);
            controlChange_Keys = new Text(graphicsDevice, "CHANGE   CONTROLS", font, new Vector2(CenterX("CHANGE   CONTROLS"), controlChange_Back.position.Y - 50f), Color.DimGray, Color.DarkRed);

            string resolutionText = ResolutionText();
            string fullscreenText = "FULLSCREEN:   " + graphics.IsFullScreen.ToString().ToUpper();
            video_Apply = new Text(graphicsDevice, "APPLY", font, new Vector2(CenterX("APPLY"), CenterY()), Color.MediumVioletRed);
            video_Resolution = new Text(graphicsDevice, resolutionText, font, new Vector2(CenterX(resolutionText), video_Apply.position.Y - 100f), orange);
            video_Fullscreen = new Text(graphicsDevice, fullscreenText, font, new Vector2(CenterX(fullscreenText), video_Apply.position.Y - 50f), orange);
            video_Back = new Text(graphicsDevice, "BACK", font, new Vector2(CenterX("BACK"), video_Apply.position.Y + 50f), Color.DarkRed);

            string dirtText = "DIRT:   " + shared.dirtSpawn;
            string stoneText = "STONE:   " + shared.stoneSpawn;
            newGame_Dirt = new Text(graphicsDevice, dirtText, font, new Vector2(CenterX(dirtText), CenterY()), orange);
            newGame_Name = new Text(graphicsDevice, "NAME:   DEFAULT", font, new Vector2(CenterX("NAME:   DEFAULT"), newGame_Dirt.position.Y - 100f), Color.DimGray, Color.DarkRed);
            newGame_Stone = new Text(graphicsDevice, stoneText, font, new Vector2(CenterX(stoneText), newGame_Dirt.position.Y - 50f), orange);
            newGame_Start = new Text(graphicsDevice, "START", font, new Vector2(CenterX("START"), newGame_Dirt.position.Y + 50f), Color.MediumVioletRed);
            newGame_Back = new Text(graphicsDevice, "BACK", font, new Vector2(CenterX("BACK"), newGame_Dirt.position.Y + 100f), Color.DarkRed);

            // List order must match vertical order, since ResetPositionAll gives each entry offset
            // -100 + 50 * index.
            textMain = new List<Text> { main_Play, main_Settings, main_Quit };
            textPlay = new List<Text> { play_New, play_Load, play_Back };
            textSettings = new List<Text> { settings_Video, settings_Audio, settings_Controls, settings_Back };
            textControls = new List<Text> { controls_P1, controls_P2, controls_P3, controls_P4, controls_Back };
            textControlChange = new List<Text> { controlChange_Type, controlChange_Keys, controlChange_Back };
            textVideo = new List<Text> { video_Resolution, video_Fullscreen, video_Apply, video_Back };
            textNewGame = new List<Text> { newGame_Name, newGame_Stone, newGame_Dirt, newGame_Start, newGame_Back };

            textAll = new List<List<Text>>
            {
                textMain,
                textPlay,
                textSettings,
                textControls,
                textControlChange,
                textVideo,
                textNewGame
            };
        }

        /// <summary>
        /// Recenters t horizontally for s, places it i pixels below the center row, then stores s
        /// as its text. For example, Update passes -100 for the resolution entry, the same offset
        /// it gets as index 0 of textVideo.
        /// </summary>
        public void ResetPosition(Text t, string s, int i)
        {
            t.position.X = (graphics.PreferredBackBufferWidth - t.font.MeasureString(s).X) / 2f;
            t.position.Y = (graphics.PreferredBackBufferHeight - t.font.MeasureString("TEST").Y) / 2f + i;
            t.UpdateBox();
            t.text = s;
        }

        /// <summary>
        /// Recenters every entry for the current buffer size; offsets by index are -100, -50, 0, 50
        /// and 100.
        /// </summary>
        public void ResetPositionAll()
        {
            foreach (List<Text> list in textAll)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    ResetPosition(list[i], list[i].text, -100 + 50 * i);
                }
            }
        }

        public void LoadSettings()
        {
            string[][] lines = new string[13][];
            string line;
            int count = 0;
            using StreamReader reader = new StreamReader(SettingsPath);
            while ((line = reader.ReadLine()) != null)
            {
                lines[count] = line.Split(' ');
                count++;
            }

            // bool.Parse accepts the "True"/"False" text SaveSettings writes.
            graphics.IsFullScreen = bool.Parse(lines[0][1]);
            res.X = int.Parse(lines[1][1]);
            res.Y = int.Parse(lines[1][3]);

            graphics.PreferredBackBufferWidth = (int)res.X;
            graphics.PreferredBackBufferHeight = (int)res.Y;
            // ApplyChanges puts the size and fullscreen flag into effect before LoadContent
            // measures any positions.
            graphics.ApplyChanges();
            reader.Close();
        }

        /// <summary>
        /// Applies the pending fullscreen and res to the device, recenters all texts for the new
        /// size, then overwrites the file with three lines in the layout LoadSettings parses.
        /// </summary>
        public void SaveSettings()
        {
            StreamWriter writer = new StreamWriter(SettingsPath, false);
            graphics.IsFullScreen = fullscreen;
            graphics.PreferredBackBufferWidth = (int)res.X;
            graphics.PreferredBackBufferHeight = (int)res.Y;
            graphics.ApplyChanges();
            ResetPositionAll();

            writer.WriteLine("Fullscreen: " + graphics.IsFullScreen);
            writer.WriteLine("Resolution: " + graphics.PreferredBackBufferWidth + " x " + graphics.PreferredBackBufferHeight);
            // The audio value is always written as 100.
            writer.WriteLine("Audio: " + 100);
            writer.Close();
        }

        /// <summary>
        /// Plays one of three effects at the given volume with no pitch or pan change. A pick of -1
        /// plays sound, 0 plays sound2, and any other value plays sound3.
        /// </summary>
        public void Sound(SoundEffect sound, SoundEffect sound2, SoundEffect sound3, float volume)
        {
            int pick = StaticRandom.Instance.Next(-1, 2);
            if (pick == -1)
                sound.Play(volume, 0f, 0f);
            else if (pick == 0)
                sound2.Play(volume, 0f, 0f);
            else
                sound3.Play(volume, 0f, 0f);
        }

        /// <summary>
        /// Passes the cursor rectangle to each text's Update; only the list for the current state
        /// gets this call each frame.
        /// </summary>
        private void UpdateTexts(List<Text> texts)
        {
            foreach (Text text in texts)
            {
                text.Update(mouseTexture.imageRect);
            }
        }

        /// <summary>
        /// Steps to the next or previous label in spawn, wrapping at the ends. For example, "A
        /// LOT" forward gives "LITTLE", and "LITTLE" backward gives "A   LOT". An unknown current
        /// label gives index -1, so forward yields the first label and backward the last.
        /// </summary>
        private string NextSpawn(string current, bool forward)
        {
            int index = spawn.FindIndex(x => x == current);
            if (forward)
                return index < spawn.Count - 1 ? spawn[index + 1] : spawn[0];
            return index > 0 ? spawn[index - 1] : spawn[spawn.Count - 1];
        }

        /// <summary>
        /// One frame of menu logic: refresh input and the cursor, play a click sound, then handle
        /// only the branch for the current state. Clicks with either mouse button count, and on
        /// value entries the button picks the direction.
        /// </summary>
        public void Update()
        {
            input.Update(true);
            mouseTexture.imageRect.X = (int)input.mouseCoords.X;
            mouseTexture.imageRect.Y = (int)input.mouseCoords.Y;
            oldState = state;

            bool clicked = input.ClickLeft() || input.ClickRight();

            // Runs before this frame's UpdateTexts, so it reads the touching flags left from the
            // previous Update, across every list; a click on QUIT plays no sound.
            if (textAll.Any(list => list.Any(t => t.touching && t != main_Quit && clicked)))
            {
                // If any touched entry is not DimGray, one of the sell sounds plays; otherwise one
                // of the mine sounds.
                if (textAll.Any(list => list.Any(t => t.touching && t.colorOld != Color.DimGray)))
                    Sound(button1, button2, button3, 1f);
                else
                    Sound(noButton1, noButton2, noButton3, 1f);
            }

            if (state == states.main)
            {
                UpdateTexts(textMain);
                if (clicked)
                {
                    if (main_Play.touching)
                    {
                        state = states.play;
                        // The clicked entry's flag is cleared by hand because its list stops going
                        // to UpdateTexts after the state change, while the sound check keeps
                        // scanning it; a flag left set would play sounds on later clicks.
                        main_Play.touching = false;
                    }
                    else if (main_Settings.touching)
                    {
                        state = states.settings;
                        main_Settings.touching = false;
                    }
                    else if (main_Quit.touching)
                    {
                        state = states.quit;
                        main_Quit.touching = false;
                    }
                }
            }
            else if (state == states.play)
            {
                UpdateTexts(textPlay);
                if (clicked)
                {
                    if (play_New.touching)
                    {
                        state = states.newGame;
                        play_New.touching = false;
                    }
                    else if (!play_Load.touching && play_Back.touching)
                    {
                        state = states.main;
                        play_Back.touching = false;
                    }
                }
            }
            else if (state == states.settings)
            {
                UpdateTexts(textSettings);
                if (clicked)
                {
                    if (settings_Video.touching)
                    {
                        state = states.video;
                        // Resyncs the pending resolution with the window each time the video
                        // screen opens.
                        res = CurrentResolution();
                        settings_Video.touching = false;
                    }
                    else if (!settings_Audio.touching)
                    {
                        if (settings_Controls.touching)
                        {
                            state = states.controls;
                            settings_Controls.touching = false;
                        }
                        else if (settings_Back.touching)
                        {
                            state = states.main;
                            settings_Back.touching = false;
                        }
                    }
                }
            }
            else if (state == states.controls)
            {
                UpdateTexts(textControls);
                if (clicked)
                {
                    if (controls_P1.touching)
                    {
                        // The chosen player number is kept in controlN as the controlChange screen
                        // opens.
                        controlN = 1;
                        state = states.controlChange;
                        controls_P1.touching = false;
                    }
                    else if (controls_P2.touching)
                    {
                        controlN = 2;
                        state = states.controlChange;
                        controls_P2.touching = false;
                    }
                    else if (controls_P3.touching)
                    {
                        controlN = 3;
                        state = states.controlChange;
                        controls_P3.touching = false;
                    }
                    else if (controls_P4.touching)
                    {
                        controlN = 4;
                        state = states.controlChange;
                        controls_P4.touching = false;
                    }
                    else if (controls_Back.touching)
                    {
                        state = states.settings;
                        controls_Back.touching = false;
                    }
                }
            }
            else if (state == states.controlChange)
            {
                UpdateTexts(textControlChange);
                // Only BACK acts on this screen; TYPE and CHANGE CONTROLS do nothing.
                if (clicked && !controlChange_Type.touching && !controlChange_Keys.touching && controlChange_Back.touching)
                {
                    state = states.controls;
                    controlChange_Back.touching = false;
                }
            }
            else if (state == states.video)
            {
                UpdateTexts(textVideo);
                if (clicked)
                {
                    if (video_Resolution.touching)
                    {
                        // A left click steps forward through resList and a right click steps
                        // backward, wrapping. For example, 1920x1080 (index 10) left-clicked gives
                        // 2560x1440, and again gives 1280x720. If res is (0, 0) the index is -1,
                        // so left gives 1280x720 and right gives 2560x1440.
                        int index = resList.FindIndex(x => x == res);
                        if (input.ClickLeft())
                            res = index < resList.Count - 1 ? resList[index + 1] : resList[0];
                        else
                            res = index > 0 ? resList[index - 1] : resList[resList.Count - 1];
                        // -100 keeps the entry on its index-0 row in textVideo.
                        ResetPosition(video_Resolution, ResolutionText(), -100);
                    }
                    else if (video_Fullscreen.touching)
                    {
                        // Only the pending flag toggles; the window changes when APPLY is clicked.
                        fullscreen = !fullscreen;
                        ResetPosition(video_Fullscreen, "FULLSCREEN:   " + fullscreen.ToString().ToUpper(), -50);
                    }
                    else if (video_Apply.touching)
                    {
                        // Applies and saves both pending values; the state stays on the video
                        // screen.
                        SaveSettings();
                    }
                    else if (video_Back.touching)
                    {
                        state = states.settings;
                        // Leaving discards unapplied choices by reloading them from the device and
                        // relabelling both entries.
                        fullscreen = graphics.IsFullScreen;
                        res = CurrentResolution();
                        ResetPosition(video_Resolution, ResolutionText(), -100);
                        ResetPosition(video_Fullscreen, "FULLSCREEN:   " + fullscreen.ToString().ToUpper(), -50);
                        video_Back.touching = false;
                    }
                }
            }
            else if (state == states.newGame)
            {
                UpdateTexts(textNewGame);
                if (clicked)
                {
                    if (newGame_Start.touching)
                    {
                        // Switches to the game state with the spawn choices already stored in
                        // shared; no menu list is drawn for that state.
                        state = states.game;
                    }
                    else if (newGame_Stone.touching)
                    {
                        // A left click moves to the next amount and a right click to the previous
                        // one.
                        shared.stoneSpawn = NextSpawn(shared.stoneSpawn, input.ClickLeft());
                        ResetPosition(newGame_Stone, "STONE:   " + shared.stoneSpawn, -50);
                    }
                    else if (newGame_Dirt.touching)
                    {
                        shared.dirtSpawn = NextSpawn(shared.dirtSpawn, input.ClickLeft());
                        // Offset 0 is the dirt entry's row, index 2 of textNewGame.
                        ResetPosition(newGame_Dirt, "DIRT:   " + shared.dirtSpawn, 0);
                    }
                    else if (newGame_Back.touching)
                    {
                        state = states.play;
                        newGame_Back.touching = false;
                    }
                }
            }
        }

        /// <summary>
        /// Draws each text, then, for a touched one, the highlight panel at x 0 on that text's row
        /// at the menu scale.
        /// </summary>
        private void DrawTexts(List<Text> texts, GameTime gameTime)
        {
            foreach (Text text in texts)
            {
                text.Draw(gameTime);
                if (text.touching)
                {
                    backPanel.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(0f, text.position.Y), scale);
                }
            }
        }

        /// <summary>
        /// Immediate sorting draws in call order, so the background and logo come first, the panel
        /// lands over its text and the cursor over everything. PointClamp samples
        /// nearest-neighbour, so scaled images stay unblurred.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullCounterClockwise, null, null);

            back.DrawImage(gameTime, spriteBatch, Color.White, Vector2.Zero, 6f);
            // Centers the logo by subtracting its frame width, scaled by 8, from the buffer width
            // and halving the rest.
            icon.DrawImage(gameTime, spriteBatch, Color.White, new Vector2((graphics.PreferredBackBufferWidth - icon.frameSize.X * 8) / 2, 24f), 8f);

            // The game and quit states draw no list, leaving only the background, logo and cursor.
            if (state == states.main)
                DrawTexts(textMain, gameTime);
            else if (state == states.play)
                DrawTexts(textPlay, gameTime);
            else if (state == states.settings)
                DrawTexts(textSettings, gameTime);
            else if (state == states.controls)
                DrawTexts(textControls, gameTime);
            else if (state == states.controlChange)
                DrawTexts(textControlChange, gameTime);
            else if (state == states.video)
                DrawTexts(textVideo, gameTime);
            else if (state == states.newGame)
                DrawTexts(textNewGame, gameTime);

            mouseTexture.DrawImage(gameTime, spriteBatch, Color.White, input.mouseCoords, scale);
            spriteBatch.End();
        }

        /// <summary>
        /// The menu screens plus two exit states, game and quit, which Update sets but never
        /// handles itself.
        /// </summary>
        public enum states
        {
            main = 0,
            play = 1,
            newGame = 2,
            settings = 3,
            controls = 4,
            controlChange = 5,
            video = 6,
            game = 7,
            quit = 8
        }
    }
}
