/*
 * Runs one play session of a two-player tile farming game. LoadContent builds a 734-cell board as
 * parallel per-cell arrays (tile, item, stack count, price, timers) and loads sprites, sounds and
 * menu text. Update then drives input, the pause and quit menus, a five-minute day and one-minute
 * night cycle with a payment after each night, and per-cell growth and payout timers. Through
 * PlayerUpdate it also drives each player's movement, interactions and carried item. Draw renders
 * everything from the same arrays and also advances coin animations, so LoadContent must run
 * before Update or Draw. state and game_Over are public: state reaches mainMenu or quitReal
 * through the quit menu, and game_Over is set when a night's payment leaves money below zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace Speed_farmers
{
    /// <summary>
    /// All board data lives in parallel arrays indexed by cell number (0..733) or by player number,
    /// so a change to one array usually needs matching changes to its siblings in LoadContent,
    /// PlayerUpdate, Update and Draw.
    /// </summary>
    class Main
    {
        /// <summary>
        /// tiles.tiles is indexed by tileN values, and tiles.plant and tiles.plantWhite by
        /// [pickupNAll, itemNAll], so those values must stay inside the table bounds whenever a
        /// cell holds an item.
        /// </summary>
        Tiles tiles;
        GraphicsDevice graphicsDevice;
        GraphicsDeviceManager graphics;
        private ContentManager content;
        GameWindow window;
        /// <summary>
        /// Top-left pixel position of each cell; coordCollision holds the matching 36×36 rectangles
        /// (6 × scale) that PlayerUpdate tests the player against.
        /// </summary>
        Vector2[] coords;
        Rectangle[] coordCollision;
        /// <summary>
        /// scale multiplies every board sprite, so 6 source pixels become 36 screen pixels per
        /// tile; scale2 is used only for the menu panel and the mouse cursor.
        /// </summary>
        int scale = 6, scale2 = 4;
        SpriteBatch spriteBatch;
        private Texture2D blankTexture;
        private Texture2D playerT;
        Image red, green, coin, night, light, back, frame, icon, mouseTexture, backPanel;
        /// <summary>
        /// player and player2 are the two entries of players; playerEffect is never run by
        /// PlayerUpdate and is snapped onto player2 while input.playerEffect is set.
        /// </summary>
        Player player, player2, playerEffect;
        /// <summary>
        /// X_Offset and Y_Offset center the board; dSInt and sSInt are the random-roll thresholds
        /// for tiles 1 and 2 when the board is generated; time is the millisecond limit Draw uses
        /// in one coin-animation branch.
        /// </summary>
        int X_Offset, Y_Offset, sSInt, dSInt, time;
        Shared shared;
        List<Player> players;
        Input input;
        /// <summary>
        /// money is rounded to two decimals after every change; pay is the amount taken at the end
        /// of each night and grows with days.
        /// </summary>
        float money, pay;
        public int days;
        /// <summary>
        /// Each action has three sound variants, passed together to Sound, which plays one of them.
        /// </summary>
        SoundEffect field1, field2, field3, plant1, plant2, plant3, done1, done2, done3, down1, down2, down3, pickup1, pickup2, pickup3, sell1, sell2, sell3, water1, water2, water3, poop1, poop2, poop3, noPoo1, noPoo2, noPoo3;
        SoundEffect p1, p2, p3, join1, join2, join3, mine1, mine2, mine3, rockP1, rockP2, rockP3;
        Text pause_Resume, pause_Quit, Quit_MM, Quit_Quit, Quit_Back, paused;
        Color[] color;
        /// <summary>
        /// Per-player move step in pixels per update; speedDiag is the per-axis step used when
        /// keyboard player 0 moves diagonally.
        /// </summary>
        float[] speed, speedDiag;
        SpriteFont font, font2;
        public enum states
        {
            game,
            pause,
            mainMenu,
            quit,
            quitReal
        };
        /// <summary>
        /// Menu flow: game goes to pause on a pause press, pause to quit through QUIT, quit to
        /// mainMenu, quitReal or back to pause; RESUME or a later pause press returns to game.
        /// </summary>
        public states state;
        /// <summary>
        /// timer holds each cell's growth or payout clock, coinTimer its coin animation clock,
        /// pooTimer each player's 40-second cooldown; all stop on pause, and on resume cell clocks
        /// restart only if they had already run, cooldowns only for players still waiting.
        /// </summary>
        Stopwatch[] timer, pooTimer, coinTimer;
        /// <summary>
        /// dayTimer measures the current day (5 min) or night (1 min); wait measures time since
        /// pausing so a pause press cannot resume before 50 ms.
        /// </summary>
        Stopwatch dayTimer, wait;
        /// <summary>
        /// day selects day or night; pickupDisconnect forces one pickup pass for player 1 when the
        /// second gamepad disconnects; update gates all player updates and is false while paused.
        /// </summary>
        bool day = true, pickupDisconnect, update;
        /// <summary>
        /// Per cell: tileN is the tile index, plantTileN the stack count shown in Draw, pickupNAll
        /// and itemNAll the item's row and column in tiles.plant with itemNAll -1 meaning empty,
        /// fieldN the harvests left. Per player (four slots): pickupN and itemN the carried item,
        /// water the charges left.
        /// </summary>
        int[] tileN, plantTileN, pickupNAll, itemNAll, fieldN, pickupN, itemN, water;
        /// <summary>
        /// Per player: the walking and standing flags record the active animation so its start
        /// frame is set only on a change; greenB and redB choose the marker above the player;
        /// pickup means an item is carried; poo is restored by pooTimer. Per cell: coinB marks a
        /// coin animation, placeB allows drops.
        /// </summary>
        bool[] standing, walkingLeft, walkingRight, walkingUp, walkingDown, greenB, redB, pickup, poo, coinB, placeB;
        bool done = false;
        /// <summary>
        /// Per-cell price, used only by cells with tileN 22; Draw prints it on the cell and
        /// PlayerUpdate changes it as those cells step through their stock.
        /// </summary>
        float[] price;
        public bool game_Over = false;
        List<Text> textPause, textQuit;
        List<List<Text>> textAll;
        /// <summary>
        /// Per-cell flag for the white outline around an item; PlayerUpdate sets it for qualifying
        /// items under a player and clears it once no active player overlaps the cell.
        /// </summary>
        bool[] indicator;

        /// <summary>
        /// Only stores the shared graphics and content objects; every array and asset is created in
        /// LoadContent, which must run before Update or Draw.
        /// </summary>
        public Main(GraphicsDevice graphicsDevice, GraphicsDeviceManager graphics, ContentManager content, GameWindow window, Shared shared)
        {
            this.graphicsDevice = graphicsDevice;
            this.graphics = graphics;
            this.content = content;
            this.window = window;
            this.shared = shared;
        }
        /// <summary>
        /// Resets the session and rebuilds everything, so calling it again starts a fresh board
        /// with money 0, day 1 and pay 5.
        /// </summary>
        public void LoadContent()
        {
            // The board is 1188×756 pixels, 33×21 tiles of 36 pixels; these offsets center it in
            // the back buffer, e.g. a 1920×1080 buffer gives X_Offset 366 and Y_Offset 162.
            X_Offset = (graphics.PreferredBackBufferWidth - 1188) / 2;
            Y_Offset = (graphics.PreferredBackBufferHeight - 756) / 2;

            state = states.game;
            pay = 5;
            money = 0;
            days = 1;
            time = 1000;
            game_Over = false;
            update = true;
            int i = 0, p = 0, s = 0;
            input = new Input();
            input.LoadContent(false, graphics);
            tiles = new Tiles();
            tiles.Loadcontent(content, graphicsDevice);
            // Maps the menu string to the threshold for tile 1; a string matching none of the
            // three leaves dSInt at its previous value.
            if (shared.dirtSpawn == "LITTLE")
            {
                dSInt = 12;
            }
            else if (shared.dirtSpawn == "NORMAL")
            {
                dSInt = 24;
            }
            else if (shared.dirtSpawn == "A   LOT")
            {
                dSInt = 48;
            }
            // sSInt is stored as an upper bound on top of dSInt, so the tile-2 band is the
            // difference: NORMAL and NORMAL give 24 and 42, a band 18 wide.
            if (shared.stoneSpawn == "LITTLE")
            {
                sSInt = dSInt + 9;
            }
            else if (shared.stoneSpawn == "NORMAL")
            {
                sSInt = dSInt + 18;
            }
            else if (shared.stoneSpawn == "A   LOT")
            {
                sSInt = dSInt + 36;
            }
            playerT = content.Load<Texture2D>("Images/Player");
            red = new Image(playerT, new Point(6, 8), new Point(2, 0));
            green = new Image(playerT, new Point(6, 8), new Point(3, 0));
            coin = new Image(playerT, new Point(6, 8), new Point(2, 1));
            night = new Image(content.Load<Texture2D>("Images/Night"), new Point(198, 126), new Point(0, 0));
            light = new Image(content.Load<Texture2D>("Images/Light"), new Point(18, 18), new Point(0, 0));
            back = new Image(content.Load<Texture2D>("Images/back"), new Point(468, 287), new Point(0, 0));
            frame = new Image(content.Load<Texture2D>("Images/Frame"), new Point(205, 133), new Point(0, 0));
            icon = new Image(content.Load<Texture2D>("Images/SF_Icon"), new Point(38, 17), new Point(0, 0));
            // Start positions are board-relative before the offsets are added: player at (108, 72)
            // and player2 at (156, 72) with scale 6.
            player = new Player(graphicsDevice, playerT, new Vector2(18 * scale + X_Offset, 12 * scale + Y_Offset), new Point(6, 8), new Point(0, 0), new Point(0, 0), new Point(2, 0), 1000, scale);
            player2 = new Player(graphicsDevice, playerT, new Vector2(26 * scale + X_Offset, 12 * scale + Y_Offset), new Point(6, 8), new Point(0, 5), new Point(0, 5), new Point(2, 0), 1000f, scale);
            playerEffect = new Player(graphicsDevice, playerT, new Vector2(26 * scale + X_Offset, 12 * scale + Y_Offset), new Point(6, 8), new Point(2, 2), new Point(2, 2), new Point(0, 7), 100, scale);
            backPanel = new Image(content.Load<Texture2D>("Images/Backp"), new Point(1000, 10), new Point(0, 0));
            mouseTexture = new Image(content.Load<Texture2D>("Images/Mouse_Texture"), new Point(3, 3), new Point(0, 0));
            // The 3×3 cursor sprite's rectangle is enlarged to 18×18, and that rectangle is what
            // Update passes to each menu Text.
            mouseTexture.imageRect.Size = new Point(3 * scale, 3 * scale);
            players = new List<Player>();
            players.Add(player);
            players.Add(player2);
            // 734 cells are one row of 34 plus twenty rows of 35, filled row by row by the loop
            // below; every per-cell array is sized from this count.
            coords = new Vector2[734];
            coordCollision = new Rectangle[coords.Count()];
            timer = new Stopwatch[coords.Count()];
            coinTimer = new Stopwatch[coords.Count()];
            tileN = new int[coords.Count()];
            plantTileN = new int[coords.Count()];
            pickupNAll = new int[coords.Count()];
            fieldN = new int[coords.Count()];
            itemNAll = new int[coords.Count()];
            price = new float[coords.Count()];
            coinB = new bool[coords.Count()];
            placeB = new bool[coords.Count()];
            indicator = new bool[coords.Count()];
            // Per-player arrays have four slots; only indices below input.players are updated and
            // drawn, while the pause code steps over all four cooldown timers.
            pickupN = new int[4];
            itemN = new int[4];
            water = new int[4];
            standing = new bool[4];
            walkingLeft = new bool[4];
            walkingRight = new bool[4];
            walkingUp = new bool[4];
            walkingDown = new bool[4];
            greenB = new bool[4];
            redB = new bool[4];
            pickup = new bool[4];
            poo = new bool[4];
            speed = new float[4];
            speedDiag = new float[4];
            pooTimer = new Stopwatch[4];
            for (int t = 0; t < standing.Count(); t++)
            {
                standing[t] = false;
                walkingLeft[t] = false;
                walkingRight[t] = false;
                walkingUp[t] = false;
                walkingDown[t] = false;
                greenB[t] = false;
                redB[t] = false;
                pickup[t] = false;
                poo[t] = true;
                speed[t] = (3.2f);
                // Keeps a diagonal keyboard step as long as a straight one: sqrt(3.2² / 2) ≈ 2.26
                // on each axis gives a combined step of 3.2.
                speedDiag[t] = (float)Math.Sqrt(speed[t] * speed[t] / 2);
                pooTimer[t] = new Stopwatch();
            }
            // Builds the grid row by row: p counts positions in the row and i is the row. The tile
            // rules below read p after it has been updated, so most cells are tested with p one
            // higher than the column they are drawn in.
            for (int x = 0; x < coords.Count(); x++)
            {
                timer[x] = new Stopwatch();
                coinTimer[x] = new Stopwatch();
                pickupNAll[x] = 1;
                itemNAll[x] = -1;
                placeB[x] = true;
                // The position uses p before the increment, and column 0 sits one tile left of
                // X_Offset; in row 0 cell x is drawn in column x and tested with p = x + 1, so x =
                // 33 lands at board pixel 1152, the last column, and gets p 34.
                if (p < 34)
                {
                    coords[x] = new Vector2(-(6 * scale) + p * 6 * scale + X_Offset, i * 6 * scale + Y_Offset);
                    p++;
                }
                else
                {
                    // A new row sets p to 0 without incrementing it, so the next cell also lands
                    // in column 0; each later row therefore holds 35 cells, the first two both in
                    // column 0 with p 0 and 1, which always get tile 18.
                    i++;
                    p = 0;
                    coords[x] = new Vector2(-(6 * scale) + p * 6 * scale + X_Offset, i * 6 * scale + Y_Offset);
                }
                coordCollision[x] = new Rectangle(new Point((int)coords[x].X, (int)coords[x].Y), new Point(6 * scale, 6 * scale));
                // Top row: fixed tiles chosen by p, with p 34 as the last column.
                if (i == 0)
                {
                    if (p == 0 || p == 1)
                    {
                        tileN[x] = 18;
                    }
                    else if (p == 2)
                    {
                        tileN[x] = 8;
                    }
                    else if (p == 3)
                    {
                        tileN[x] = 10;
                    }
                    else if (p == 34)
                    {
                        tileN[x] = 16;
                    }
                    else
                    {
                        tileN[x] = 13;
                    }
                }
                else if (i == 20)
                {
                    // Bottom row (i = 20) follows the same pattern as the top row with its own
                    // tile numbers.
                    if (p == 0 || p == 1)
                    {
                        tileN[x] = 18;
                    }
                    else if (p == 2)
                    {
                        tileN[x] = 5;
                    }
                    else if (p == 3)
                    {
                        tileN[x] = 9;
                    }
                    else if (p == 34)
                    {
                        tileN[x] = 15;
                    }
                    else
                    {
                        tileN[x] = 14;
                    }
                }
                else
                {
                    // Interior rows: p 2 and 3 are fixed tiles with special cases on rows 9 and
                    // 10, p 4 to 12 hold fixtures on rows 1, 2, 7–13, 18 and 19, p 34 is the last
                    // column, and every other interior cell is rolled at random.
                    if (p == 2)
                    {
                        if (i == 10)
                        {
                            tileN[x] = 12;
                        }
                        else
                        {
                            tileN[x] = 5;
                        }
                    }
                    else if (p == 3)
                    {
                        if (i == 9)
                        {
                            tileN[x] = 11;
                        }
                        else if (i == 10)
                        {
                            tileN[x] = 6;
                        }
                        else
                        {
                            tileN[x] = 7;
                        }
                    }
                    else if (p == 4 && (i == 1 || i == 2 || i == 7 || i == 8 || i == 9 || i == 10 || i == 11 || i == 12 || i == 13 || i == 18 || i == 19))
                    {
                        // placeB false on these fixed cells makes PlayerUpdate refuse any drop
                        // onto them.
                        if (i == 1)
                        {
                            tileN[x] = 19;
                            placeB[x] = false;
                        }
                        else if (i == 2)
                        {
                            tileN[x] = 2;
                            // A pre-placed item of row 2, column 6 with a stack count of 10, which
                            // Draw prints on the cell.
                            pickupNAll[x] = 2;
                            plantTileN[x] = 10;
                            itemNAll[x] = 6;
                        }
                        else if (i == 7 || i == 8 || i == 9 || i == 11 || i == 12 || i == 13)
                        {
                            tileN[x] = 17;
                        }
                        else if (i == 10)
                        {
                            tileN[x] = 6;
                        }
                        else if (i == 18)
                        {
                            tileN[x] = 26;
                            placeB[x] = false;
                        }
                        else if (i == 19)
                        {
                            tileN[x] = 21;
                            placeB[x] = false;
                        }
                    }
                    else if (p == 5 && (i == 1 || i == 2 || i == 19))
                    {
                        if (i == 1)
                        {
                            tileN[x] = 23;
                            placeB[x] = false;
                        }
                        else if (i == 2)
                        {
                            tileN[x] = 2;
                        }
                        else if (i == 19)
                        {
                            // Shop cells use tileN 22 with a row, an item and a price;
                            // PlayerUpdate sells from them and Draw prints the price instead of a
                            // stack count.
                            tileN[x] = 22;
                            pickupNAll[x] = 0;
                            itemNAll[x] = 3;
                            price[x] = 7.5f;
                            placeB[x] = false;
                        }
                    }
                    else if ((p >= 6 && p <= 12) && i == 19)
                    {
                        // Row 19 from p 6 to 12 continues the shop; the tileN and placeB
                        // assignments after this chain apply to all seven cells.
                        if (p == 6)
                        {
                            pickupNAll[x] = 0;
                            itemNAll[x] = 4;
                            price[x] = 10;
                        }
                        else if (p == 7)
                        {
                            pickupNAll[x] = 0;
                            itemNAll[x] = 11;
                            price[x] = 23;
                        }
                        else if (p == 8)
                        {
                            pickupNAll[x] = 0;
                            itemNAll[x] = 12;
                            price[x] = 3.3f;
                        }
                        else if (p == 9)
                        {
                            // These four cells sell item 6 from rows 1 to 4 at rising prices; the
                            // restock chain in PlayerUpdate has no case for them, so they never
                            // change or sell out.
                            pickupNAll[x] = 1;
                            itemNAll[x] = 6;
                            price[x] = 0.4f;
                        }
                        else if (p == 10)
                        {
                            pickupNAll[x] = 2;
                            itemNAll[x] = 6;
                            price[x] = 1.0f;
                        }
                        else if (p == 11)
                        {
                            pickupNAll[x] = 3;
                            itemNAll[x] = 6;
                            price[x] = 1.4f;
                        }
                        else if (p == 12)
                        {
                            pickupNAll[x] = 4;
                            itemNAll[x] = 6;
                            price[x] = 1.8f;
                        }
                        tileN[x] = 22;
                        placeB[x] = false;
                    }
                    else if (p == 6 && (i == 1 || i == 2))
                    {
                        // On row 1 this cell starts with item 1 of row 0, which the pickup branch
                        // hands over once; on both rows the tile is 2.
                        if (i == 1)
                        {
                            pickupNAll[x] = 0;
                            itemNAll[x] = 1;
                        }
                        tileN[x] = 2;
                    }
                    else if (p == 34)
                    {
                        tileN[x] = 7;
                    }
                    else
                    {
                        // Random fill: s below dSInt gives tile 1, s from dSInt up to sSInt − 1
                        // gives tile 2, anything higher gives tile 0; with NORMAL and NORMAL, s =
                        // 30 falls in 24..41 and yields tile 2.
                        s = StaticRandom.Instance.Next(0, 100 + 1);
                        if (s >= 0 && s < dSInt)
                        {
                            tileN[x] = 1;
                        }
                        else if (s >= dSInt && s < sSInt)
                        {
                            tileN[x] = 2;
                        }
                        else
                        {
                            tileN[x] = 0;
                        }
                    }
                    // Overrides any choice above for the first two cells of each interior row, so
                    // column 0 is always tile 18, which Draw skips.
                    if (p == 1 || p == 0)
                    {
                        tileN[x] = 18;
                    }
                }
            }
            spriteBatch = new SpriteBatch(graphicsDevice);
            field1 = content.Load<SoundEffect>("field1");
            field2 = content.Load<SoundEffect>("field2");
            field3 = content.Load<SoundEffect>("field3");
            plant1 = content.Load<SoundEffect>("plant1");
            plant2 = content.Load<SoundEffect>("plant2");
            plant3 = content.Load<SoundEffect>("plant3");
            done1 = content.Load<SoundEffect>("done1");
            done2 = content.Load<SoundEffect>("done2");
            done3 = content.Load<SoundEffect>("done3");
            down1 = content.Load<SoundEffect>("down1");
            down2 = content.Load<SoundEffect>("down2");
            down3 = content.Load<SoundEffect>("down3");
            pickup1 = content.Load<SoundEffect>("pickup1");
            pickup2 = content.Load<SoundEffect>("pickup2");
            pickup3 = content.Load<SoundEffect>("pickup3");
            sell1 = content.Load<SoundEffect>("sell1");
            sell2 = content.Load<SoundEffect>("sell2");
            sell3 = content.Load<SoundEffect>("sell3");
            water1 = content.Load<SoundEffect>("water1");
            water2 = content.Load<SoundEffect>("water2");
            water3 = content.Load<SoundEffect>("water3");
            poop1 = content.Load<SoundEffect>("poop1");
            poop2 = content.Load<SoundEffect>("poop2");
            poop3 = content.Load<SoundEffect>("poop3");
            noPoo1 = content.Load<SoundEffect>("noPoo1");
            noPoo2 = content.Load<SoundEffect>("noPoo2");
            noPoo3 = content.Load<SoundEffect>("noPoo3");
            p1 = content.Load<SoundEffect>("p1");
            p2 = content.Load<SoundEffect>("p2");
            p3 = content.Load<SoundEffect>("p3");
            join1 = content.Load<SoundEffect>("join1");
            join2 = content.Load<SoundEffect>("join2");
            join3 = content.Load<SoundEffect>("join3");
            mine1 = content.Load<SoundEffect>("mine1");
            mine2 = content.Load<SoundEffect>("mine2");
            mine3 = content.Load<SoundEffect>("mine3");
            rockP1 = content.Load<SoundEffect>("rockP1");
            rockP2 = content.Load<SoundEffect>("rockP2");
            rockP3 = content.Load<SoundEffect>("rockP3");
            font = content.Load<SpriteFont>("Pixelfont");
            font2 = content.Load<SpriteFont>("PixelfontBig");
            // Entries are centered horizontally with MeasureString; QUIT is centered vertically
            // using the height of "TEST", and the others are placed in 50-pixel steps from it.
            pause_Quit = new Text(graphicsDevice, "QUIT", font2, new Vector2(((graphics.PreferredBackBufferWidth - font2.MeasureString("QUIT").X) / 2), ((graphics.PreferredBackBufferHeight - font2.MeasureString("TEST").Y) / 2)), new Color(255, 114, 70));
            pause_Resume = new Text(graphicsDevice, "RESUME", font2, new Vector2(((graphics.PreferredBackBufferWidth - font2.MeasureString("RESUME").X) / 2), pause_Quit.position.Y - 50), new Color(255, 114, 70));
            Quit_Quit = new Text(graphicsDevice, "QUIT", font2, new Vector2(((graphics.PreferredBackBufferWidth - font2.MeasureString("QUIT").X) / 2), ((graphics.PreferredBackBufferHeight - font2.MeasureString("TEST").Y) / 2)), new Color(255, 114, 70));
            Quit_MM = new Text(graphicsDevice, "QUIT TO MAIN MENU", font2, new Vector2(((graphics.PreferredBackBufferWidth - font2.MeasureString("QUIT TO MAIN MENU").X) / 2), Quit_Quit.position.Y - 50), new Color(255, 114, 70));
            Quit_Back = new Text(graphicsDevice, "BACK", font2, new Vector2(((graphics.PreferredBackBufferWidth - font2.MeasureString("BACK").X) / 2), Quit_Quit.position.Y + 50), new Color(255, 114, 70));
            paused = new Text(graphicsDevice, "PAUSED", font2, new Vector2(((graphics.PreferredBackBufferWidth - font2.MeasureString("PAUSED").X) / 2), pause_Quit.position.Y - 100), Color.DimGray, false);
            // textPause and textQuit share the same PAUSED heading object; textAll groups both
            // lists for the click-sound check in Update.
            textPause = new List<Text>();
            textPause.Add(paused);
            textPause.Add(pause_Resume);
            textPause.Add(pause_Quit);

            textQuit = new List<Text>();
            textQuit.Add(paused);
            textQuit.Add(Quit_MM);
            textQuit.Add(Quit_Quit);
            textQuit.Add(Quit_Back);

            textAll = new List<List<Text>>();
            textAll.Add(textPause);
            textAll.Add(textQuit);

            // A 1×1 white texture filled from a one-element Color array.
            blankTexture = new Texture2D(graphicsDevice, 1, 1);
            color = new Color[1];
            color[0] = Color.White;
            blankTexture.SetData(color);

            // The first day starts counting as soon as the board is loaded; wait stays stopped
            // until the game is paused.
            dayTimer = new Stopwatch();
            dayTimer.Start();
            wait = new Stopwatch();
        }
        /// <summary>
        /// Plays one of three variants at the given volume with no pitch or pan change; a draw of
        /// -1 picks the first, 0 the second, and any other value the third.
        /// </summary>
        public void Sound(SoundEffect sound, SoundEffect sound2, SoundEffect sound3, float volume)
        {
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
        /// Runs one frame for player index pi with sprite p: cooldown, outline flags, tile speed,
        /// interact and pickup actions on the cell under the player, movement, edge clamping and
        /// pausing. Update calls it for each active player, and once more for player 1 when its
        /// gamepad disconnects.
        /// </summary>
        public void PlayerUpdate(Player p,int pi)
        {
            // While poo is false the cooldown runs; after 40 000 ms the flag is restored and the
            // timer zeroed, so the tile-23 interaction works again.
            if (!poo[pi])
            {
                if (!pooTimer[pi].IsRunning)
                {
                    pooTimer[pi].Start();
                }
                else if (pooTimer[pi].ElapsedMilliseconds > 40000)
                {
                    poo[pi] = true;
                    pooTimer[pi].Reset();
                    Sound(p1, p2, p3, 0.25f);
                }
            }
            // Clears outlines on cells that no active player overlaps; with two players a cell
            // stays lit while either player touches it, even though this method runs once per
            // player.
            for (int s = 0; s < coords.Count(); s++)
            {
                switch (input.players)
                {
                    case 1:
                        if (indicator[s] && players[0].rect.Intersects(coordCollision[s]) == false)
                        {
                            indicator[s] = false;
                        }
                        break;
                    case 2:
                        if (indicator[s] && players[0].rect.Intersects(coordCollision[s]) == false && players[1].rect.Intersects(coordCollision[s]) == false)
                        {
                            indicator[s] = false;
                        }
                        break;
                }
            }
            // FindIndex returns the lowest-numbered cell the player overlaps; cells are numbered
            // row by row, so when the player spans several tiles the top row wins. Every action
            // below works on that single cell i.
            if (coordCollision.Any(x => p.rect.Intersects(x)))
            {
                int i = Array.FindIndex<Rectangle>(coordCollision, x => p.rect.Intersects(x));
                if (itemNAll[i] != -1)
                {
                    // Lights the outline for row-0 items and for items 5 or 6 on any row other
                    // than -1.
                    if ((pickupNAll[i] == 0) || ((pickupNAll[i] != -1) && ((itemNAll[i] == 5) || (itemNAll[i] == 6))))
                    {
                        indicator[i] = true;
                    }
                }
                // Turns the outline off once the cell no longer holds such an item, so a changed
                // or emptied cell is not left lit while the player still stands on it.
                if ((indicator[i]) && (pickupNAll[i] != 0))
                {
                    if ((pickupNAll[i] == -1) || ((itemNAll[i] != 5) && (itemNAll[i] != 6)))
                    {
                        indicator[i] = false;
                    }
                }
                // Tile 2 gives speed 4.2, tiles 4, 20 and 25 give 2.2, anything else 3.2; the !=
                // checks recompute speedDiag only when the speed actually changes.
                if ((speed[pi] != 4.2f) && (tileN[i] == 2))
                {
                    speed[pi] = 4.2f;
                    speedDiag[pi] = (float)Math.Sqrt(speed[pi] * speed[pi] / 2);
                }
                else if ((speed[pi] != 2.2f) && ((tileN[i] == 4) || (tileN[i] == 20) || (tileN[i] == 25)))
                {
                    speed[pi] = 2.2f;
                    speedDiag[pi] = (float)Math.Sqrt(speed[pi] * speed[pi] / 2);
                }
                else if ((speed[pi] != (3.2f)) && (tileN[i] != 2) && (tileN[i] != 4) && (tileN[i] != 20) && (tileN[i] != 25))
                {
                    speed[pi] = (3.2f);
                    speedDiag[pi] = (float)Math.Sqrt(speed[pi] * speed[pi] / 2);
                }
                // Marker above the player: green when the cell's item has reached 4, the stage the
                // pickup branch harvests, red while it is 0 to 3, none otherwise; on row-0 cells
                // the previous marker is left in place.
                if (pickupNAll[i] != 0)
                {
                    if (itemNAll[i] == 4)
                    {
                        greenB[pi] = true;
                        redB[pi] = false;
                    }
                    else if (itemNAll[i] < 4 && itemNAll[i] != -1)
                    {
                        redB[pi] = true;
                        greenB[pi] = false;
                    }
                    else
                    {
                        redB[pi] = false;
                        greenB[pi] = false;
                    }
                }
                // Interact actions: several independent checks follow, and an earlier one can
                // change tileN or the carried item before a later one tests it.
                if (input.Interact(pi))
                {
                    // Uses on an empty cell need a carried item from row 0; only the first
                    // matching case of this chain runs.
                    if ((pickup[pi]) && (itemNAll[i] == -1) && (pickupN[pi] == 0))
                    {
                        // Item 1 turns tile 0 or 1 into tile 20 and gives it fieldN from Next(2, 3
                        // + 1), the number of harvests before it reverts to tile 1; the item stays
                        // carried.
                        if ((tileN[i] == 0 || tileN[i] == 1) && itemN[pi] == 1)
                        {
                            tileN[i] = 20;
                            fieldN[i] = StaticRandom.Instance.Next(2, 3 + 1);
                            Sound(field1, field2, field3, 1);
                        }
                        else if (tileN[i] == 0 && (itemN[pi] == 3 || itemN[pi] == 6 || itemN[pi] == 9 || itemN[pi] == 10))
                        {
                            // Items 3, 6, 9 and 10 put a stack of 1, 2, 3 or 4 of item 5 from row
                            // 1 on a tile-0 cell and turn it into tile 1; the carried item is
                            // kept, so it can be used again.
                            if (itemN[pi] == 3)
                            {
                                plantTileN[i] = 1;
                            }
                            else if (itemN[pi] == 6)
                            {
                                plantTileN[i] = 2;
                            }
                            else if (itemN[pi] == 9)
                            {
                                plantTileN[i] = 3;
                            }
                            else if (itemN[pi] == 10)
                            {
                                plantTileN[i] = 4;
                            }
                            tileN[i] = 1;
                            pickupNAll[i] = 1;
                            itemNAll[i] = 5;
                            Sound(field1, field2, field3, 1);
                        }
                        else if (itemN[pi] == 2 && tileN[i] == 4)
                        {
                            // Item 2 is used up on tile 4, which becomes tile 25; the growth loop
                            // in Update steps tile-25 cells twice as fast as tile-4 cells.
                            pickup[pi] = false;
                            tileN[i] = 25;
                            Sound(down1, down2, down3, 1);
                        }
                        else if (itemN[pi] == 11 && tileN[i] == 2)
                        {
                            // Item 11 on tile 2 turns it into tile 1 and leaves one item 12 of row
                            // 0 on the cell, which the pickup branch hands over and which can be
                            // stacked.
                            tileN[i] = 1;
                            pickupNAll[i] = 0;
                            itemNAll[i] = 12;
                            plantTileN[i] = 1;
                            Sound(mine1, mine2, mine3, 1);
                        }
                    }
                    // Planting: item 6 from a non-zero row dropped on an empty tile-4 or tile-25
                    // cell copies its row, moves itemNAll from -1 to 0 and starts the timer that
                    // Update uses to step it up to stage 4.
                    if ((itemNAll[i] == -1) && (pickup[pi]) && (itemN[pi] == 6) && (pickupN[pi] != 0))
                    {
                        if (tileN[i] == 4 || tileN[i] == 25)
                        {
                            pickup[pi] = false;
                            pickupNAll[i] = pickupN[pi];
                            itemNAll[i]++;
                            timer[i].Start();
                            Sound(plant1, plant2, plant3, 0.25f);
                        }
                    }
                    // Tile 23 works only while poo is set: it clears the flag, so the 40-second
                    // cooldown starts on the next call, and the tile becomes 24; otherwise only
                    // the refusal sound plays.
                    if (tileN[i] == 23)
                    {
                        if (poo[pi])
                        {
                            poo[pi] = false;
                            tileN[i] = 24;
                            Sound(poop1, poop2, poop3, 1);
                        }
                        else
                        {
                            Sound(noPoo1, noPoo2, noPoo3, 1);
                        }
                    }
                    // On tile 19, carried item 4 becomes item 5 with 2 charges and item 7 becomes
                    // item 8 with 3 charges.
                    if ((tileN[i] == 19) && (pickup[pi]) && (pickupN[pi] == 0))
                    {
                        if (itemN[pi] == 4)
                        {
                            itemN[pi] = 5;
                            water[pi] = 2;
                            Sound(water1, water2, water3, 1);
                        }
                        else if (itemN[pi] == 7)
                        {
                            itemN[pi] = 8;
                            water[pi] = 3;
                            Sound(water1, water2, water3, 1);
                        }
                    }
                    // Each use on tile 20 spends one charge and turns the cell into tile 4; at 0
                    // charges the item reverts, e.g. item 5 with 2 charges empties after two tiles
                    // and becomes item 4 again.
                    if (tileN[i] == 20 && (pickup[pi]) && (pickupN[pi] == 0))
                    {
                        if (itemN[pi] == 5)
                        {
                            water[pi]--;
                            Sound(water1, water2, water3, 1);
                            tileN[i] = 4;
                            if (water[pi] == 0)
                            {
                                itemN[pi] = 4;
                            }
                        }
                        else if (itemN[pi] == 8)
                        {
                            water[pi]--;
                            Sound(water1, water2, water3, 1);
                            tileN[i] = 4;
                            if (water[pi] == 0)
                            {
                                itemN[pi] = 7;
                            }
                        }
                    }
                    // Carried item 12 is placed on an empty cell of tile 0, 1, 4, 20 or 25, which
                    // turns it into tile 2.
                    if (itemN[pi] == 12 && itemNAll[i] == -1 && pickupN[pi] == 0 && pickup[pi])
                    {
                        if (tileN[i] == 0 || tileN[i] == 1 || tileN[i] == 4 || tileN[i] == 20 || tileN[i] == 25)
                        {
                            pickup[pi] = false;
                            tileN[i] = 2;
                            Sound(rockP1, rockP2, rockP3, 1);
                        }
                    }
                }
                // Pickup and drop: pickupDisconnect forces this branch once for player 1 and is
                // cleared at once, so it fires only on that call.
                if ((input.Pickup(pi)) || (pickupDisconnect && pi == 1))
                {
                    if (pickupDisconnect)
                    {
                        pickupDisconnect = false;
                    }
                    // Harvest: an empty-handed player on a cell whose item reached 4 takes it as
                    // item 5 of the same row; the cell returns to tile 20 and spends one fieldN,
                    // e.g. fieldN 2 turns the cell into tile 1 after the second harvest.
                    if ((!pickup[pi]) && (itemNAll[i] == 4) && (pickupNAll[i] != 0))
                    {
                        pickup[pi] = true;
                        pickupN[pi] = pickupNAll[i];
                        itemN[pi] = itemNAll[i];
                        itemN[pi] = itemNAll[i] + 1;
                        tileN[i] = 20;
                        itemNAll[i] = -1;
                        Sound(done1, done2, done3, 1);
                        fieldN[i]--;
                        if (fieldN[i] == 0)
                        {
                            tileN[i] = 1;
                        }
                    }
                    else if (pickup[pi])
                    {
                        // A drop is allowed on an empty cell, or on a matching cell (same row and
                        // item, or any item onto tile 17) when the carried thing is stackable:
                        // from a non-zero row, or item 2 or 12 from row 0.
                        if ((itemNAll[i] == -1) || ((pickupN[pi] == pickupNAll[i]) && (itemN[pi] == itemNAll[i] || (tileN[i] == 17)) && ((pickupN[pi] != 0) || ((pickupN[pi] == 0) && ((itemN[pi] == 2) || (itemN[pi] == 12))))))
                        {
                            // Cells with placeB false, the fixtures and the shop, reject every
                            // drop.
                            if (placeB[i])
                            {
                                // Leaves out item 0 from row 0, which is handled after this block.
                                if ((pickupN[pi] == 0 && itemN[pi] != 0) || pickupN[pi] != 0)
                                {
                                    // Tile 17 takes only item 5: the first drop marks the cell
                                    // with item 7 and the carried row, and each drop adds one to
                                    // plantTileN and starts the timer, if stopped, that Update
                                    // uses to pay money for the stack.
                                    if ((tileN[i] == 17) && (itemN[pi] == 5) && (pickupN[pi] != 0))
                                    {
                                        if (itemNAll[i] == -1)
                                        {
                                            itemNAll[i] = 7;
                                            pickupNAll[i] = pickupN[pi];
                                        }
                                        pickup[pi] = false;
                                        plantTileN[i]++;
                                        Sound(down1, down2, down3, 1);
                                        timer[i].Start();
                                    }
                                    else if (tileN[i] != 17)
                                    {
                                        // Other tiles take a copy of the carried item; only
                                        // stackable kinds raise plantTileN, so other row-0 items
                                        // are placed singly with no count.
                                        pickup[pi] = false;
                                        pickupNAll[i] = pickupN[pi];
                                        itemNAll[i] = itemN[pi];
                                        if ((pickupN[pi] != 0) || (pickupN[pi] == 0 && (itemN[pi] == 2 || itemN[pi] == 12)))
                                        {
                                            plantTileN[i]++;
                                        }
                                        Sound(down1, down2, down3, 1);
                                    }
                                }
                            }
                        }
                        // Item 0 from row 0 is never placed: it is simply let go, and on tile 20
                        // the cell becomes tile 4, the same tile change as spending a charge
                        // there.
                        if (pickupN[pi] == 0 && itemN[pi] == 0)
                        {
                            pickup[pi] = false;
                            Sound(water1, water2, water3, 1);
                            if (tileN[i] == 20)
                            {
                                tileN[i] = 4;
                            }
                        }
                    }
                    else
                    {
                        // Empty-handed actions: tile 19 hands over item 0 of row 0; tile 24 hands
                        // over item 2 and reverts to tile 23.
                        if (tileN[i] == 19)
                        {
                            pickup[pi] = true;
                            pickupN[pi] = 0;
                            itemN[pi] = 0;
                            Sound(water1, water2, water3, 1);
                        }
                        if (tileN[i] == 24)
                        {
                            pickup[pi] = true;
                            pickupN[pi] = 0;
                            itemN[pi] = 2;
                            tileN[i] = 23;
                            Sound(water1, water2, water3, 1);
                        }
                        // Buying needs an empty hand, an item in stock and enough money; the item
                        // is copied to the player and money is rounded to cents, e.g. 10 − 7.5
                        // leaves 2.5.
                        if (!pickup[pi] && tileN[i] == 22 && money - price[i] >= 0 && itemNAll[i] != -1)
                        {
                            money = (float)Math.Round(money - price[i], 2);
                            pickup[pi] = true;
                            pickupN[pi] = pickupNAll[i];
                            itemN[pi] = itemNAll[i];
                            Sound(sell1, sell2, sell3, 1);
                            // Restock chain for row-0 shop cells: item 3 at 7.5 is followed by
                            // item 6 at 20, item 9 at 55.5 and item 10 at 113, then the cell is
                            // emptied; item 4 at 10 is followed by item 7 at 28, and item 11 sells
                            // once. Item 12 has no case and stays for sale at the same price.
                            if (itemNAll[i] == 3 && pickupNAll[i] == 0)
                            {
                                price[i] = 20;
                                itemNAll[i] = 6;
                                pickupNAll[i] = 0;
                            }
                            else if (itemNAll[i] == 4 && pickupNAll[i] == 0)
                            {
                                price[i] = 28;
                                itemNAll[i] = 7;
                                pickupNAll[i] = 0;
                            }
                            else if (itemNAll[i] == 6 && pickupNAll[i] == 0)
                            {
                                price[i] = 55.5f;
                                itemNAll[i] = 9;
                                pickupNAll[i] = 0;
                            }
                            else if (itemNAll[i] == 9 && pickupNAll[i] == 0)
                            {
                                price[i] = 113;
                                itemNAll[i] = 10;
                                pickupNAll[i] = 0;
                            }
                            else if (itemNAll[i] == 7 || itemNAll[i] == 10 || itemNAll[i] == 11)
                            {
                                if (pickupNAll[i] == 0)
                                {
                                    price[i] = 0;
                                    itemNAll[i] = -1;
                                    pickupNAll[i] = -1;
                                }
                            }
                        }
                        // General pickup from non-shop cells that hold item 5, item 6 or any row-0
                        // item.
                        if (itemNAll[i] == 5 || itemNAll[i] == 6 || pickupNAll[i] == 0)
                        {
                            if (tileN[i] != 22)
                            {
                                // Stackable kinds lose one from the count, e.g. a stack of 3
                                // leaves 2 and the cell keeps its item.
                                if ((itemNAll[i] == 5) || (itemNAll[i] == 6) || (pickupNAll[i] == 0 && (itemNAll[i] == 2 || itemNAll[i] == 12)))
                                {
                                    plantTileN[i]--;
                                }
                                pickup[pi] = true;
                                pickupN[pi] = pickupNAll[i];
                                itemN[pi] = itemNAll[i];
                                // The cell is emptied when its count reaches 0 or when a single,
                                // non-stackable row-0 item was taken.
                                if ((plantTileN[i] == 0) || (pickupN[pi] == 0 && itemNAll[i] != 2 && itemNAll[i] != 12))
                                {
                                    itemNAll[i] = -1;
                                    pickupNAll[i] = -1;
                                }
                                Sound(pickup1, pickup2, pickup3, 1);
                            }
                        }
                    }
                }
            }
            // The first matching direction wins (left, right, up, down), so diagonal input shows
            // the horizontal walk; sprite-sheet rows are offset by pi × 5, giving player 0 rows
            // 0–4 and player 1 rows 5–9.
            if (input.WalkLeft(input.keys, input.gamepadState, pi) && input.AbsGreater(1, pi))
            {
                if (!walkingLeft[pi])
                {
                    // currentFrame is reset only when this direction was not already active, so
                    // the walk cycle is not restarted every frame; startFrame and the 250 ms frame
                    // time are set on each call.
                    p.currentFrame = new Point(0, 1 + pi * 5);
                    walkingLeft[pi] = true;
                }
                standing[pi] = false;
                walkingRight[pi] = false;
                walkingUp[pi] = false;
                walkingDown[pi] = false;
                p.startFrame = new Point(0, 1 + pi * 5);
                p.millisecondsPerFrame = 250;
            }
            else if (input.WalkRight(input.keys, input.gamepadState, pi) && input.AbsGreater(1, pi))
            {
                if (!walkingRight[pi])
                {
                    p.currentFrame = new Point(0, 2 + pi * 5);
                    walkingRight[pi] = true;
                }
                standing[pi] = false;
                walkingLeft[pi] = false;
                walkingUp[pi] = false;
                walkingDown[pi] = false;
                p.startFrame = new Point(0, 2 + pi * 5);
                p.millisecondsPerFrame = 250;
            }
            else if (input.WalkUp(input.keys, input.gamepadState, pi) && input.AbsGreater(2, pi))
            {
                if (!walkingUp[pi])
                {
                    p.currentFrame = new Point(0, 4 + pi * 5);
                    walkingUp[pi] = true;
                }
                standing[pi] = false;
                walkingLeft[pi] = false;
                walkingRight[pi] = false;
                walkingDown[pi] = false;
                p.startFrame = new Point(0, 4 + pi * 5);
                p.millisecondsPerFrame = 250;
            }
            else if (input.WalkDown(input.keys, input.gamepadState, pi) && input.AbsGreater(2, pi))
            {
                if (!walkingDown[pi])
                {
                    p.currentFrame = new Point(0, 3 + pi * 5);
                    walkingDown[pi] = true;
                }
                standing[pi] = false;
                walkingLeft[pi] = false;
                walkingRight[pi] = false;
                walkingUp[pi] = false;
                p.startFrame = new Point(0, 3 + pi * 5);
                p.millisecondsPerFrame = 250;
            }
            else
            {
                // Idle uses row 0 plus the offset at 1000 ms per frame; the standing frame column
                // is 0 if the previous input was left or up and 1 otherwise.
                if (!standing[pi])
                {
                    if (input.WalkLeft(input.oldKeys, input.oldGamepadState, pi) || input.WalkUp(input.oldKeys, input.oldGamepadState, pi))
                    {
                        p.currentFrame = new Point(0, 0 + pi * 5);
                    }
                    else
                    {
                        p.currentFrame = new Point(1, 0 + pi * 5);
                    }
                    standing[pi] = true;
                }
                walkingLeft[pi] = false;
                walkingRight[pi] = false;
                walkingUp[pi] = false;
                walkingDown[pi] = false;
                p.startFrame = new Point(0, 0 + pi * 5);
                p.millisecondsPerFrame = 1000;
            }
            // Player 0 without a connected gamepad moves by fixed keyboard steps, using speedDiag
            // when a perpendicular direction is also held; all other cases scale speed by the left
            // thumbstick, player 1 reading gamepadState2.
            if (input.WalkRight(input.keys, input.gamepadState, pi))
            {
                if (pi == 0 && !input.connected)
                {
                    if (input.WalkUp(input.keys, input.gamepadState, pi) || input.WalkDown(input.keys, input.gamepadState, pi))
                    {
                        p.position.X = p.position.X + speedDiag[pi];
                    }
                    else
                    {
                        p.position.X = p.position.X + speed[pi];
                    }
                }
                else
                {
                    if (pi == 0)
                    {
                        p.position.X = p.position.X + speed[pi] * input.gamepadState.ThumbSticks.Left.X;
                    }
                    else
                    {
                        p.position.X = p.position.X + speed[pi] * input.gamepadState2.ThumbSticks.Left.X;
                    }
                }
            }
            if (input.WalkLeft(input.keys, input.gamepadState, pi))
            {
                if (pi == 0 && !input.connected)
                {
                    if (input.WalkUp(input.keys, input.gamepadState, pi) || input.WalkDown(input.keys, input.gamepadState, pi))
                    {
                        p.position.X = p.position.X - speedDiag[pi];
                    }
                    else
                    {
                        p.position.X = p.position.X - speed[pi];
                    }
                }
                else
                {
                    if (pi == 0)
                    {
                        // Left uses the same addition as right because the thumbstick X value is
                        // negative when pushed left, so adding it moves the player left.
                        p.position.X = p.position.X + speed[pi] * input.gamepadState.ThumbSticks.Left.X;
                    }
                    else
                    {
                        p.position.X = p.position.X + speed[pi] * input.gamepadState2.ThumbSticks.Left.X;
                    }
                }
            }
            if (input.WalkUp(input.keys, input.gamepadState, pi))
            {
                if (pi == 0 && !input.connected)
                {
                    if (input.WalkLeft(input.keys, input.gamepadState, pi) || input.WalkRight(input.keys, input.gamepadState, pi))
                    {
                        p.position.Y = p.position.Y - speedDiag[pi];
                    }
                    else
                    {
                        p.position.Y = p.position.Y - speed[pi];
                    }
                }
                else
                {
                    if (pi == 0)
                    {
                        // The XNA thumbstick Y value is positive when pushed up while screen Y
                        // grows downward, hence the subtraction for both up and down.
                        p.position.Y = p.position.Y - speed[pi] * input.gamepadState.ThumbSticks.Left.Y;
                    }
                    else
                    {
                        p.position.Y = p.position.Y - speed[pi] * input.gamepadState2.ThumbSticks.Left.Y;
                    }
                }
            }
            if (input.WalkDown(input.keys, input.gamepadState, pi))
            {
                if (pi == 0 && !input.connected)
                {
                    if (input.WalkLeft(input.keys, input.gamepadState, pi) || input.WalkRight(input.keys, input.gamepadState, pi))
                    {
                        p.position.Y = p.position.Y + speedDiag[pi];
                    }
                    else
                    {
                        p.position.Y = p.position.Y + speed[pi];
                    }
                }
                else
                {
                    if (pi == 0)
                    {
                        p.position.Y = p.position.Y - speed[pi] * input.gamepadState.ThumbSticks.Left.Y;
                    }
                    else
                    {
                        p.position.Y = p.position.Y - speed[pi] * input.gamepadState2.ThumbSticks.Left.Y;
                    }
                }
            }
            // Keeps the player on the board only while pushing toward an edge: x from 72 to 1152
            // and y from 12 to 720 board pixels at scale 6, with rect2 giving the player's size.
            if (p.rect2.X <= (12 * scale + X_Offset) && input.WalkLeft(input.keys, input.gamepadState, pi))
            {
                p.position.X = 12 * scale + X_Offset;
            }
            else if (p.rect2.X + p.rect2.Width >= (24 * 8) * scale + X_Offset && input.WalkRight(input.keys, input.gamepadState, pi))
            {
                p.position.X = (24 * 8) * scale - p.rect2.Width + X_Offset;
            }
            if (p.rect2.Y <= 2 * scale + Y_Offset && input.WalkUp(input.keys, input.gamepadState, pi))
            {
                p.position.Y = 2 * scale + Y_Offset;
            }
            else if (p.rect2.Y + p.rect2.Height >= (20 * 6) * scale + Y_Offset && input.WalkDown(input.keys, input.gamepadState, pi))
            {
                p.position.Y = (20 * 6) * scale - p.rect2.Height + Y_Offset;
            }
            // Stops every cell, coin, cooldown and day timer (Stop keeps the elapsed time so they
            // can resume), starts wait for the 50 ms resume guard in Update, and sets update false
            // so no player runs until resumed.
            if (input.Pause(pi))
            {
                for(int al =0;al<timer.Count();al++)
                {
                    timer[al].Stop();
                    coinTimer[al].Stop();
                }
                for (int al = 0; al < pooTimer.Count(); al++)
                {
                    pooTimer[al].Stop();
                }
                dayTimer.Stop();
                wait.Start();
                state = states.pause;
                update = false;
            }
        }
        /// <summary>
        /// Each call runs input and menus, then day and night with the payment, per-cell growth and
        /// payouts, gamepad-2 changes, player updates, pause-key resume and the effect sprite; the
        /// day cycle and cell loop run in every state, but their timers are stopped while paused.
        /// </summary>
        public void Update(GameTime gameTime) 
        {
            // input.Update receives false during play and true in the menus, where the cursor
            // sprite is then moved to input.mouseCoords.
            if (state == states.game)
            {
                input.Update(false);
            }
            else
            {
                input.Update(true);
                mouseTexture.imageRect.X = (int)input.mouseCoords.X;
                mouseTexture.imageRect.Y = (int)input.mouseCoords.Y;
                // Plays a click sound when any entry in either list is hovered and a mouse button
                // is clicked; Quit_Quit is left out of this check.
                if (textAll.Any(x => x.Any(x2 => (x2.touching) && (x2 != Quit_Quit) && ((input.ClickLeft()) || input.ClickRight()))))
                {
                    Sound(sell1, sell2, sell3, 1);
                }
                if (state == states.pause)
                {
                    for (int i = 0; i < textPause.Count; i++)
                    {
                        textPause[i].Update(mouseTexture.imageRect);
                    }
                    if ((input.ClickLeft()) || input.ClickRight())
                    {
                        // Resume restarts only cell clocks that had run before (elapsed above 0);
                        // one never started or zeroed stays stopped. Cooldowns resume only for
                        // players whose poo is still false.
                        if (pause_Resume.touching)
                        {
                            for (int p = 0; p < timer.Count(); p++)
                            {
                                if (timer[p].ElapsedMilliseconds > 0)
                                {
                                    timer[p].Start();
                                }
                                if (coinTimer[p].ElapsedMilliseconds > 0)
                                {
                                    coinTimer[p].Start();
                                }
                            }
                            for (int s = 0; s < pooTimer.Count(); s++)
                            {
                                if (!poo[s])
                                {
                                    pooTimer[s].Start();
                                }
                            }
                            dayTimer.Start();
                            wait.Reset();
                            state = states.game;
                            update = true;
                        }
                        else if (pause_Quit.touching)
                        {
                            // pause_Quit.touching is cleared because textPause is not updated in
                            // the quit state, so a stale flag would keep matching the click-sound
                            // check over textAll; Quit_Back is cleared below for the same reason.
                            state = states.quit;
                            pause_Quit.touching = false;
                        }
                    }
                }
                else if (state == states.quit)
                {
                    for (int i = 0; i < textQuit.Count; i++)
                    {
                        textQuit[i].Update(mouseTexture.imageRect);
                    }
                    if ((input.ClickLeft()) || input.ClickRight())
                    {
                        if (Quit_MM.touching)
                        {
                            state = states.mainMenu;
                        }
                        else if (Quit_Quit.touching)
                        {
                            state = states.quitReal;
                        }
                        else if (Quit_Back.touching)
                        {
                            state = states.pause;
                            Quit_Back.touching = false;
                        }
                    }
                }
            }
            // done makes the restart of stopped cell clocks happen once per day, on the first day
            // frame after loading or after a night.
            if (day == true)
            {
                if (done == false)
                {
                    for (int al = 0; al < timer.Count(); al++)
                    {
                        if (timer[al].ElapsedMilliseconds > 0)
                        {
                            timer[al].Start();
                            Console.WriteLine("ok  " + al);
                        }
                    }
                    done = true;
                }
                // A day lasts 300 000 ms, five minutes of unpaused time; then dayTimer restarts to
                // time the night.
                if (dayTimer.ElapsedMilliseconds >= 300000)
                {
                    dayTimer.Restart();
                    day = false;
                    done = false;
                }
            }
            // All cell clocks are stopped on every night frame, so nothing grows or pays out at
            // night, and a resume during the night is undone in the same update.
            if (day == false)
            {
                for (int al = 0; al < timer.Count(); al++)
                {
                    if (timer[al].ElapsedMilliseconds > 0)
                    {
                        timer[al].Stop();
                    }
                }
                // After 60 000 ms of night the payment is due: money below zero afterwards ends
                // the game, otherwise days rises by one.
                if (dayTimer.ElapsedMilliseconds >= 60000)
                {
                    money = (float)Math.Round(money - pay, 2);
                    if (money < 0)
                    {
                        game_Over = true;
                    }
                    else
                    {
                        days++;
                    }
                    // The next payment is 5^(1 + days / 10) rounded to one decimal: days 2 gives
                    // 6.9, days 10 gives 25.
                    pay = (float)Math.Round((Math.Pow(5, 1 + days / 10.0f)), 1);
                    dayTimer.Restart();
                    day = true;
                }
            }
            // Per-cell clocks: tile 17 pays out its stack, tiles 25 and 4 step their growth stage.
            for (int i = 0; i < coords.Count(); i++)
            {
                if ((tileN[i] == 17) && (itemNAll[i] != -1))
                {
                    // An emptied tile-17 stack loses its item and its clock is zeroed, so the
                    // resume rules never restart it.
                    if (plantTileN[i] == 0)
                    {
                        itemNAll[i] = -1;
                        timer[i].Reset();
                    }
                    else if ((timer[i].IsRunning) && (timer[i].ElapsedMilliseconds >= (10000 + 1000 * StaticRandom.Instance.Next(-3, 3 + 1)) * (pickupNAll[i] * 0.6f)))
                    {
                        // Payout fires once the running clock passes (10 000 + 1000 × r) × row ×
                        // 0.6 ms, with r from Next(-3, 3 + 1) drawn again every frame; for row 2
                        // and r = 0 that is 12 000 ms. k is drawn with an upper bound of 3 + 1, or
                        // of the count + 1 when fewer than 3 remain.
                        int k;
                        if (plantTileN[i] >= 3)
                        {
                            k = StaticRandom.Instance.Next(1, 3 + 1);
                        }
                        else
                        {
                            k = StaticRandom.Instance.Next(1, plantTileN[i] + 1);
                        }
                        // coinB and time = 1000 start the rising coin in Draw, which can time it
                        // with this cell's clock after the Restart below.
                        coinB[i] = true;
                        time = 1000;
                        plantTileN[i] -= k;
                        if (pickupNAll[i] != 1)
                        {
                            // Each removed item pays 0.2 × row plus 0.2 × row times a random
                            // multiplier, row 1 passing a smaller upper bound to that draw; e.g. k
                            // = 2, row 2, multiplier 1 gives 2 × (0.4 + 0.4) = 1.6.
                            money = (float)Math.Round(money + (float)(k * ((0.2 * pickupNAll[i] + 0.2 * pickupNAll[i] * StaticRandom.Instance.Next(0, 3 + 1)))), 2);
                        }
                        else
                        {
                            money = (float)Math.Round(money + (float)(k * ((0.2 * pickupNAll[i] + 0.2 * pickupNAll[i] * StaticRandom.Instance.Next(0, 1 + 1)))), 2);
                        }
                        // Restart times the next payout from zero.
                        timer[i].Restart();
                        Sound(sell1, sell2, sell3, 1);
                    }
                }
                else if ((tileN[i] == 25) && (timer[i].IsRunning) && (timer[i].ElapsedMilliseconds >= (5000 + 5000 * StaticRandom.Instance.Next(0, 1 + 1)) / 2 * (pickupNAll[i] * 0.6f)))
                {
                    // Tile 25 steps one stage per (5000 or 10000) / 2 × row × 0.6 ms, e.g. 1500 or
                    // 3000 ms for row 1; the integer division halves the base before the float
                    // product.
                    itemNAll[i] += 1;
                    timer[i].Restart();
                    // Stage 4 ends growth: the clock stops, and a row-1 cell is emptied and turned
                    // back into tile 0 instead of staying to be harvested.
                    if (itemNAll[i] == 4)
                    {
                        if (pickupNAll[i] == 1)
                        {
                            tileN[i] = 0;
                            itemNAll[i] = -1;
                        }
                        timer[i].Stop();
                    }
                    Sound(plant1, plant2, plant3, 0.25f);
                }
                else if ((tileN[i] == 4) && (timer[i].IsRunning) && (timer[i].ElapsedMilliseconds >= (5000 + 5000 * StaticRandom.Instance.Next(0, 1 + 1)) * (pickupNAll[i] * 0.6f)))
                {
                    // Tile 4 uses the same rule without the halving, e.g. 3000 or 6000 ms per
                    // stage for row 1.
                    itemNAll[i] += 1;
                    timer[i].Restart();
                    if (itemNAll[i] == 4)
                    {
                        if (pickupNAll[i] == 1)
                        {
                            tileN[i] = 0;
                            itemNAll[i] = -1;
                        }
                        timer[i].Stop();
                    }
                    Sound(plant1, plant2, plant3, 0.25f);
                }
            }
            // Any change in the second gamepad's connection plays the join sound; on a disconnect
            // player 1 gets one forced pickup or drop pass on its current cell.
            if (input.connected2 != input.connected2_Old)
            {
                if (!input.gamepad2.IsConnected)
                {
                    pickupDisconnect = true;
                    PlayerUpdate(players[1], 1);
                }
                Sound(join1, join2, join3, 1f);
            }
            // Only players below input.players are run, and none while paused.
            if (update == true)
            {
                for (int i = 0; i < input.players; i++)
                {
                    PlayerUpdate(players[i], i);
                    players[i].Update(gameTime);
                }
            }
            // A pause press resumes with the same timer restarts as RESUME, once wait shows at
            // least 50 ms since pausing; update is false in every menu state, so this applies in
            // any of them.
            if (update == false && wait.ElapsedMilliseconds >= 50)
            {
                if ((input.Pause(0)) || (input.Pause(1)))
                {
                    {
                        for (int i = 0; i < timer.Count(); i++)
                        {
                            if (timer[i].ElapsedMilliseconds > 0)
                            {
                                timer[i].Start();
                            }
                            if (coinTimer[i].ElapsedMilliseconds > 0)
                            {
                                coinTimer[i].Start();
                            }
                        }
                        for (int i = 0; i < pooTimer.Count(); i++)
                        {
                            if (!poo[i])
                            {
                                pooTimer[i].Start();
                            }
                        }
                        dayTimer.Start();
                        wait.Reset();
                        state = states.game;
                        update = true;
                    }
                }
            }
            // While input.playerEffect is set the effect sprite sits on player2 and animates until
            // frame (2, 6), then hides and rewinds to (2, 2) for the next use.
            if (input.playerEffect == true)
            {
                if (playerEffect.position != player2.position)
                {
                    playerEffect.position = player2.position;
                }
                playerEffect.Update(gameTime);
                if (playerEffect.currentFrame == new Point(2, 6))
                {
                    input.playerEffect = false;
                    playerEffect.currentFrame = new Point(2, 2);
                }
            }
        }
        /// <summary>
        /// Draws in layer order: background, tiles, items, outlines, players, coins, carried items,
        /// counts and prices, money and payment, markers, night overlay, day label, menus and
        /// cursor. It also ends coin animations by clearing coinB and resetting coinTimer.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            // Immediate mode draws each sprite as it is submitted, so call order sets the
            // layering; PointClamp keeps the scaled pixel art sharp.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullCounterClockwise);
            if (game_Over == false)
            {
                back.DrawImage(gameTime, spriteBatch, Color.White, Vector2.Zero, 6);
                frame.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(X_Offset - 3 * scale, Y_Offset - 3 * scale), scale);
                // The icon is drawn only when it fits above the board: (2 + 17) × 6 = 114 pixels
                // must not exceed Y_Offset.
                if ((2 + icon.frameSize.Y) * scale <= Y_Offset)
                {
                    icon.DrawImage(gameTime, spriteBatch, Color.White, new Vector2((graphics.PreferredBackBufferWidth - icon.frameSize.X * scale) / 2, 2 * scale), scale);
                }
            }
            // Tile 18 is skipped, leaving column 0 and the border cells set to 18 blank.
            for (int i = 0; i < coords.Count(); i++)
            {
                if (tileN[i] != 18)
                {
                    tiles.tiles[tileN[i]].DrawImage(gameTime, spriteBatch, Color.White, coords[i], scale);
                }
            }
            // Items appear wherever itemNAll is not -1, so pickupNAll must then be a valid table
            // row.
            for (int i = 0; i < coords.Count(); i++)
            {
                if (itemNAll[i] != -1)
                {
                    tiles.plant[pickupNAll[i], itemNAll[i]].DrawImage(gameTime, spriteBatch, Color.White, coords[i], scale);
                }
            }
            // The white version is drawn one scale step (6 px) left, right, down and up, then the
            // normal item on top, leaving a 6-pixel white rim.
            for (int i = 0; i < coords.Count(); i++)
            {
                if ((itemNAll[i] != -1) && (indicator[i] == true))
                {
                    tiles.plantWhite[pickupNAll[i], itemNAll[i]].DrawImage(gameTime, spriteBatch, Color.White, new Vector2(coords[i].X + scale, coords[i].Y), scale);
                    tiles.plantWhite[pickupNAll[i], itemNAll[i]].DrawImage(gameTime, spriteBatch, Color.White, new Vector2(coords[i].X - scale, coords[i].Y), scale);
                    tiles.plantWhite[pickupNAll[i], itemNAll[i]].DrawImage(gameTime, spriteBatch, Color.White, new Vector2(coords[i].X, coords[i].Y + scale), scale);
                    tiles.plantWhite[pickupNAll[i], itemNAll[i]].DrawImage(gameTime, spriteBatch, Color.White, new Vector2(coords[i].X, coords[i].Y - scale), scale);
                    tiles.plant[pickupNAll[i], itemNAll[i]].DrawImage(gameTime, spriteBatch, Color.White, coords[i], scale);
                }
            }
            for (int i = 0; i < input.players; i++)
            {
                players[i].Draw(gameTime, spriteBatch, Color.White, scale);
            }
            if (input.playerEffect)
            {
                playerEffect.Draw(gameTime, spriteBatch, Color.White, scale);
            }
            // The coin moves up one pixel per 100 ms of its clock (integer division) for up to
            // 1000 ms, i.e. at most 10 pixels.
            for (int i = 0; i < coords.Count(); i++)
            {
                if (coinB[i])
                {
                    // With the stack emptied, Update zeroes the cell clock, so a separate
                    // coinTimer times the coin.
                    if (plantTileN[i] == 0)
                    {
                        if (!coinTimer[i].IsRunning)
                        {
                            coinTimer[i].Start();
                        }
                        if (coinTimer[i].ElapsedMilliseconds <= 1000)
                        {
                            coin.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(coords[i].X, coords[i].Y - (coinTimer[i].ElapsedMilliseconds) / 100), scale);
                        }
                        else if (coinTimer[i].ElapsedMilliseconds > 1000)
                        {
                            coinTimer[i].Reset();
                            coinB[i] = false;
                        }
                    }
                    else if (coinTimer[i].IsRunning)
                    {
                        // coinTimer starts from zero only in the branch above, so this covers a
                        // cell refilled while its coin was rising; at the end time takes the cell
                        // clock's elapsed value.
                        if (coinTimer[i].ElapsedMilliseconds <= 1000)
                        {
                            coin.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(coords[i].X, coords[i].Y - (coinTimer[i].ElapsedMilliseconds) / 100), scale);
                        }
                        else if (coinTimer[i].ElapsedMilliseconds > 1000)
                        {
                            time = (int)timer[i].ElapsedMilliseconds;
                            coinTimer[i].Reset();
                            coinB[i] = false;
                        }
                    }
                    else
                    {
                        // Otherwise the cell clock, restarted at the payout, times the coin, which
                        // is drawn while it stays within time.
                        if (timer[i].ElapsedMilliseconds <= time)
                        {
                            coin.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(coords[i].X, coords[i].Y - (timer[i].ElapsedMilliseconds) / 100), scale);
                        }
                        else if (timer[i].ElapsedMilliseconds > 1000)
                        {
                            coinTimer[i].Reset();
                            coinB[i] = false;
                        }
                    }
                }
            }
            // Carried items are drawn at the player's position, after the players, so they appear
            // on top.
            for (int i = 0; i < input.players; i++)
            {
                if (pickup[i])
                {
                    if (pickupN[i] == 0)
                    {
                        tiles.plant[pickupN[i], itemN[i]].DrawImage(gameTime, spriteBatch, Color.White, players[i].position, scale);
                    }
                    else
                    {
                        tiles.plant[pickupN[i], itemN[i]].DrawImage(gameTime, spriteBatch, Color.White, players[i].position, scale);
                    }
                }
            }
            // Counts are shown for non-zero rows holding item 5, item 6 or a positive count, and
            // for row-0 items 2 and 12; shop cells show their price instead.
            for (int i = 0; i < coords.Count(); i++)
            {
                if (((itemNAll[i] == 5 || plantTileN[i] > 0 || itemNAll[i] == 6) && pickupNAll[i] != 0) || ((pickupNAll[i] == 0) && (itemNAll[i] == 2 || itemNAll[i] == 12)))
                {
                    if (tileN[i] != 22)
                    {
                        // Black copies offset diagonally by 0.2 × scale (1.2 px), then white on
                        // top, outline the text; every label below uses the same pattern.
                        spriteBatch.DrawString(font, plantTileN[i].ToString(), new Vector2((coords[i].X + (float)(0.2 * scale)), (coords[i].Y + (float)(0.2 * scale))), Color.Black);
                        spriteBatch.DrawString(font, plantTileN[i].ToString(), new Vector2((coords[i].X - (float)(0.2 * scale)), (coords[i].Y - (float)(0.2 * scale))), Color.Black);
                        spriteBatch.DrawString(font, plantTileN[i].ToString(), new Vector2((coords[i].X + (float)(0.2 * scale)), (coords[i].Y - (float)(0.2 * scale))), Color.Black);
                        spriteBatch.DrawString(font, plantTileN[i].ToString(), new Vector2((coords[i].X - (float)(0.2 * scale)), (coords[i].Y + (float)(0.2 * scale))), Color.Black);

                        spriteBatch.DrawString(font, plantTileN[i].ToString(), new Vector2(coords[i].X, coords[i].Y), Color.White);
                    }
                }
                if (tileN[i] == 22)
                {
                    spriteBatch.DrawString(font, "$" + price[i].ToString(), new Vector2((coords[i].X + (float)(0.2 * scale)), (coords[i].Y + (float)(0.2 * scale))), Color.Black);
                    spriteBatch.DrawString(font, "$" + price[i].ToString(), new Vector2((coords[i].X - (float)(0.2 * scale)), (coords[i].Y - (float)(0.2 * scale))), Color.Black);
                    spriteBatch.DrawString(font, "$" + price[i].ToString(), new Vector2((coords[i].X + (float)(0.2 * scale)), (coords[i].Y - (float)(0.2 * scale))), Color.Black);
                    spriteBatch.DrawString(font, "$" + price[i].ToString(), new Vector2((coords[i].X - (float)(0.2 * scale)), (coords[i].Y + (float)(0.2 * scale))), Color.Black);

                    spriteBatch.DrawString(font, "$" + price[i].ToString(), new Vector2(coords[i].X, coords[i].Y), Color.White);
                }
            }
            // Money and payment are centered on x = 72 + 3 × scale = 90 px from the board's left,
            // at y 690 and 654 px.
            spriteBatch.DrawString(font, "$" + money.ToString(), new Vector2(72 + (((float)3.2 * scale) - font.MeasureString("$" + money.ToString()).X / 2 + X_Offset), 684 + ((float)1.2 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font, "$" + money.ToString(), new Vector2(72 + (((float)3.2 * scale) - font.MeasureString("$" + money.ToString()).X / 2 + X_Offset), 684 + ((float)0.8 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font, "$" + money.ToString(), new Vector2(72 + (((float)2.8 * scale) - font.MeasureString("$" + money.ToString()).X / 2 + X_Offset), 684 + ((float)0.8 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font, "$" + money.ToString(), new Vector2(72 + (((float)2.8 * scale) - font.MeasureString("$" + money.ToString()).X / 2 + X_Offset), 684 + ((float)1.2 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font, "$" + money.ToString(), new Vector2(72 + ((3 * scale) - font.MeasureString("$" + money.ToString()).X / 2 + X_Offset), (684 + scale + Y_Offset)), Color.White);

            spriteBatch.DrawString(font, "$" + pay.ToString(), new Vector2(72 + (((float)3.2 * scale) - font.MeasureString("$" + pay.ToString()).X / 2 + X_Offset), 648 + ((float)1.2 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font, "$" + pay.ToString(), new Vector2(72 + (((float)3.2 * scale) - font.MeasureString("$" + pay.ToString()).X / 2 + X_Offset), 648 + ((float)0.8 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font, "$" + pay.ToString(), new Vector2(72 + (((float)2.8 * scale) - font.MeasureString("$" + pay.ToString()).X / 2 + X_Offset), 648 + ((float)0.8 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font, "$" + pay.ToString(), new Vector2(72 + (((float)2.8 * scale) - font.MeasureString("$" + pay.ToString()).X / 2 + X_Offset), 648 + ((float)1.2 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font, "$" + pay.ToString(), new Vector2(72 + ((3 * scale) - font.MeasureString("$" + pay.ToString()).X / 2 + X_Offset), (648 + scale + Y_Offset)), Color.White);
            // Markers sit 4 × scale (24 px) above the player; green takes priority over red.
            for (int i = 0; i < input.players; i++)
            {
                if (greenB[i])
                {
                    green.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(players[i].position.X, players[i].position.Y - 4 * scale), scale);
                }
                else if (redB[i])
                {
                    red.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(players[i].position.X, players[i].position.Y - 4 * scale), scale);
                }
            }
            // At night the overlay covers the board and each active player gets a light sprite 36
            // px left and 30 px up from its position.
            if (!day)
            {
                night.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(X_Offset, Y_Offset), scale);
                for (int i = 0; i < input.players; i++)
                {
                    light.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(players[i].position.X - 6 * scale, players[i].position.Y - 5 * scale), scale);
                }
            }
            // The day label is right-aligned on x = 1100 + 3 × scale = 1118 px from the board's
            // left, using the measured text width.
            spriteBatch.DrawString(font2, "DAY " + days, new Vector2(1100 + (((float)3.4 * scale) - font2.MeasureString("DAY" + days).X + X_Offset), 20 + ((float)1.4 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font2, "DAY " + days, new Vector2(1100 + (((float)3.4 * scale) - font2.MeasureString("DAY" + days).X + X_Offset), 20 + ((float)0.6 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font2, "DAY " + days, new Vector2(1100 + (((float)2.6 * scale) - font2.MeasureString("DAY" + days).X + X_Offset), 20 + ((float)0.6 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font2, "DAY " + days, new Vector2(1100 + (((float)2.6 * scale) - font2.MeasureString("DAY" + days).X + X_Offset), 20 + ((float)1.4 * scale) + Y_Offset), Color.Black);
            spriteBatch.DrawString(font2, "DAY " + days, new Vector2(1100 + ((3 * scale) - font2.MeasureString("DAY" + days).X + X_Offset), (20 + scale + Y_Offset)), Color.White);
            // Draws the menu entries and, at the row of the hovered entry, the panel at scale2.
            if (state == states.pause)
            {
                for (int i = 0; i < textPause.Count; i++)
                {
                    textPause[i].Draw(gameTime);
                    if (textPause[i].touching == true)
                    {
                        backPanel.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(0, textPause[i].position.Y), scale2);
                    }
                }
            }
            else if (state == states.quit)
            {
                for (int i = 0; i < textQuit.Count; i++)
                {
                    textQuit[i].Draw(gameTime);
                    if (textQuit[i].touching == true)
                    {
                        backPanel.DrawImage(gameTime, spriteBatch, Color.White, new Vector2(0, textQuit[i].position.Y), scale2);
                    }
                }
            }
            // The cursor is drawn in every state other than game.
            if (state != states.game)
            {
                mouseTexture.DrawImage(gameTime, spriteBatch, Color.White, input.mouseCoords, scale2);
            }
            spriteBatch.End();
        }

    }
}
