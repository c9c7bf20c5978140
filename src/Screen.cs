/*
 * Base for full-window screens. It holds the game and the fonts and offers shared drawing helpers.
 * The constructor calls the abstract init, so a subclass's init runs before that subclass's
 * constructor body and after its field initializers. The text helpers draw through
 * game.spriteBatch and need its Begin to be open. DrawEmptyBlock opens and closes
 * game.primitiveBatch itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Plaid
{
    abstract public class Screen
    {
        protected PlaidGame game;
        protected SpriteFont titleFont;
        protected SpriteFont optionsFont;

        public Screen(PlaidGame game)
        {
            this.game = game;
            init();
        }

        public abstract void init();
        public abstract void Draw();
        public abstract void Update(GameTime gameTime);

        public void DrawCenteredText(SpriteFont font, string text, int verticalLocation)
        {
            DrawCenteredText(font, text, verticalLocation, Color.White);
        }

        /// <summary>
        /// Centers by measured width using integer division: an 800-pixel viewport and 200-pixel
        /// text give x = 300. The black shadow, offset by 2,2, is drawn first so the main text lies
        /// on top of it.
        /// </summary>
        public void DrawCenteredText(SpriteFont font, string text, int verticalLocation, Color mainColor)
        {
            Vector2 shadowOffset = new Vector2(2, 2);
            int total = (int)font.MeasureString(text).X;
            int horizontalLocation = game.GraphicsDevice.Viewport.Width / 2 - (total / 2);
            Vector2 position = new Vector2(horizontalLocation, verticalLocation);
            game.spriteBatch.DrawString(font, text, position + shadowOffset, Color.Black);
            game.spriteBatch.DrawString(font, text, position, mainColor);
        }

        protected void DrawEmptyBlock(Rectangle rectangle, Color color)
        {
            game.primitiveBatch.Begin(PrimitiveType.LineList);
            {
                int left = rectangle.X;
                int top = rectangle.Y;
                // Right and bottom are the last pixels inside the rectangle, so the outline covers
                // exactly Width by Height pixels.
                int right = (left + rectangle.Width - 1);
                int bottom = (top + rectangle.Height - 1);

                // LineList takes the vertices in pairs, one pair per edge, in the order left,
                // bottom, right and top.
                game.primitiveBatch.AddVertex(new Vector2(left, top), color);
                game.primitiveBatch.AddVertex(new Vector2(left, bottom), color);

                game.primitiveBatch.AddVertex(new Vector2(left, bottom), color);
                game.primitiveBatch.AddVertex(new Vector2(right, bottom), color);

                game.primitiveBatch.AddVertex(new Vector2(right, bottom), color);
                game.primitiveBatch.AddVertex(new Vector2(right, top), color);

                game.primitiveBatch.AddVertex(new Vector2(right, top), color);
                game.primitiveBatch.AddVertex(new Vector2(left, top), color);
            }
            game.primitiveBatch.End();
        }
    }
}
