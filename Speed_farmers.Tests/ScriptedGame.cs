using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Speed_farmers.Tests
{
    // The real Game1 with its own loop: every few frames the next scripted step runs, before the game's Update.
    // Input goes in through the X server (xdotool), as a player's would; when the steps are done the game exits.
    class ScriptedGame : Game1
    {
        public const string SettingsPath = "Content/Other/Settings.set";
        private readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
        private readonly Stopwatch stepTime = new Stopwatch();
        private int frame;
        public int FramesPerStep = 4;

        public ScriptedGame()
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        }

        public MainMenu Menu => Field<MainMenu>(this, "mainMenu");
        public Main Play => Field<Main>(this, "game");
        public string Screen => Field<object>(this, "gState").ToString();

        public static T Field<T>(object owner, string name)
        {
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
                if (stepTime.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("step " + done.Method.Name + " not reached in " + seconds + " s");
                return false;
            });
            return this;
        }

        public ScriptedGame Wait(double seconds)
        {
            return Until(() => stepTime.Elapsed.TotalSeconds >= seconds, seconds + 1);
        }

        public static void Xdo(string args)
        {
            using (Process p = Process.Start("xdotool", args))
                p.WaitForExit();
        }

        public void MoveMouse(Point inWindow)
        {
            Xdo("mousemove " + (Window.ClientBounds.X + inWindow.X) + " " + (Window.ClientBounds.Y + inWindow.Y));
        }

        // A click on a menu text, found by its field name in the screen that holds it: press, then release a step later.
        public ScriptedGame Click(Func<object> screen, string text, int button = 1)
        {
            Do(() => MoveMouse(Field<Text>(screen(), text).collisionBox.Center));
            Do(() => Xdo("mousedown " + button));
            return Do(() => Xdo("mouseup " + button)).Do(() => { });
        }

        public ScriptedGame Press(string key)
        {
            return Do(() => Xdo("keydown " + key)).Do(() => Xdo("keyup " + key)).Do(() => { });
        }

        protected override void Update(GameTime gameTime)
        {
            if (++frame % FramesPerStep == 0)
            {
                if (!stepTime.IsRunning)
                    stepTime.Start();
                if (steps.Count == 0)
                    Exit();
                else if (steps.Peek()())
                {
                    steps.Dequeue();
                    stepTime.Restart();
                }
            }
            base.Update(gameTime);
        }

        // Runs the script on a new game; the mouse starts over the window so that keys reach it.
        public static ScriptedGame Run(Action<ScriptedGame> script)
        {
            ScriptedGame game = new ScriptedGame();
            game.Do(() => game.MoveMouse(new Point(5, 5)));
            script(game);
            using (game)
                game.Run();
            return game;
        }
    }
}
