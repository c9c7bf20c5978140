/*
 * Plain data for one plaid entry: a width, a height, an optional X and Y position and a color.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Plaid
{
    public class PlaidSizeAndColor
    {
        public int width = 0;
        public int height = 0;
        public int X = 0;
        public int Y = 0;
        public Color color = new Color();

        /// <summary>
        /// One-size form: width and height are equal, and X and Y stay 0.
        /// </summary>
        public PlaidSizeAndColor(int size, Color color) {
            this.width = size;
            this.height = size;
            this.color = color;
        }

        public PlaidSizeAndColor(int x, int y, int width, int height, Color color)
        {
            this.X = x;
            this.Y = y;
            this.width = width;
            this.height = height;
            this.color = color;
        }
    }
}
