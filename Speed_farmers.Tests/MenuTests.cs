/*
 * End-to-end menu tests that run the real game through ScriptedGame, clicking menu texts by their
 * field names and waiting for MainMenu.state or the screen name to change. Labels are read back by
 * reflection and compared with the exact spaced text the menu shows. The video test writes a known
 * settings file before the run and puts the saved copy back in a finally block, because Apply
 * writes to that file. The field test starts two games with opposite dirt and stone choices and
 * measures what share of the random tiles each one lays.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;
using S = Speed_farmers.MainMenu.states;

namespace Speed_farmers.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Reads the shown text of an entry, found by its field name on the main menu.
        /// </summary>
        private static string Label(ScriptedGame g, string text) => ScriptedGame.Field<Text>(g.Menu, text).text;

        [Fact]
        public void PlayNewGameStartBeginsAGameAndBackGoesBackOneScreen()
        {
            // The whole chain is only queued here and runs once Run starts the loop, one step
            // every few frames; each ClickMenu waits for its state before the next click goes out.
            ScriptedGame.Run(g => g
                .ClickMenu("main_Play", S.play).ClickMenu("play_Back", S.main)
                .ClickMenu("main_Settings", S.settings).ClickMenu("settings_Back", S.main)
                .ClickMenu("main_Play", S.play).ClickMenu("play_New", S.newGame).ClickMenu("newGame_Back", S.play)
                .ClickMenu("play_New", S.newGame).Click(() => g.Menu, "newGame_Start")
                .Until(() => g.Screen == "game")
                .Do(() => Assert.Equal(Main.states.game, g.Play.state)));
        }

        [Fact]
        public void QuitOnTheMainMenuEndsTheProgram()
        {
            // The wait never holds, so Quit has to end the game loop within 5 seconds or the step
            // throws a timeout.
            ScriptedGame game = ScriptedGame.Run(g => g
                .Click(() => g.Menu, "main_Quit")
                .Until(() => false, 5));
            // The menu is left in its quit state after the loop has ended.
            Assert.Equal(S.quit, game.Menu.state);
        }

        [Fact]
        public void VideoCyclesResolutionTogglesFullscreenAppliesAndBackDropsTheRest()
        {
            // The path is taken from the test binary's folder, the folder ScriptedGame makes
            // current, so the game reads the same file.
            string path = Path.Combine(AppContext.BaseDirectory, ScriptedGame.SettingsPath);
            string saved = File.ReadAllText(path);
            try
            {
                // The run starts from a known state: windowed at 1280 x 720.
                File.WriteAllText(path, "Fullscreen: False\nResolution: 1280 x 720\nAudio: 100\n");
                // Button 3, the right button, steps from 1280 x 720 back to 2560 x 1440, and a
                // left click steps forward again. One more left click picks 1280 x 768, which
                // Apply sizes the window to and writes to the file. Fullscreen is switched on and
                // off before Apply, so False is saved. The later Resolution and Fullscreen clicks
                // are never applied: leaving with Back and coming back must show the applied
                // values again. F10 then switches fullscreen on and back off.
                ScriptedGame.Run(g => g
                    .ClickMenu("main_Settings", S.settings).ClickMenu("settings_Video", S.video)
                    .Click(() => g.Menu, "video_Resolution", 3)
                    .Do(() => Assert.Equal("RESOLUTION:   2560   X   1440", Label(g, "video_Resolution")))
                    .Click(() => g.Menu, "video_Resolution")
                    .Do(() => Assert.Equal("RESOLUTION:   1280   X   720", Label(g, "video_Resolution")))
                    .Click(() => g.Menu, "video_Resolution")
                    .Click(() => g.Menu, "video_Fullscreen")
                    .Do(() => Assert.Equal("FULLSCREEN:   TRUE", Label(g, "video_Fullscreen")))
                    .Click(() => g.Menu, "video_Fullscreen")
                    .Click(() => g.Menu, "video_Apply")
                    .Until(() => g.Window.ClientBounds.Size == new Point(1280, 768))
                    .Do(() => Assert.Equal("Fullscreen: False\nResolution: 1280 x 768\nAudio: 100\n", File.ReadAllText(path)))
                    .Click(() => g.Menu, "video_Resolution")
                    .Click(() => g.Menu, "video_Fullscreen")
                    .ClickMenu("video_Back", S.settings).ClickMenu("settings_Video", S.video)
                    .Do(() => Assert.Equal("RESOLUTION:   1280   X   768", Label(g, "video_Resolution")))
                    .Do(() => Assert.Equal("FULLSCREEN:   FALSE", Label(g, "video_Fullscreen")))
                    .Do(() => Assert.Equal(new Point(1280, 768), g.Window.ClientBounds.Size))
                    .Press(Microsoft.Xna.Framework.Input.Keys.F10)
                    .Until(() => g.GraphicsDevice.PresentationParameters.IsFullScreen).Wait(1)
                    .Press(Microsoft.Xna.Framework.Input.Keys.F10)
                    .Until(() => !g.GraphicsDevice.PresentationParameters.IsFullScreen));
                // Even after fullscreen was switched twice with F10, the file must still hold the
                // applied settings.
                Assert.Equal("Fullscreen: False\nResolution: 1280 x 768\nAudio: 100\n", File.ReadAllText(path));
            }
            finally
            {
                // Puts back the file read before the run, even when an assertion or a timeout
                // failed.
                File.WriteAllText(path, saved);
            }
        }

        [Fact]
        public void ControlsPlayersOpenTheControlsScreenAndGreyedEntriesChangeNothing()
        {
            ScriptedGame.Run(g =>
            {
                // Load and Audio leave the menu on play and settings, and each of the four player
                // entries opens the same controlChange screen.
                g.ClickMenu("main_Play", S.play).ClickMenu("play_Load", S.play).ClickMenu("play_Back", S.main)
                 .ClickMenu("main_Settings", S.settings).ClickMenu("settings_Audio", S.settings)
                 .ClickMenu("settings_Controls", S.controls);
                foreach (string player in new[] { "controls_P1", "controls_P2", "controls_P3", "controls_P4" })
                    g.ClickMenu(player, S.controlChange).ClickMenu("controlChange_Back", S.controls);
                // On controlChange, Type and Keys must leave the state where it is.
                g.ClickMenu("controls_P1", S.controlChange)
                 .ClickMenu("controlChange_Type", S.controlChange).ClickMenu("controlChange_Keys", S.controlChange)
                 .ClickMenu("controlChange_Back", S.controls).ClickMenu("controls_Back", S.settings);
            });
        }

        // Share of dirt (tile 1) and of stone (tile 2) among the tiles that Main.LoadContent draws at random:
        // rows 1 to 18, columns p 7 to 33 (the tile at p stands at index 34 + (row - 1) * 35 + p).
        private static (double dirt, double stone) Shares(Main play)
        {
            // tileN is a private field of Main and is read by reflection once the game screen is
            // up.
            int[] tileN = ScriptedGame.Field<int[]>(play, "tileN");
            // 18 rows of 27 columns give 486 tiles; e.g. row 1 and p 7 gives index 34 + 0 + 7 =
            // 41.
            var random = (from row in Enumerable.Range(1, 18) from p in Enumerable.Range(7, 27) select tileN[34 + (row - 1) * 35 + p]).ToList();
            return (random.Count(t => t == 1) / (double)random.Count, random.Count(t => t == 2) / (double)random.Count);
        }

        [Fact]
        public void NewGameStoneAndDirtCycleAndTheFieldFollowsThem()
        {
            (double dirt, double stone) shares = default;
            // Two left clicks take Dirt to A LOT and then LITTLE, and button 3 moves the other
            // way. One right click on Stone shows LITTLE, and the asserts below check the field
            // that this game lays.
            ScriptedGame.Run(g => g
                .ClickMenu("main_Play", S.play).ClickMenu("play_New", S.newGame)
                .Click(() => g.Menu, "newGame_Dirt")
                .Do(() => Assert.Equal("DIRT:   A   LOT", Label(g, "newGame_Dirt")))
                .Click(() => g.Menu, "newGame_Dirt")
                .Do(() => Assert.Equal("DIRT:   LITTLE", Label(g, "newGame_Dirt")))
                .Click(() => g.Menu, "newGame_Dirt", 3)
                .Click(() => g.Menu, "newGame_Stone", 3)
                .Do(() => Assert.Equal("STONE:   LITTLE", Label(g, "newGame_Stone")))
                .Click(() => g.Menu, "newGame_Start").Until(() => g.Screen == "game")
                .Do(() => shares = Shares(g.Play)));
            // The ranges are wide because the tiles are drawn at random; this game must have much
            // dirt and little stone.
            Assert.InRange(shares.dirt, 0.35, 0.60);
            Assert.InRange(shares.stone, 0.03, 0.16);

            // A new ScriptedGame is set the other way: two right clicks on Stone reach A LOT.
            ScriptedGame.Run(g => g
                .ClickMenu("main_Play", S.play).ClickMenu("play_New", S.newGame)
                .Click(() => g.Menu, "newGame_Dirt", 3)
                .Click(() => g.Menu, "newGame_Stone", 3).Click(() => g.Menu, "newGame_Stone", 3)
                .Do(() => Assert.Equal("STONE:   A   LOT", Label(g, "newGame_Stone")))
                .Click(() => g.Menu, "newGame_Start").Until(() => g.Screen == "game")
                .Do(() => shares = Shares(g.Play)));
            // The ranges swap: little dirt and much stone.
            Assert.InRange(shares.dirt, 0.04, 0.20);
            Assert.InRange(shares.stone, 0.25, 0.47);
        }
    }
}
