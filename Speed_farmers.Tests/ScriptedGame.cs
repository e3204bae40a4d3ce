using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Speed_farmers.Tests
{
    // The real Game1 with its own loop: every few frames the next scripted step runs, before the game's Update.
    // Input goes in through the X server (XTest), as a player's would; when the steps are done the game exits.
    class ScriptedGame : Game1
    {
        public const string SettingsPath = "Content/Other/Settings.set";
        /// <summary>
        /// Every finished game stays referenced here for the life of the process.
        /// </summary>
        private static readonly List<ScriptedGame> finished = new List<ScriptedGame>();
        /// <summary>
        /// A step returns true once done; the head step is polled until it does.
        /// </summary>
        private readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
        /// <summary>
        /// Time since the current step became the head; Until's timeout and Wait count from it.
        /// </summary>
        private readonly Stopwatch stepTime = new Stopwatch();
        private int frame;
        public int FramesPerStep = 4;

        public ScriptedGame()
        {
            // Content paths such as SettingsPath are relative, so they must resolve against the
            // test output directory.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        }

        public MainMenu Menu => Field<MainMenu>(this, "mainMenu");
        public Main Play => Field<Main>(this, "game");
        public string Screen => Field<object>(this, "gState").ToString();

        public static T Field<T>(object owner, string name)
        {
            // GetField with NonPublic skips private fields declared in base types, so each type up
            // the chain is asked in turn.
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public ScriptedGame Do(Action action)
        {
            steps.Enqueue(() => { action(); return true; });
            return this;
        }

        // Waits, a step at a time, until done() holds; fails after the given seconds.
        public ScriptedGame Until(Func<bool> done, double seconds = 10)
        {
            steps.Enqueue(() =>
            {
                if (done())
                    return true;
                // The exception thrown from Update ends game.Run and fails the test; Run still
                // hides the window.
                if (stepTime.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("step " + done.Method.Name + " not reached in " + seconds + " s");
                return false;
            });
            return this;
        }

        public ScriptedGame Wait(double seconds)
        {
            // The timeout lies a second beyond the wait, so the wait itself never fails.
            return Until(() => stepTime.Elapsed.TotalSeconds >= seconds, seconds + 1);
        }

        // Keys and the mouse go to the X server through its XTest extension, as xdotool sends them, but from this
        // process: starting a program for each event held the game's loop so long that it ran catch-up frames on old keys.
        private static readonly IntPtr display = XOpenDisplay(null);

        public static void XKey(string keysym, bool down)
        {
            XTestFakeKeyEvent(display, XKeysymToKeycode(display, XStringToKeysym(keysym)), down, 0);
            // Xlib buffers requests; the flush sends the event now.
            XFlush(display);
        }

        // Each press and release waits until the game sees it: the X server takes it in later than xdotool returns,
        // and a slow frame is followed by quick catch-up updates that could miss a short press. SDL reads the pointer's
        // position anew on a button's event, not on a move: the press brings the position in.
        public ScriptedGame MoveMouse(Func<Point> inWindow)
        {
            return Do(() =>
            {
                Point target = inWindow();
                // XTest moves in screen coordinates, so the window's origin is added; screen -1
                // means the current screen.
                XTestFakeMotionEvent(display, -1, Window.ClientBounds.X + target.X, Window.ClientBounds.Y + target.Y, 0);
                XFlush(display);
            });
        }

        private ScriptedGame Button(int button, ButtonState state)
        {
            Do(() =>
            {
                XTestFakeButtonEvent(display, (uint)button, state == ButtonState.Pressed, 0);
                XFlush(display);
            });
            // Button 1 is X's left button; any other is read as the right one, as with 3.
            return Until(() => (button == 1 ? Mouse.GetState().LeftButton : Mouse.GetState().RightButton) == state);
        }

        // A click on a text, found by its field name in the screen that holds it: press, then release a step later.
        public ScriptedGame Click(Func<object> screen, string text, int button = 1)
        {
            // The position is read when the step runs, since a resize can move the texts.
            return MoveMouse(() => Field<Text>(screen(), text).collisionBox.Center)
                .Button(button, ButtonState.Pressed).Button(button, ButtonState.Released).Do(() => { });
        }

        // A click on a text of the main menu, then a wait for the screen it leads to.
        public ScriptedGame ClickMenu(string text, MainMenu.states then, int button = 1)
        {
            return Click(() => Menu, text, button).Until(() => Menu.state == then);
        }

        public ScriptedGame Key(Keys key, bool down)
        {
            // X keysym names: Enter is "Return", Space and single letters go lower case ("space",
            // "d"), and others keep their name, as "Escape" or "F10".
            string name = key == Keys.Enter ? "Return" : key == Keys.Space || key.ToString().Length == 1 ? key.ToString().ToLower() : key.ToString();
            Do(() => XKey(name, down));
            return Until(() => Keyboard.GetState().IsKeyDown(key) == down);
        }

        public ScriptedGame Press(Keys key)
        {
            return Key(key, true).Key(key, false).Do(() => { });
        }

        protected override void Update(GameTime gameTime)
        {
            // Steps run once every FramesPerStep frames, ahead of base.Update in that frame.
            if (++frame % FramesPerStep == 0)
            {
                // The clock starts at the first step, not at construction, so loading does not
                // count against the first timeout.
                if (!stepTime.IsRunning)
                    stepTime.Start();
                // With no steps left the game exits and Run returns.
                if (steps.Count == 0)
                    Exit();
                else if (steps.Peek()())
                {
                    steps.Dequeue();
                    // Each step gets its own timeout.
                    stepTime.Restart();
                }
            }
            base.Update(gameTime);
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")]
        private static extern ulong XStringToKeysym(string name);
        [DllImport("libX11.so.6")]
        private static extern byte XKeysymToKeycode(IntPtr display, ulong keysym);
        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool down, ulong delay);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool down, ulong delay);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);

        [DllImport("libSDL2-2.0.so.0")]
        private static extern void SDL_HideWindow(IntPtr window);

        // Runs the script on a new game; the mouse starts over the window so that keys reach it.
        // The game is hidden, not disposed: here a disposed game can't be followed by another in the same
        // process (Mesa's GLX crashes when SDL starts its video again), and is kept so that no finalizer disposes it.
        public static ScriptedGame Run(Action<ScriptedGame> script)
        {
            ScriptedGame game = new ScriptedGame();
            // Queued first, so it runs before the script's own steps.
            game.MoveMouse(() => new Point(5, 5));
            script(game);
            try
            {
                game.Run();
            }
            finally
            {
                // In finally, so a timed-out game is hidden too.
                SDL_HideWindow(game.Window.Handle);
                finished.Add(game);
            }
            return game;
        }
    }
}
