/*
 * Adds each frame's elapsed milliseconds to a running total and invokes the callback whenever the
 * total reaches WaitTime, then restarts counting from zero.
 */
using System;
using Microsoft.Xna.Framework;

namespace Speed_Farmers
{
    public class DelayTimer
    {
        public int PassedTime { get; private set; }
        public int WaitTime { get; private set; }

        public DelayTimer(int waitTime)
        {
            WaitTime = waitTime;
        }

        public void Wait(GameTime gameTime, Action action)
        {
            PassedTime += gameTime.ElapsedGameTime.Milliseconds;

            if (PassedTime >= WaitTime)
            {
                // Overshoot is dropped: with a 100 ms wait and 16 ms frames, the action runs at
                // 112 ms and the next count starts at 0, not 12.
                PassedTime = 0;
                action.Invoke();
            }
        }
    }
}
