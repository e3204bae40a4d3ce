/*
 * Snapshots keyboard, mouse and first-gamepad state on each call to Update and keeps the previous
 * snapshot beside it. Queries then compare the two. Held checks read only the current state, while
 * "new" checks, clicks and scroll tests are true only on the frame where the state changed. Update
 * must therefore run once per frame before any query, or edges are missed or repeated.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Speed_Farmers.Controls
{
    internal static class Input
    {
        //Keyboard
        private static KeyboardState keys, oldKeys;

        //Mouse
        private static MouseState mouse, oldMouse;

        //GamePad
        private static GamePadCapabilities gamepad1;
        private static GamePadState gamepadState, oldGamepadState;

        public static bool gamePadConnected { get; set; }

        public static void Update()
        {
            // Capabilities are re-read every frame, so gamePadConnected follows the pad being
            // plugged in or removed.
            gamepad1 = GamePad.GetCapabilities(PlayerIndex.One);

            // The current states must be copied into the old fields before fresh ones are read; in
            // the other order, old and new would be equal and every edge check would be false.
            oldMouse = mouse;
            oldKeys = keys;
            oldGamepadState = gamepadState;

            mouse = Microsoft.Xna.Framework.Input.Mouse.GetState();
            keys = Microsoft.Xna.Framework.Input.Keyboard.GetState();
            gamepadState = GamePad.GetState(PlayerIndex.One);

            // Only player one's pad is considered; other indexes never affect this flag.
            if (gamepad1.IsConnected)
                gamePadConnected = true;
            else
                gamePadConnected = false;
        }

        public static Vector2 GetMouseCoords()
        {
            return new Vector2(mouse.Position.X, mouse.Position.Y);
        }

        public static Vector2 GetLeftJoystickValues()
        {
            return gamepadState.ThumbSticks.Left;
        }

        //Mouse Wheel
        public static bool ScrolledUp()
        {
            // The wheel value is cumulative, so any rise since the last Update counts as one
            // scroll, however many notches moved.
            if (mouse.ScrollWheelValue > oldMouse.ScrollWheelValue)
                return true;

            return false;
        }

        public static bool ScrolledDown()
        {
            if (mouse.ScrollWheelValue < oldMouse.ScrollWheelValue)
                return true;

            return false;
        }

        //Mouse Click
        public static bool ClickedLeft()
        {
            // True only on the frame the button goes from released to pressed, so holding it down
            // fires once.
            if (mouse.LeftButton == ButtonState.Pressed && oldMouse.LeftButton == ButtonState.Released)
                return true;

            return false;
        }

        public static bool ClickedRight()
        {
            if (mouse.RightButton == ButtonState.Pressed && oldMouse.RightButton == ButtonState.Released)
                return true;

            return false;
        }

        //GamePad
        public static bool ButtonPressed(Buttons button)
        {
            if (gamepadState.IsButtonDown(button))
                return true;

            return false;
        }

        public static bool NewButtonPressed(Buttons button)
        {
            // Same edge rule as the mouse clicks: a held button reports true on its first frame
            // only.
            if (gamepadState.IsButtonDown(button) && oldGamepadState.IsButtonUp(button))
                return true;

            return false;
        }

        //Keyboard
        public static bool KeyPressed(Keys key)
        {
            if (keys.IsKeyDown(key))
                return true;

            return false;
        }

        public static bool NewKeyPressed(Keys key)
        {
            if (keys.IsKeyDown(key) && oldKeys.IsKeyUp(key))
                return true;

            return false;
        }
    }
}
