/*
 * Small colour helpers over RGB bytes: choosing black or white to contrast with a colour, mixing
 * two colours by channel difference or average, and fading one colour toward another in steps.
 * Every result is built from the red, green and blue channels alone.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Plaid
{
    static class ColorMethods
    {
        /// <summary>
        /// Returns black for light colours and white for dark ones, so text drawn on top contrasts
        /// with it.
        /// </summary>
        public static Color getBlackOrWhiteInverse(ref Color colorOfSelectedSquare)
        {
            if (IsLight(colorOfSelectedSquare)) {return Color.Black; }
            else {return Color.White;}
        }
        public static Boolean IsLight(Color color)
        {
            int red = color.R;
            int green = color.G;
            int blue = color.B;
            int colorTotal = red + green + blue;
            // Integer average of the three channels; e.g. (200,100,50) sums to 350, averages 116,
            // and is not light.
            int colorAverage = colorTotal / 3;
            if (colorAverage > 127){return true;}
            else{return false;}
        }

        /// <summary>
        /// Per-channel absolute difference, so argument order does not matter; (200,100,50) and
        /// (50,150,50) give (150,50,0). The result always fits in a byte.
        /// </summary>
        public static Color ColorSubtract(Color color1, Color color2)
        {
            int colorR = color1.R;
            int colorG = color1.G;
            int colorB = color1.B;
            colorR = colorR - color2.R;
            colorG = colorG - color2.G;
            colorB = colorB - color2.B;
            return new Color((byte)Math.Abs(colorR), (byte)Math.Abs(colorG), (byte)Math.Abs(colorB));
        }

        public static Color ColorMedian(Color color1, Color color2)
        {
            int colorR = color1.R;
            int colorG = color1.G;
            int colorB = color1.B;
            int colorR2 = color2.R;
            int colorG2 = color2.G;
            int colorB2 = color2.B;
            // Integer division truncates, so 255 and 0 average to 127.
            return new Color((byte)((colorR + colorR2) / 2), (byte)((colorG + colorG2) / 2), (byte)((colorB + colorB2) / 2));
        }

        /// <summary>
        /// fades a color to a destination color and returns the new color
        /// </summary>
        /// <param name="currentColor"></param>
        /// <param name="destinationColor"></param>
        public static Color FadeToward(Color currentColor, Color destinationColor)
        {
            int colorR = currentColor.R;
            int colorG = currentColor.G;
            int colorB = currentColor.B;
            moveTowardDestination(destinationColor.R, ref colorR);
            moveTowardDestination(destinationColor.G, ref colorG);
            moveTowardDestination(destinationColor.B, ref colorB);
            return new Color((byte)colorR,(byte)colorG,(byte)colorB);
        }
        private static void moveTowardDestination(byte destinationColor, ref int rgbValue)
        {
            // An equal value takes the else branch, rises by 10, and is clamped straight back, so
            // a finished channel stays put.
            if (rgbValue > destinationColor)
            {
                rgbValue = rgbValue - 10;
                if (rgbValue < destinationColor)
                {
                    rgbValue = destinationColor;
                }
            }
            else
            {
                rgbValue = rgbValue + 10;
                // The clamp stops overshoot; 95 heading for 100 becomes 105, then 100.
                if (rgbValue > destinationColor)
                {
                    rgbValue = destinationColor;
                }
            }
        }
    }
}
