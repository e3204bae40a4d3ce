/*
 * Runs the game with its settings file rewritten to windowed 1366 x 768, checks the window size,
 * menu state and screen, then writes the saved text back.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;

namespace Speed_farmers.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheMainMenuAtTheResolutionOfSettings()
        {
            string path = Path.Combine(System.AppContext.BaseDirectory, ScriptedGame.SettingsPath);
            string saved = File.ReadAllText(path);
            try
            {
                File.WriteAllText(path, "Fullscreen: False\nResolution: 1366 x 768\nAudio: 100\n");
                Rectangle window = Rectangle.Empty;
                // Bounds are captured only once the width reaches 1366, so a window not yet
                // resized is not measured.
                ScriptedGame game = ScriptedGame.Run(g => g
                    .Until(() => g.Window.ClientBounds.Width == 1366)
                    .Do(() => window = g.Window.ClientBounds)
                    .Do(() => Assert.Equal(MainMenu.states.main, g.Menu.state)));
                Assert.Equal(new Point(1366, 768), window.Size);
                Assert.Equal("mainMenu", game.Screen);
            }
            finally
            {
                // Runs even when an assertion or the game throws, so later runs read the original
                // settings.
                File.WriteAllText(path, saved);
            }
        }
    }
}
