/*
 * Draws strings in a SpriteFont with inline markup for colour and effects. DrawText splits the
 * text on ';'. Every piece after the first, or every piece when the text starts with ';', begins
 * with a colour letter read by GetColor. Any piece may then begin with '~', '§' or '²' to pick a
 * vertical wiggle, a horizontal wiggle or a cycling rainbow. DrawString dispatches on that code,
 * and the effect paths draw through DrawStringNormal: optional gray shadow, a white outline, then
 * the coloured text. The wiggle and rainbow effects use shared static stopwatches, so all such
 * text moves in step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Speed_Farmers.Startup;

namespace Speed_Farmers
{
    public static class Text
    {
        /// <summary>
        /// Loaded when the class is first touched, which needs Assets.Initialize to have run
        /// already.
        /// </summary>
        private static SpriteFont spriteFont = Assets.MainContent.Load<SpriteFont>("Pixel");
        private static Stopwatch wiggleWatch = new Stopwatch();
        private static Stopwatch RGBWatch = new Stopwatch();
        private static Color startColor = Color.White;
        /// <summary>
        /// Static initializers run in textual order, so spriteFont is loaded before this measures
        /// the width of a '.' glyph. That width is the unit for outline and shadow offsets.
        /// </summary>
        private static readonly float fontPixelSize = spriteFont.MeasureString(".").X;

        public static void DrawText(string text, Vector2 position, float scale, bool shadow)
        {
            // Every space becomes three, for example "a b" becomes "a   b", and all later width
            // measurements include the widened spaces.
            text = text.Replace(" ", "   "); //so symbols can be used for tagging

            if (!text.Contains(";"))
            {
                DrawString(text, position, Color.Black, scale, shadow);
            }
            else
            {
                // Example: "Hi ;rred" becomes ["Hi   ", "rred"]. The first piece is drawn black,
                // and the second is drawn as "red" in red.
                List<string> texts = text.Split(';', StringSplitOptions.RemoveEmptyEntries).ToList();
                int offset = 0;

                if (!text.StartsWith(";")) //Normal characters of different color on the same line
                {
                    offset = 1;
                    string firstText = texts[0];
                    DrawString(firstText, position, Color.Black, scale, shadow);

                    // The type-code character is never drawn, so it is left out of the width used
                    // to advance to the next piece.
                    if(HasTypeCode(firstText))
                        firstText = firstText.Remove(0, 1);
                    position.X += spriteFont.MeasureString(firstText).X * scale;
                }
                else //Removes empty characters given by splits
                {
                    texts = texts.FindAll(x => x != "");
                }

                for (int i = offset; i < texts.Count; i++)
                {
                    // A one-character piece leaves text1 empty, which DrawString then draws as
                    // nothing.
                    char firstChar = texts[i][0];
                    string text1 = texts[i].Remove(0, 1);
                    Color color = GetColor(firstChar);

                    DrawString(text1, position, color, scale, shadow);

                    // Pieces are placed by their plain measured width, so wiggle offsets never
                    // push the following pieces along.
                    if (HasTypeCode(text1))
                        text1 = text1.Remove(0, 1);
                    position.X += spriteFont.MeasureString(text1).X * scale;
                }
            }
        }
        public static void DrawText(string text, Vector2 position, float scale)
        {
            DrawText(text, position, scale, true);
        }
        private static void DrawStringNormal(string text, Vector2 position, Color color, float scale, bool shadow)
        {
            if (shadow)
                DrawStringShadow(text, position, color, scale);

            // The eight copies are offset by half a font pixel times scale in every direction,
            // forming a white border; with scale 2 that offset is one font pixel. The shadow is
            // drawn first, so the border covers it.
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X + fontPixelSize * (scale / 2), position.Y + fontPixelSize * (scale / 2)), Color.White, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f); //Adds white borders around the text
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X - fontPixelSize * (scale / 2), position.Y - fontPixelSize * (scale / 2)), Color.White, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X + fontPixelSize * (scale / 2), position.Y - fontPixelSize * (scale / 2)), Color.White, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X - fontPixelSize * (scale / 2), position.Y + fontPixelSize * (scale / 2)), Color.White, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X, position.Y + fontPixelSize * (scale / 2)), Color.White, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X, position.Y - fontPixelSize * (scale / 2)), Color.White, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X + fontPixelSize * (scale / 2), position.Y), Color.White, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X - fontPixelSize * (scale / 2), position.Y), Color.White, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);

            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X, position.Y), color, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f); //Main text
        }

        private static void DrawStringShadow(string text, Vector2 position, Color color, float scale)
        {
            // Five gray copies reach up to one font pixel times scale to the right and down; only
            // the colour argument's gray is used.
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X + fontPixelSize * scale, position.Y), Color.Gray, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X, position.Y + fontPixelSize * scale), Color.Gray, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X + fontPixelSize * scale, position.Y + fontPixelSize * scale), Color.Gray, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X + fontPixelSize * scale, position.Y + fontPixelSize * (scale / 2)), Color.Gray, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
            Assets.SpriteBatch.DrawString(spriteFont, text, new Vector2(position.X + fontPixelSize * (scale / 2), position.Y + fontPixelSize * scale), Color.Gray, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
        }

        private static void DrawStringWiggle(string text, Vector2 position, Color color, float scale, bool shadow)
        {
            // Each character is drawn on its own at a vertical offset of 6 × scale × sin and
            // darkened by 120 × sin. Sin ranges from -1 to 1, and the Color int constructor clamps
            // every channel to 0–255.
            for (int i = 0; i < text.Length; i++)
            {
                int colorAddition = 120; //Base value for color change
                float positionAddition = 6f; //Base value for position change

                // Passing the character index as the phase shifts each successive character by one
                // radian, giving a travelling wave.
                float resultSinValue = GetSinValue(position, i);

                Vector2 wigglePosition = new Vector2(position.X, position.Y + positionAddition * scale * resultSinValue);
                Color wiggleColor = new Color((int)(color.R - colorAddition * resultSinValue), (int)(color.G - colorAddition * resultSinValue), (int)(color.B - colorAddition * resultSinValue));

                DrawString(text[i].ToString(), wigglePosition, wiggleColor, scale, shadow);

                position.X += spriteFont.MeasureString(text[i].ToString()).X * scale;
            }
        }

        private static void DrawStringWiggleHor(string text, Vector2 position, Color color, float scale, bool shadow)
        {
            float positionAddition = 4f; //Base value for position change
            // The whole string moves as one block, up to 4 × scale units left or right, at phase
            // 0.
            float resultSinValue = GetSinValue(position, 0);

            Vector2 wigglePosition = new Vector2(position.X + positionAddition * scale * resultSinValue, position.Y);

            DrawString(text, wigglePosition, color, scale, shadow);
        }

        private static void DrawStringRGB(string text, Vector2 position, Color color, float scale, bool shadow)
        {
            int millisecondChange = 25; //How fast the RGB changes
            int deltaColorChange = 10;

            // On the first call the stopwatch starts and the cycle begins at pure red.
            if (!RGBWatch.IsRunning)
            {
                RGBWatch.Start();
                startColor = new Color(255, 0, 0);
            }

            Color newColor = startColor;
            // Each character is one colour step further along the cycle than the one before, so
            // the string shows a gradient.
            for (int i = 0; i < text.Length; i++)
            {
                newColor = GetCharColor(newColor, deltaColorChange);

                DrawString(text[i].ToString(), position, newColor, scale, shadow);

                position.X += spriteFont.MeasureString(text[i].ToString()).X * scale;
            }

            // startColor advances at most one step per call, and only after 25 ms have passed,
            // which makes the gradient scroll.
            if (RGBWatch.ElapsedMilliseconds > millisecondChange)
            {
                RGBWatch.Restart();
                startColor = GetCharColor(startColor, deltaColorChange);
            }
        }

        private static Color GetCharColor(Color newColor, int delta)
        {
            // Walks the edges of the RGB cube in steps of delta: from red, raise B, lower R, raise
            // G, lower B, raise R, lower G, and back to red. Clamping makes the 10-unit steps land
            // exactly on the ends, for example B going 250 → 260 is stored as 255. Any colour
            // matching no branch is returned unchanged.
            if (newColor.R == 255 && newColor.G <= 0 && newColor.B < 255)
                newColor = new Color(newColor.R, newColor.G, newColor.B + delta);
            else if (newColor.R > 0 && newColor.G <= 0 && newColor.B >= 255)
                newColor = new Color(newColor.R - delta, newColor.G, newColor.B);
            else if (newColor.R <= 0 && newColor.G < 255 && newColor.B >= 255)
                newColor = new Color(newColor.R, newColor.G + delta, newColor.B);
            else if (newColor.R <= 0 && newColor.G >= 255 && newColor.B > 0)
                newColor = new Color(newColor.R, newColor.G, newColor.B - delta);
            else if (newColor.R < 255 && newColor.G >= 255 && newColor.B <= 0)
                newColor = new Color(newColor.R + delta, newColor.G, newColor.B);
            else if (newColor.R >= 255 && newColor.G > 0 && newColor.B <= 0)
                newColor = new Color(newColor.R, newColor.G - delta, newColor.B);

            return newColor;
        }

        private static Color GetColor(char a)
        {
            // Letters are case-sensitive: 'G' is gray and 'g' green, 'B' is black and 'b' blue;
            // any other letter falls through to black.
            switch (a)
            {
                case 'G':
                    return Color.Gray;
                case 'B':
                    return Color.Black;
                case 'w':
                    return Color.White;
                case 'r':
                    return Color.Red;
                case 'b':
                    return Color.Blue;
                case 'g':
                    return Color.Green;
                case 'y':
                    return Color.Yellow;
                case 'o':
                    return Color.Orange;
            }
            return Color.Black;
        }

        private static bool HasTypeCode(string text)
        {
            // Must list the same codes that DrawString dispatches on, or measured widths would
            // include a character that is never drawn.
            if (text.StartsWith("~") || text.StartsWith("§") || text.StartsWith("²"))
                return true;

            return false;
        }

        private static void DrawString(string text, Vector2 position, Color color, float scale, bool shadow)
        {
            // An empty string yields '\0' and takes the default path.
            char typeCode = text.FirstOrDefault();

            switch (typeCode)
            {
                case '~':
                    DrawStringWiggle(text.Remove(0, 1), position, color, scale, shadow);
                    break;
                case '§':
                    DrawStringWiggleHor(text.Remove(0, 1), position, color, scale, shadow);
                    break;
                case '²':
                    DrawStringRGB(text.Remove(0, 1), position, color, scale, shadow);
                    break;
                default:
                    DrawStringNormal(text, position, color, scale, shadow);
                    break;
            }
        }

        private static float GetSinValue(Vector2 position, float delta)
        {
            float change = 125; //How fast it's changing

            // Restarting after 2π × 125 ≈ 785 ms lands at one full sine period, so the wave
            // continues smoothly while the argument stays small.
            if (!wiggleWatch.IsRunning)
                wiggleWatch.Start();
            else if (wiggleWatch.ElapsedMilliseconds > Math.PI * 2 * change)
                wiggleWatch.Restart(); //Resets value frequently so theres no runaway value

            return (float)Math.Sin(wiggleWatch.ElapsedMilliseconds / change + delta);
        }
    }
}
