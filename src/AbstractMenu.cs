/*
 * Shared base for the in-game menus. It shows a vertical list of text options over a colored fill
 * of the game screen's play area and keeps a cursor that counts from 1. A subclass adds its
 * options in its constructor and supplies the background color and what Enter and Escape do.
 * Update relies on Input.UpdateStates having refreshed the input snapshots for the frame. Draw
 * opens its own spriteBatch Begin, so no Begin may already be open when it is called.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Plaid
{
    abstract class AbstractMenu
    {
        protected GameScreen screen;
        /// <summary>
        /// Counts from 1: valid values run from 1 to options.Count, matching the case labels in the
        /// subclasses.
        /// </summary>
        protected int cursorLocation;
        protected SpriteFont optionsFont;
        private SpriteFont titleFont;
        protected List<string> options = new List<string>();

        protected abstract Color getBackgroundColor();

        protected abstract void onSelection();
        protected abstract void onEscape();


        public AbstractMenu(GameScreen screen, ContentManager content)
        {
            cursorLocation = 1;
            this.screen = screen;
            optionsFont = content.Load<SpriteFont>("Options");
            titleFont = content.Load<SpriteFont>("Title");
        }

        public void Update(GameTime gameTime)
        {
            // Recomputed on every frame the menu is shown. Example: 100 s of total game time, a
            // level start of 10 s and totalGameTime of 60 s give 30 s paused.
            screen.totalTimePaused = gameTime.TotalGameTime - screen.levelStartTime - screen.totalGameTime;
            // Up and Down are exclusive through else-if, and the cursor stops at both ends without
            // wrapping. Selection and Escape are separate checks, so both can fire in one frame,
            // selection first.
            if ((Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Up) || Input.UpTapped()) && cursorLocation > 1)
            {
                cursorLocation--;
            }
            else if ((Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Down) || Input.DownTapped()) && cursorLocation < options.Count)
            {
                cursorLocation++;
            }
            if (Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Enter) || Input.AButtonTapped() || Input.StartButtonTapped())
            {
                onSelection();
            }
            if (Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Escape) || Input.BackButtonTapped())
            {
                onEscape();
            }
        }

        protected void drawPostGameOptions(SpriteBatch spriteBatch, Viewport viewport)
        {
            spriteBatch.Begin();

            for (int i = 1; i <= options.Count; i++)
            {
                // Options stack downward from the vertical middle. With a height of 600 and a
                // LineSpacing of 30, option 1 sits at 300 and option 2 at 330.
                drawSelectableOption(i, options[i - 1], ((viewport.Height / 2) + ((i - 1) * optionsFont.LineSpacing)));
            }
            spriteBatch.End();
        }

        public void Draw(SpriteBatch spriteBatch, Viewport viewport)
        {
            screen.DrawFilledInBlock(screen.areaOfPlay, getBackgroundColor());
            drawPostGameOptions(spriteBatch, viewport);
        }

        protected void drawSelectableOption(int index, string text, int height)
        {
            Color textColor = Color.White;
            // The highlighted row is orange and all others are white.
            if (cursorLocation == index)
            {
                textColor = Color.Orange;
            }
            screen.DrawCenteredText(optionsFont, text, height, textColor);
        }
    }
}
