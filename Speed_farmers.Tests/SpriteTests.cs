/*
 * Checks that a sprite subclass, updated six times by one frame interval each, walks its 3 by 2
 * sheet row by row and ends back on the first frame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace Speed_farmers.Tests
{
    public class SpriteTests
    {
        // An animation of 3 columns and 2 rows, a frame each 100 ms.
        private class Sheet : Speed_Farmers.SpriteClasses.Sprite
        {
            public Sheet() : base(new Point(8, 8), new Point(3, 2), Point.Zero, null, 100) { }
            /// <summary>
            /// Exposes the protected current frame so the test can read it after each update.
            /// </summary>
            public Point Frame => currentFrame;
        }

        [Fact]
        public void AnAnimationStepsThroughTheSheetAndWrapsInsideIt()
        {
            Sheet sheet = new Sheet();
            List<Point> frames = new List<Point>();
            for (int i = 0; i < 6; i++)
            {
                // Each update reports 100 ms elapsed, exactly one frame interval, so each call is
                // expected to advance one frame.
                sheet.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100)));
                frames.Add(sheet.Frame);
            }
            // Columns advance first; after column 2 the row steps down, and the sixth step (3 × 2
            // = 6 frames) wraps back to (0, 0).
            Assert.Equal(new[] { new Point(1, 0), new Point(2, 0), new Point(0, 1), new Point(1, 1), new Point(2, 1), new Point(0, 0) }, frames);
        }
    }
}
