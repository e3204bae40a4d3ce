/*
 * Gameplay tests that drive the real game through ScriptedGame, with keys sent through X and
 * gamepads made from SDL virtual joysticks. Main's private fields are read by reflection to check
 * tiles, items and money. WalkTo steers a player toward a tile's collision rectangle and waits
 * until its feet stop inside it. Steering is passed in as a callback, so the same walk serves the
 * keyboard and each pad. Tests that attach pads detach device 0 in finally until the call fails,
 * so that no virtual pad is left for the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using S = Speed_farmers.MainMenu.states;

namespace Speed_farmers.Tests
{
    public class PlayTests
    {
        /// <summary>
        /// Reads a private field of the running Main by name.
        /// </summary>
        private static T F<T>(ScriptedGame g, string field) => ScriptedGame.Field<T>(g.Play, field);
        /// <summary>
        /// Players are counted from 0 in Main's players list.
        /// </summary>
        private static Player P(ScriptedGame g, int player) => F<List<Player>>(g, "players")[player];

        // The tile at column col of the field (p == col + 2 in Main.LoadContent) in row 1 to 19.
        private static int Tile(int col, int row) => 34 + (row - 1) * 35 + col + 2;

        // A tile of grass or dirt, which a hoe turns into a field, among the random tiles near the start.
        private static int Grass(ScriptedGame g, int skip = 0)
        {
            // Scans rows 4 to 7 and columns 6 to 10 in row order and takes the first tile valued 1
            // or less, or the second with skip 1; e.g. row 4, column 6 is 34 + 105 + 8 = 147.
            // First throws if no tile qualifies.
            return Enumerable.Range(4, 4).SelectMany(r => Enumerable.Range(6, 5).Select(c => Tile(c, r))).Where(t => F<int[]>(g, "tileN")[t] <= 1).Skip(skip).First();
        }

        private static ScriptedGame NewGame(ScriptedGame g)
        {
            // Waiting for the game screen makes sure Main has laid its tiles before the test reads
            // them.
            return g.ClickMenu("main_Play", S.play).ClickMenu("play_New", S.newGame)
                .Click(() => g.Menu, "newGame_Start").Until(() => g.Screen == "game");
        }

        // Walks a player until its feet (Player.rect) stand still inside the tile; steer(null) stops, "a" "d" "w" "s" walk.
        // A stop reaches the game a few frames late: the player is judged only once it no longer moves.
        private static ScriptedGame WalkTo(ScriptedGame g, int player, Func<int> tileOf, Action<string> steer)
        {
            // Holds the direction last sent; steer is called only when the wanted direction
            // changes, so a held key is not pressed again at each step.
            string held = null;
            // The feet from the previous step; the same feet on two steps in a row mean the player
            // stands still.
            Rectangle last = Rectangle.Empty;
            // The walk fails if the tile is not reached within 30 seconds.
            return g.Until(() =>
            {
                int tile = tileOf();
                Rectangle target = F<Rectangle[]>(g, "coordCollision")[tile], feet = P(g, player).rect;
                int dx = target.Center.X - feet.Center.X, dy = target.Center.Y - feet.Center.Y;
                // The x axis comes first and y only once x is within 6 pixels; e.g. dx 40 and dy
                // -20 give "d", and "w" follows once dx is 6 or less.
                string want = Math.Abs(dx) > 6 ? (dx > 0 ? "d" : "a") : Math.Abs(dy) > 6 ? (dy > 0 ? "s" : "w") : null;
                if (want != held)
                    steer(held = want);
                bool still = feet == last;
                last = feet;
                // The feet must lie inside the target, and the first collision rectangle they
                // touch must be the target itself, not an earlier tile they overlap.
                return want == null && still && target.Contains(feet) && Array.FindIndex(F<Rectangle[]>(g, "coordCollision"), r => r.Intersects(feet)) == tile;
            }, 30);
        }

        /// <summary>
        /// Returns a steer callback that holds at most one key: it releases the previous key before
        /// pressing the new one, and null only releases.
        /// </summary>
        private static Action<string> Keyboard()
        {
            string down = null;
            return key =>
            {
                if (down != null)
                    ScriptedGame.XKey(down, false);
                if (key != null)
                    ScriptedGame.XKey(key, true);
                down = key;
            };
        }

        [Fact]
        public void FarmingFromHoeToHarvestSaleAndShop()
        {
            // field is chosen only once the game exists; stall and shop are fixed tiles used as
            // the market stall and the seed shop below.
            int field = 0, stall = Tile(2, 7), shop = Tile(7, 19);
            float earned = 0;
            Action<string> keys = Keyboard();
            ScriptedGame.Run(g =>
            {
                // Two frames per step instead of four let the steering react sooner.
                g.FramesPerStep = 2;
                int[] tileN() => F<int[]>(g, "tileN");
                int[] itemNAll() => F<int[]>(g, "itemNAll");
                bool holding() => F<bool[]>(g, "pickup")[0];
                // field gets its value when this step runs, not when the script is built, so each
                // later use reads it through a lambda.
                NewGame(g).Do(() => field = Grass(g));
                // the hoe, hoed into a field, then put back
                WalkTo(g, 0, () => Tile(4, 1), keys).Press(Keys.Space).Do(() => Assert.True(holding()));
                // Enter is Interact for player 0; the test expects the hoed tile to read 20.
                WalkTo(g, 0, () => field, keys).Press(Keys.Enter).Do(() => Assert.Equal(20, tileN()[field]));
                WalkTo(g, 0, () => Tile(4, 1), keys).Press(Keys.Space).Do(() => Assert.False(holding()));
                // water from the well, poured on the field
                WalkTo(g, 0, () => Tile(2, 1), keys).Press(Keys.Space).Do(() => Assert.True(holding()));
                // Space on the field with water in hand must leave the tile at 4.
                WalkTo(g, 0, () => field, keys).Press(Keys.Space).Do(() => Assert.Equal(4, tileN()[field]));
                // a seed from the starting pile, planted; it grows, and is harvested
                WalkTo(g, 0, () => Tile(2, 2), keys).Press(Keys.Space).Do(() => Assert.Equal(9, F<int[]>(g, "plantTileN")[Tile(2, 2)]));
                // Interact plants the held seed, which sets the field's itemNAll entry to 0.
                WalkTo(g, 0, () => field, keys).Press(Keys.Enter).Do(() => Assert.Equal(0, itemNAll()[field]));
                // Waits up to 90 seconds for the crop's entry to reach 4; the pickup must leave -1
                // on the tile and item 5 in hand.
                g.Until(() => itemNAll()[field] == 4, 90).Press(Keys.Space)
                    .Do(() => Assert.True(holding() && F<int[]>(g, "itemN")[0] == 5 && itemNAll()[field] == -1));
                // the crop on a market stall sells
                WalkTo(g, 0, () => stall, keys).Press(Keys.Space).Do(() => Assert.Equal(7, itemNAll()[stall]))
                    .Until(() => F<float>(g, "money") > 0, 40).Do(() => earned = F<float>(g, "money"));
                // and the money buys seeds at the shop row
                WalkTo(g, 0, () => shop, keys).Press(Keys.Space)
                    .Do(() => Assert.Equal((float)Math.Round(earned - 0.4f, 2), F<float>(g, "money")))
                    .Do(() => Assert.True(holding() && F<int[]>(g, "pickupN")[0] == 1 && F<int[]>(g, "itemN")[0] == 6));
            });
            // earned was stored inside the run and is read here after the game exits. Because the
            // shop step expected money to fall by exactly 0.4, rounded to 2 places, the sale had
            // to bring in at least that.
            Assert.InRange(earned, 0.4f, 1.6f);
        }

        [Fact]
        public void PauseStopsTheTimersResumesAndQuits()
        {
            ScriptedGame.Run(g =>
            {
                // Click takes the screen as a function, so the pause and quit texts are looked up
                // on Main when the step runs.
                Func<object> play = () => g.Play;
                // Paused needs the pause state and a stopped dayTimer; playing needs the game
                // state with the timer running again.
                bool paused() => g.Play.state == Main.states.pause && !F<Stopwatch>(g, "dayTimer").IsRunning;
                bool playing() => g.Play.state == Main.states.game && F<Stopwatch>(g, "dayTimer").IsRunning;
                // Escape toggles the pause, and Resume works like Escape. Quit opens a screen
                // whose Back returns to the pause and whose MM leads to the main menu.
                NewGame(g).Press(Keys.Escape).Until(paused).Press(Keys.Escape).Until(playing)
                    .Press(Keys.Escape).Until(paused).Click(play, "pause_Resume").Until(playing)
                    .Press(Keys.Escape).Until(paused).Click(play, "pause_Quit").Until(() => g.Play.state == Main.states.quit)
                    .Click(play, "Quit_Back").Until(paused)
                    .Click(play, "pause_Quit").Click(play, "Quit_MM").Until(() => g.Screen == "mainMenu" && g.Menu.state == S.main);
            });
            // Quit_Quit has to end the loop within 5 seconds, or the wait that never holds times
            // out.
            ScriptedGame.Run(g => NewGame(g).Press(Keys.Escape).Click(() => g.Play, "pause_Quit").Click(() => g.Play, "Quit_Quit").Until(() => false, 5));
        }

        [Fact]
        public void NightRentAndGameOver()
        {
            ScriptedGame.Run(g =>
            {
                // A whole day runs in real time: up to 310 seconds until day turns false, then up
                // to 70 seconds for the restart screen, with money at -5 after one day. Y restarts
                // with money back at 0, and N goes to the quit screen, where Y returns to the main
                // menu.
                NewGame(g).Until(() => !F<bool>(g, "day"), 310).Until(() => g.Screen == "restart", 70)
                    .Do(() => Assert.Equal(-5, F<float>(g, "money")))
                    .Do(() => Assert.Equal(1, g.Play.days))
                    .Press(Keys.Y).Until(() => g.Screen == "game" && g.Play.state == Main.states.game && F<float>(g, "money") == 0)
                    // once more through the flag that Main raises when the rent is not paid: no second wait of 6 minutes
                    .Do(() => g.Play.game_Over = true).Until(() => g.Screen == "restart")
                    .Press(Keys.N).Until(() => g.Screen == "quit").Press(Keys.Y).Until(() => g.Screen == "mainMenu" && g.Menu.state == S.main);
                // The second new game runs in the same program; N on the restart screen and N on
                // the quit screen must end the loop before the 5-second wait runs out.
                NewGame(g).Do(() => g.Play.game_Over = true).Until(() => g.Screen == "restart")
                    .Press(Keys.N).Until(() => g.Screen == "quit").Press(Keys.N).Until(() => false, 5);
            });
        }

        /// <summary>
        /// SDL2 is called directly to attach, move and detach virtual joysticks that the game reads
        /// as gamepads.
        /// </summary>
        [DllImport("libSDL2-2.0.so.0")]
        private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport("libSDL2-2.0.so.0")]
        private static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport("libSDL2-2.0.so.0")]
        private static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport("libSDL2-2.0.so.0")]
        private static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport("libSDL2-2.0.so.0")]
        private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        // SDL's virtual game controller stands in for a gamepad: left stick on axes 0 (right +) and 1 (down +).
        private static Action<string> Stick(Func<IntPtr> pad)
        {
            // ±30000 of the short range, about 0.92, tilts the stick hard along one axis while the
            // other axis is set to 0; null centres both.
            return dir =>
            {
                SDL_JoystickSetVirtualAxis(pad(), 0, (short)(dir == "d" ? 30000 : dir == "a" ? -30000 : 0));
                SDL_JoystickSetVirtualAxis(pad(), 1, (short)(dir == "s" ? 30000 : dir == "w" ? -30000 : 0));
            };
        }

        /// <summary>
        /// Button numbers follow SDL's controller layout: 0 is A, 2 is X and 6 is Start. Each edge
        /// waits until GamePad reports it for index, so a short press cannot slip between frames.
        /// </summary>
        private static ScriptedGame PadPress(ScriptedGame g, Func<IntPtr> pad, PlayerIndex index, int button, Buttons seen)
        {
            return g.Do(() => SDL_JoystickSetVirtualButton(pad(), button, 1)).Until(() => GamePad.GetState(index).IsButtonDown(seen))
                .Do(() => SDL_JoystickSetVirtualButton(pad(), button, 0)).Until(() => GamePad.GetState(index).IsButtonUp(seen)).Do(() => { });
        }

        [Fact]
        public void GamepadsWalkAndActAndASecondPadBringsPlayerTwo()
        {
            // Both handles stay zero until the attach steps run inside the loop; the lambdas read
            // them then.
            IntPtr pad1 = IntPtr.Zero, pad2 = IntPtr.Zero;
            int field = 0, drop = Tile(2, 3);
            float x = 0;
            try
            {
                ScriptedGame.Run(g =>
                {
                    g.FramesPerStep = 2;
                    Input input() => F<Input>(g, "input");
                    bool holding(int player) => F<bool[]>(g, "pickup")[player];
                    // Attach type 1 is SDL's game controller, with 6 axes, 15 buttons and no hats;
                    // the call returns a device index, which SDL_JoystickOpen turns into a handle.
                    // Once Input reports a connection, D held for half a second must leave player
                    // 1's x where it was.
                    NewGame(g).Do(() => field = Grass(g))
                        .Do(() => pad1 = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0))).Until(() => input().connected)
                        // the keyboard no longer moves player 1
                        .Do(() => x = P(g, 0).position.X).Key(Keys.D, true).Wait(0.5).Key(Keys.D, false)
                        .Do(() => Assert.Equal(x, P(g, 0).position.X));
                    // the left stick walks, A picks up the hoe, X hoes a field, Start pauses and resumes
                    WalkTo(g, 0, () => Tile(4, 1), Stick(() => pad1));
                    PadPress(g, () => pad1, PlayerIndex.One, 0, Buttons.A).Do(() => Assert.True(holding(0)));
                    WalkTo(g, 0, () => field, Stick(() => pad1));
                    // X on the field must hoe it just as Enter did on the keyboard.
                    PadPress(g, () => pad1, PlayerIndex.One, 2, Buttons.X).Do(() => Assert.Equal(20, F<int[]>(g, "tileN")[field]));
                    // Start pauses, and a second press resumes.
                    PadPress(g, () => pad1, PlayerIndex.One, 6, Buttons.Start).Until(() => g.Play.state == Main.states.pause);
                    PadPress(g, () => pad1, PlayerIndex.One, 6, Buttons.Start).Until(() => g.Play.state == Main.states.game);
                    // a second pad brings player 2 in, walking with its own stick; it takes a seed
                    g.Do(() => pad2 = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0))).Until(() => input().players == 2);
                    WalkTo(g, 1, () => Tile(2, 2), Stick(() => pad2));
                    PadPress(g, () => pad2, PlayerIndex.Two, 0, Buttons.A).Do(() => Assert.True(holding(1)));
                    // Detaching device index 1 brings players back to 1; the tile where player 2
                    // stood must then read item 6 with pickupNAll 2.
                    WalkTo(g, 1, () => drop, Stick(() => pad2))
                        // unplugged, player 2 goes out and drops the seed where it stood
                        .Do(() => SDL_JoystickDetachVirtual(1)).Until(() => input().players == 1)
                        .Do(() => Assert.False(holding(1)))
                        .Do(() => Assert.Equal((6, 2), (F<int[]>(g, "itemNAll")[drop], F<int[]>(g, "pickupNAll")[drop])));
                });
            }
            finally
            {
                // Detaches device 0 until SDL reports a failure, even after a failed step, so that
                // no virtual pad stays attached.
                while (SDL_JoystickDetachVirtual(0) == 0)
                {
                }
            }
        }

        [Fact]
        public void EachPlayersWateringCanKeepsItsOwnWater()
        {
            IntPtr pad1 = IntPtr.Zero, pad2 = IntPtr.Zero;
            // well is the same water tile as in the farming test; shop is a different tile on row
            // 19.
            int field = 0, field2 = 0, shop = Tile(4, 19), well = Tile(2, 1);
            try
            {
                ScriptedGame.Run(g =>
                {
                    g.FramesPerStep = 2;
                    int[] itemN() => F<int[]>(g, "itemN");
                    // Grass(g, 1) skips the first match, so the two fields differ. The two pads
                    // raise players to 2, and money is set to 38 by reflection.
                    NewGame(g).Do(() => (field, field2) = (Grass(g), Grass(g, 1)))
                        .Do(() => pad1 = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0))).Until(() => F<Input>(g, "input").connected)
                        .Do(() => pad2 = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0))).Until(() => F<Input>(g, "input").players == 2)
                        // the two cans cost $38, which takes days of farming to earn
                        .Do(() => typeof(Main).GetField("money", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(g.Play, 38f));
                    // player 1 hoes two fields and drops the hoe on the second
                    WalkTo(g, 0, () => Tile(4, 1), Stick(() => pad1));
                    PadPress(g, () => pad1, PlayerIndex.One, 0, Buttons.A);
                    // The tiles are passed as lambdas because field and field2 are set only when
                    // the script runs.
                    foreach (Func<int> tile in new Func<int>[] { () => field, () => field2 })
                    {
                        WalkTo(g, 0, tile, Stick(() => pad1));
                        PadPress(g, () => pad1, PlayerIndex.One, 2, Buttons.X).Do(() => Assert.Equal(20, F<int[]>(g, "tileN")[tile()]));
                    }
                    PadPress(g, () => pad1, PlayerIndex.One, 0, Buttons.A);
                    // player 1 buys the small can (2 fills), player 2 the big one (3), and both fill them at the well
                    WalkTo(g, 0, () => shop, Stick(() => pad1));
                    // The test expects itemN 4 for player 1's can and 7 for player 2's, and X at
                    // the well must raise each by one, to 5 and 8.
                    PadPress(g, () => pad1, PlayerIndex.One, 0, Buttons.A).Do(() => Assert.Equal(4, itemN()[0]));
                    WalkTo(g, 1, () => shop, Stick(() => pad2));
                    PadPress(g, () => pad2, PlayerIndex.Two, 0, Buttons.A).Do(() => Assert.Equal(7, itemN()[1]));
                    WalkTo(g, 0, () => well, Stick(() => pad1));
                    PadPress(g, () => pad1, PlayerIndex.One, 2, Buttons.X).Do(() => Assert.Equal(5, itemN()[0]));
                    WalkTo(g, 1, () => well, Stick(() => pad2));
                    PadPress(g, () => pad2, PlayerIndex.Two, 2, Buttons.X).Do(() => Assert.Equal(8, itemN()[1]));
                    // player 1's two fills water the two fields and its can is empty; player 2's stays full
                    WalkTo(g, 0, () => field, Stick(() => pad1));
                    // The first watering leaves field at 4 and itemN[0] at 5. The second sets
                    // field2 to 4 and itemN[0] to 4, while itemN[1] stays 8, so the two cans share
                    // no water.
                    PadPress(g, () => pad1, PlayerIndex.One, 2, Buttons.X).Do(() => Assert.Equal((4, 5), (F<int[]>(g, "tileN")[field], itemN()[0])));
                    WalkTo(g, 0, () => field2, Stick(() => pad1));
                    PadPress(g, () => pad1, PlayerIndex.One, 2, Buttons.X).Do(() => Assert.Equal((4, 4, 8), (F<int[]>(g, "tileN")[field2], itemN()[0], itemN()[1])));
                });
            }
            finally
            {
                // As in the test above, every virtual pad is detached even when a step failed.
                while (SDL_JoystickDetachVirtual(0) == 0)
                {
                }
            }
        }
    }
}
