/*
 * Main option screen where the player picks story mode with a level number, a layout from the
 * saved list, or quitting. Highlighting or changing a choice asks the game to load that layout at
 * once, so the preview and the level started with Enter or Start are whatever was loaded last.
 * Draw lists the options and renders a small thumbnail of each saved layout, framing the one at
 * the current random index in white.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Plaid
{
    /// <summary>
    /// Order matters: each value is also the index into options and the number compared when the
    /// cursor moves.
    /// </summary>
    enum MainOptions
    {
        STORY_MODE,
        RANDOM_LEVEL,
        EXIT_GAME
    }

    class OptionScreen : Screen
    {
        public const int totalNumberOfLevels = 8;

        private const string STORY_MODE_NAME = "\"Story Mode\" - level ";
        MainOptions optionSelected;
        private int levelNumber;

        /// <summary>
        /// Initialized with the field so that it already exists when the base Screen constructor
        /// calls init.
        /// </summary>
        List<string> options = new List<string>();

        public OptionScreen(PlaidGame game) : base(game)
        {
        }

        /// <summary>
        /// Runs from the Screen constructor. Level 1 is loaded up front because the cursor starts
        /// on story mode.
        /// </summary>
        public override void init()
        {
            levelNumber = 1;
            optionSelected = MainOptions.STORY_MODE;
            titleFont = game.Content.Load<SpriteFont>("Title");
            optionsFont = game.Content.Load<SpriteFont>("Options");
            game.loadSelectedScreen(levelNumber);

            options.Add(STORY_MODE_NAME + levelNumber);
            options.Add("Play a Random Level");
            options.Add("Exit Game");

        }

        public override void Update(GameTime gameTime)
        {
            // Enum comparisons use the underlying ints; movement is clamped to 0 through
            // options.Count - 1 with no wrap. Moving onto a level option loads its choice.
            if ((Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Up) || Input.UpTapped()) && optionSelected > 0)
            {
                optionSelected = optionSelected - 1;
                if (optionSelected == MainOptions.STORY_MODE) game.loadSelectedScreen(levelNumber);
            }
            // Up and Down are separate checks. Tapped together they cancel out, but each step
            // still triggers its load. Moving onto Exit loads nothing, so the last layout stays
            // loaded.
            if ((Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Down) || Input.DownTapped()) && (int)optionSelected < options.Count - 1)
            {
                optionSelected = optionSelected + 1;
                if (optionSelected == MainOptions.RANDOM_LEVEL) game.loadRandomLayout();
            }

            handleLeftAndRightInputDependingOnHighlightedOption();

            // Gamepad A does not start play here; only Enter or Start do.
            if (Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Enter) || Input.StartButtonTapped())
            {
                if (optionSelected == MainOptions.EXIT_GAME)
                {
                    game.Exit();
                }
                else
                {
                    game.gameState = GameState.GAMEPLAY_SCREEN;
                    // The new GameScreen plays whatever the highlighted option last loaded.
                    game.currentScreen = new GameScreen(game);
                }
            }
        }

        /// <summary>
        /// Left and Right act only on the highlighted option. Story levels stop at 1 and
        /// totalNumberOfLevels. The random index wraps: with five saved levels, Left from 0 goes to
        /// 4 and Right from 4 goes to 0.
        /// </summary>
        private void handleLeftAndRightInputDependingOnHighlightedOption()
        {
            if (optionSelected == MainOptions.STORY_MODE)
            {
                if ((Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Left) || Input.LeftTapped()) && levelNumber > 1)
                {
                    levelNumber--;
                    game.loadSelectedScreen(levelNumber);
                }
                if ((Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Right) || Input.RightTapped()) && levelNumber < totalNumberOfLevels)
                {
                    levelNumber++;
                    game.loadSelectedScreen(levelNumber);
                }
            }

            else if (optionSelected == MainOptions.RANDOM_LEVEL)
            {
                if (Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Left) || Input.LeftTapped())
                {
                    game.randomLevelIndex--;
                    if (game.randomLevelIndex < 0) game.randomLevelIndex = game.savedLevels.Length - 1;
                    game.loadRandomLayout();
                }
                if (Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Right) || Input.RightTapped())
                {
                    game.randomLevelIndex++;
                    if (game.randomLevelIndex >= game.savedLevels.Length) game.randomLevelIndex = 0;
                    game.loadRandomLayout();
                }
                if (Input.KeyTapped(Microsoft.Xna.Framework.Input.Keys.Space) || Input.AButtonTapped())
                {
                    // Space or A asks for a fresh random layout instead of stepping through the
                    // saved ones.
                    game.loadNewRandomLayout();
                }
            }
        }

        public override void Draw()
        {
            game.spriteBatch.Begin();

            DrawCenteredText(optionsFont, "Style Selection", 100);

            // Rebuilt on every frame so the label follows levelNumber as Left and Right change it.
            options[0] = STORY_MODE_NAME + levelNumber;
            for (int i = 0; i < options.Count; i++)
            {
                DrawSelectableOptionText(i, options[i], 120 + (i * optionsFont.LineSpacing));
            }
            DrawCenteredText(optionsFont, "Press Start to play it", 500);

            DrawCurrentlyLoadedLevels(new Vector2(500, 600), 20, 10);

            game.spriteBatch.End();
        }

        /// <summary>
        /// Thumbnails are size pixels square, placed side by side with spacing between them. With
        /// size 20 and spacing 10, level i starts at x = location.X + 30 * i. Each entry becomes a
        /// row whose thickness is its height over the sum of the widths. Across that row, each
        /// entry becomes a column whose length is its width over the same total. The rows and
        /// columns fill the square when each height equals its width, as the one-size constructor
        /// sets.
        /// </summary>
        private void DrawCurrentlyLoadedLevels(Vector2 location, int size, int spacing)
        {
            for (int i = 0; i < game.savedLevels.Length; i++)
            {
                List<PlaidSizeAndColor> iLevel = game.savedLevels[i];

                int totalSize = getTotalSizeOfTemplate(iLevel);

                int verticalOffset = (int)location.Y;

                for (int j = 0; j < iLevel.Count; j++)
                {
                    int horizontalOffset = (int)System.Math.Ceiling(location.X + ((size + spacing) * i));
                    float ratio = ((float)iLevel[j].height) / totalSize;
                    // The casts truncate, so rows can fall short of size. For example, widths of
                    // 30 and 10 (total 40) with size 20 give rows 15 and 5 pixels thick.
                    int thickness = (int)(ratio * size);

                    for (int k = 0; k < iLevel.Count; k++)
                    {
                        Color color = iLevel[j].color;
                        // Where a row crosses its own entry, the cell keeps that color. Every
                        // other cell takes ColorSubtract of the row and column colors.
                        if (!iLevel[j].color.Equals(iLevel[k].color)) color = ColorMethods.ColorSubtract(iLevel[j].color, iLevel[k].color);

                        ratio = ((float)iLevel[k].width) / totalSize;
                        int length = (int)System.Math.Floor(ratio * size);
                        Rectangle r = new Rectangle(horizontalOffset, verticalOffset, length, thickness);

                        game.spriteBatch.Draw(game.pixel, r, color);

                        horizontalOffset += length;
                    }
                    verticalOffset += thickness;
                }
            }

            // The white frame has the thumbnail size and step, shifted one pixel up and left of
            // the thumbnail at randomLevelIndex.
            int selectionX = (int)location.X - 1 + ((size + spacing) * game.randomLevelIndex);
            int selectionY = (int)location.Y - 1;
            DrawEmptyBlock(new Rectangle(selectionX, selectionY, size, size), Color.White);
        }

        private static int getTotalSizeOfTemplate(List<PlaidSizeAndColor> iLevel)
        {
            int totalSize = 0;
            for (int j = 0; j < iLevel.Count; j++)
            {
                totalSize += iLevel[j].width;
            }
            return totalSize;
        }

        public void DrawSelectableOptionText(int optionIndex, string text, int verticalLocation)
        {
            Color textColor;
            // Relies on the option index equaling its MainOptions value. Text is left-aligned at a
            // quarter of the viewport width, and a black copy offset by 2,2 is drawn first as a
            // shadow.
            if (optionSelected == ((MainOptions)optionIndex))
            {
                textColor = Color.Orange;
            }
            else
            {
                textColor = Color.White;
            }
            Vector2 shadowOffset = new Vector2(2, 2);
            game.spriteBatch.DrawString(optionsFont, text, new Vector2(game.GraphicsDevice.Viewport.Width / 4, verticalLocation) + shadowOffset, Color.Black);
            game.spriteBatch.DrawString(optionsFont, text, new Vector2(game.GraphicsDevice.Viewport.Width / 4, verticalLocation), textColor);
        }
    }
}
