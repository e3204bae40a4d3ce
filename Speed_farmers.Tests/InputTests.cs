/*
 * Unit tests for Input that set its current and previous keyboard, gamepad and mouse states
 * directly, with no window or device, then query its action methods. Each check is followed by
 * copying the current state into the old one, which stands for the next frame with the input still
 * held. So an action is expected to fire on a change of state and not while the input stays down.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Speed_farmers.Tests
{
    public class InputTests
    {
        /// <summary>
        /// Only the left stick and the given buttons are set, with the right stick at zero and the
        /// triggers and D-pad at rest, so nothing else can sway the answer.
        /// </summary>
        private static GamePadState Pad(Vector2 leftStick, Buttons buttons = 0)
        {
            return new GamePadState(new GamePadThumbSticks(leftStick, Vector2.Zero), new GamePadTriggers(), new GamePadButtons(buttons), new GamePadDPad());
        }

        private static MouseState Mouse(ButtonState left, ButtonState right)
        {
            // The mouse sits at the origin with no scroll; only the left and right buttons vary,
            // and the middle and both extra buttons stay released.
            return new MouseState(0, 0, 0, left, ButtonState.Released, right, ButtonState.Released, ButtonState.Released);
        }

        [Fact]
        public void AHeldKeyOrButtonActsOnce()
        {
            // Each row pairs an action with its key and pad button for player 0, e.g. Pickup with
            // Space or A.
            foreach ((Func<Input, bool> act, Keys key, Buttons button) in new (Func<Input, bool>, Keys, Buttons)[]
            {
                (i => i.Pickup(0), Keys.Space, Buttons.A), (i => i.Interact(0), Keys.Enter, Buttons.X), (i => i.Pause(0), Keys.Escape, Buttons.Start)
            })
            {
                Input input = new Input { keys = new KeyboardState(key), oldKeys = new KeyboardState() };
                Assert.True(act(input));
                // With the same state in oldKeys the key counts as held over two frames, and the
                // action must not fire again.
                input.oldKeys = input.keys;
                Assert.False(act(input));

                // With connected set, player 0 is read from gamepadState instead of the keyboard.
                input = new Input { connected = true, gamepadState = Pad(Vector2.Zero, button), oldGamepadState = Pad(Vector2.Zero) };
                Assert.True(act(input));
                input.oldGamepadState = input.gamepadState;
                Assert.False(act(input));
            }
        }

        [Fact]
        public void TheKeyboardCountsForPlayerOneOnlyWhileNoPadIsConnected()
        {
            KeyboardState held = new KeyboardState(Keys.Space, Keys.Enter, Keys.Escape, Keys.A, Keys.D, Keys.W, Keys.S);
            Input input = new Input { keys = held, oldKeys = new KeyboardState() };
            // The walk methods take the states as arguments; here they see A and W held for player
            // 0.
            Assert.True(input.Pickup(0) && input.WalkLeft(held, input.gamepadState, 0) && input.WalkUp(held, input.gamepadState, 0));
            // Player 1 gets nothing from the keyboard, even with every key held.
            Assert.False(input.Pickup(1) || input.Interact(1) || input.Pause(1) || input.WalkRight(held, input.gamepadState, 1));

            // Once a pad is connected the same held keys count for no player, and the default
            // gamepadState has nothing pressed.
            input.connected = true;
            Assert.False(input.Pickup(0) || input.Interact(0) || input.Pause(0));
            Assert.False(input.WalkLeft(held, input.gamepadState, 0) || input.WalkRight(held, input.gamepadState, 0));
            Assert.False(input.WalkUp(held, input.gamepadState, 0) || input.WalkDown(held, input.gamepadState, 0));
        }

        [Fact]
        public void AClickCountsOnRelease()
        {
            Input input = new Input { oldMouse = Mouse(ButtonState.Released, ButtonState.Released), mouse = Mouse(ButtonState.Pressed, ButtonState.Pressed) };
            Assert.False(input.ClickLeft() || input.ClickRight());
            input.oldMouse = input.mouse;
            // Left went from down to up, so ClickLeft fires; right is still down, so ClickRight
            // does not.
            input.mouse = Mouse(ButtonState.Released, ButtonState.Pressed);
            Assert.True(input.ClickLeft());
            Assert.False(input.ClickRight());
        }

        [Fact]
        public void AbsGreaterPicksTheStrongerStickAxis()
        {
            Input input = new Input();
            // With no pad connected, AbsGreater answers true for players 1 and 2.
            Assert.True(input.AbsGreater(1, 0) && input.AbsGreater(2, 0));

            input.connected = true;
            // Player 1's stick has |x| 0.8 over |y| 0.3, so true; player 2's has |x| 0.2 under |y|
            // 0.9, so false.
            input.gamepadState = Pad(new Vector2(-0.8f, 0.3f));
            input.gamepadState2 = Pad(new Vector2(0.2f, -0.9f));
            Assert.True(input.AbsGreater(1, 0));
            Assert.False(input.AbsGreater(2, 0));
            // With 1 as the second argument the answers flip: player 2's vertical axis is the
            // stronger one and player 1's is not.
            Assert.True(input.AbsGreater(2, 1));
            Assert.False(input.AbsGreater(1, 1));
        }
    }
}
