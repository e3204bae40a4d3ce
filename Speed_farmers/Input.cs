/*
 * Polls mouse, keyboard and up to two gamepads each frame and turns their states into actions for
 * player 0 or player 1. Update must run once per frame before the query methods, because it moves
 * current states into the old ones that the press checks compare against. Player 0 uses the
 * keyboard only while gamepad one is not connected, and gamepad one is checked for it as well;
 * player 1 uses gamepad two only. Changes in gamepad two's connection set playerEffect and switch
 * players between 1 and 2.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
namespace Speed_farmers
{
    class Input
    {
        public MouseState mouse, oldMouse;
        public GamePadCapabilities gamepad1, gamepad2;
        public GamePadState gamepadState, oldGamepadState, gamepadState2, oldGamepadState2;
        public Vector2 mouseCoords;
        public KeyboardState keys, oldKeys;
        public int oldScrollWheelValue;
        public int factor = 7;
        /// <summary>
        /// LoadContent fills this with ten empty strings.
        /// </summary>
        public List<string> texts;
        public bool connected, connected2, connected2_Old;
        /// <summary>
        /// Follows gamepad two: 2 while it is connected and canConnect holds, otherwise 1.
        /// </summary>
        public int players = 1;
        /// <summary>
        /// Raised when gamepad two connects or disconnects during Update; this class never clears
        /// it.
        /// </summary>
        public bool playerEffect;
        /// <summary>
        /// When false, both gamepads are treated as disconnected regardless of their real state.
        /// </summary>
        public bool canConnect = true;
        public void LoadContent(bool mUpdate, GraphicsDeviceManager graphics)
        {
            texts = new List<string>();
            if (mUpdate)
            {
                // With mouse updating on, the cursor starts at the centre of the back buffer, e.g.
                // 400,300 for an 800x600 buffer.
                mouseCoords.X = graphics.PreferredBackBufferWidth / 2;
                mouseCoords.Y = graphics.PreferredBackBufferHeight / 2;
            }
            gamepad1 = GamePad.GetCapabilities(PlayerIndex.One);
            gamepad2 = GamePad.GetCapabilities(PlayerIndex.Two);
            if (!gamepad1.IsConnected || !canConnect)
            {
                connected = false;
                players = 1;
            }
            else
            {
                connected = true;
            }
            // Runs after the gamepad one check, so players ends at 2 whenever gamepad two is
            // connected, even if gamepad one is not.
            if (!gamepad2.IsConnected || !canConnect)
            {
                connected2 = false;
                players = 1;
            }
            else
            {
                connected2 = true;
                players = 2;
            }
            for (int i = 0; i < 10; i++)
            {
                texts.Add("");
            }
        }
        /// <summary>
        /// Press edge: true only in the frame the key or button goes from up to down. For player 0,
        /// Enter counts only without gamepad one, while its X button is checked either way; a
        /// disconnected pad holds a default state with buttons released, so it reports no press.
        /// </summary>
        public bool Interact(int p)
        {
            if (p == 0)
            {
                if (!connected)
                {
                    if (keys.IsKeyDown(Keys.Enter) && oldKeys.IsKeyUp(Keys.Enter))
                    {
                        return true;
                    }
                }
                if (oldGamepadState.Buttons.X == ButtonState.Released)
                {
                    if (gamepadState.Buttons.X == ButtonState.Pressed)//True eljárás gomb
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (oldGamepadState2.Buttons.X == ButtonState.Released)
                {
                    if (gamepadState2.Buttons.X == ButtonState.Pressed)//True eljárás gomb
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Same edge rule as Interact, with Space for the keyboard and the A button for the pads.
        /// </summary>
        public bool Pickup(int p)
        {
            if (p == 0)
            {
                if (!connected)
                {
                    if (keys.IsKeyDown(Keys.Space) && oldKeys.IsKeyUp(Keys.Space))
                    {
                        return true;
                    }
                }
                if (oldGamepadState.Buttons.A == ButtonState.Released)
                {
                    if (gamepadState.Buttons.A == ButtonState.Pressed)//True eljárás gomb
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (oldGamepadState2.Buttons.A == ButtonState.Released)
                {
                    if (gamepadState2.Buttons.A == ButtonState.Pressed)//True eljárás gomb
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Movement is held input, not a press edge: true every frame the key is down or the stick
        /// leans left. The passed keyboard and gamepad states serve player 0, while player 1 reads
        /// the gamepadState2 field.
        /// </summary>
        public bool WalkLeft(KeyboardState keys, GamePadState gamepadState, int p)
        {
            if (p == 0)
            {
                if (!connected)
                {
                    if (keys.IsKeyDown(Keys.A)) //Left
                    {
                        return true;
                    }
                }
                if (gamepadState.ThumbSticks.Left.X < 0)
                {
                    return true;
                }
            }
            else
            {
                if (gamepadState2.ThumbSticks.Left.X < 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Mirror of WalkLeft: D or any positive stick X.
        /// </summary>
        public bool WalkRight(KeyboardState keys, GamePadState gamepadState, int p)
        {
            if (p == 0)
            {
                if (!connected)
                {
                    if (keys.IsKeyDown(Keys.D)) //Right
                    {
                        return true;
                    }
                }
                if (gamepadState.ThumbSticks.Left.X > 0)
                {
                    return true;
                }
            }
            else
            {
                if (gamepadState2.ThumbSticks.Left.X > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Stick Y is positive when pushed up, so Y &gt; 0 means up even though screen Y grows
        /// downward.
        /// </summary>
        public bool WalkUp(KeyboardState keys, GamePadState gamepadState, int p)
        {
            if (p == 0)
            {
                if (!connected)
                {
                    if (keys.IsKeyDown(Keys.W)) //Up
                    {
                        return true;
                    }
                }
                if (gamepadState.ThumbSticks.Left.Y > 0)
                {
                    return true;
                }
            }
            else
            {
                if (gamepadState2.ThumbSticks.Left.Y > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// W's counterpart: S or any negative stick Y.
        /// </summary>
        public bool WalkDown(KeyboardState keys, GamePadState gamepadState, int p)
        {
            if (p == 0)
            {
                if (!connected)
                {
                    if (keys.IsKeyDown(Keys.S)) //Down
                    {
                        return true;
                    }
                }
                if (gamepadState.ThumbSticks.Left.Y < 0)
                {
                    return true;
                }
            }
            else
            {
                if (gamepadState2.ThumbSticks.Left.Y < 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Press edge as in Interact, with Escape for the keyboard and the Start button for the
        /// pads.
        /// </summary>
        public bool Pause(int p)
        {
            if (p == 0)
            {
                if (!connected)
                {
                    if (keys.IsKeyDown(Keys.Escape) && oldKeys.IsKeyUp(Keys.Escape))
                    {
                        return true;
                    }
                }
                if (oldGamepadState.Buttons.Start == ButtonState.Released)
                {
                    if (gamepadState.Buttons.Start == ButtonState.Pressed)//True eljárás gomb
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (oldGamepadState2.Buttons.Start == ButtonState.Released)
                {
                    if (gamepadState2.Buttons.Start == ButtonState.Pressed)//True eljárás gomb
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Fires on release: pressed last frame and released now, so a click is reported once,
        /// after the button comes up. The mouse states only change when Update runs with mUpdate
        /// true.
        /// </summary>
        public bool ClickLeft()
        {
            if (mouse.LeftButton == ButtonState.Released && oldMouse.LeftButton == ButtonState.Pressed)
            {
                return true;
            }
            return false;
        }
        public bool ClickRight()
        {
            if (mouse.RightButton == ButtonState.Released && oldMouse.RightButton == ButtonState.Pressed)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Tells which stick axis dominates: t 1 asks whether X outweighs Y, t 2 whether Y
        /// outweighs X. Keyboard-driven player 0 always gets true, so both axes may move at once;
        /// on a pad, a tie such as 0.5, 0.5, or any t other than 1 or 2, gives false.
        /// </summary>
        public bool AbsGreater(int t, int p)
        {
            if (p == 0)
            {
                if (!connected)
                {
                    return true;
                }
                if (t == 1)
                {
                    if (Math.Abs(gamepadState.ThumbSticks.Left.X) > Math.Abs(gamepadState.ThumbSticks.Left.Y))
                    {
                        return true;
                    }
                }
                if (t == 2)
                {
                    if (Math.Abs(gamepadState.ThumbSticks.Left.Y) > Math.Abs(gamepadState.ThumbSticks.Left.X))
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (t == 1)
                {
                    if (Math.Abs(gamepadState2.ThumbSticks.Left.X) > Math.Abs(gamepadState2.ThumbSticks.Left.Y))
                    {
                        return true;
                    }
                }
                if (t == 2)
                {
                    if (Math.Abs(gamepadState2.ThumbSticks.Left.Y) > Math.Abs(gamepadState2.ThumbSticks.Left.X))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public void Update(bool mUpdate)
        {
            // Saved before the new check so a change in gamepad two's connection can be detected
            // below.
            connected2_Old = connected2;
            gamepad1 = GamePad.GetCapabilities(PlayerIndex.One);
            // Gamepad one only decides connected here; players is set by the gamepad two check
            // that follows.
            if (!gamepad1.IsConnected || !canConnect)
            {
                connected = false;
                players = 1;
            }
            else
            {
                connected = true;
            }
            gamepad2 = GamePad.GetCapabilities(PlayerIndex.Two);
            if (!gamepad2.IsConnected || !canConnect)
            {
                connected2 = false;
                players = 1;
                if (connected2 != connected2_Old)
                {
                    playerEffect = true;
                }
            }
            else
            {
                connected2 = true;
                players = 2;
                if (connected2 != connected2_Old)
                {
                    playerEffect = true;
                }
            }
            if (mUpdate)
            {
                // Old values are shifted before the new read, so ClickLeft and ClickRight compare
                // this frame with the previous one.
                oldScrollWheelValue = mouse.ScrollWheelValue;
                oldMouse = mouse;
                mouse = Mouse.GetState();
                mouseCoords = new Vector2(mouse.X, mouse.Y);
            }
            if (connected)
            {
                // The old state is shifted only while connected; when a pad is absent, the current
                // state becomes a default one and the old one keeps its last value.
                oldGamepadState = gamepadState;
                gamepadState = GamePad.GetState(PlayerIndex.One);
            }
            else
            {
                gamepadState = new GamePadState();
            }
            if (connected2)
            {
                oldGamepadState2 = gamepadState2;
                gamepadState2 = GamePad.GetState(PlayerIndex.Two);
            }
            else
            {
                gamepadState2 = new GamePadState();
            }
            // The keyboard is polled last, every frame, whatever the gamepads' connection.
            oldKeys = keys;
            keys = Keyboard.GetState();
        }
    }
}
