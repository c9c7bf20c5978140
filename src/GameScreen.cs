/*
 * Runs one level of the game. init snaps a play area to whole plaid blocks, creates the ants
 * inside it and centers the player. Each unpaused Update tracks play time without pauses, moves
 * the player one block per tapped key or button, fades the player's color toward its block and,
 * once they match, squashes ants under that block. A win, a timeout or a pause puts a menu in
 * charge of updating and drawing until resumeLevel, restartLevel or returnToOptionScreen is
 * called.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Plaid
{
    class GameScreen : Screen
    {
        /// <summary>
        /// Pixel rectangle whose edges are snapped to block boundaries; it bounds the ants, the
        /// outline and the position of the goal text.
        /// </summary>
        public Rectangle areaOfPlay;
        private Vector2 playerLocation;  //always a whole number, in terms of blocks
        /// <summary>
        /// Moved forward by paused time so that totalGameTime counts only time spent playing.
        /// </summary>
        public TimeSpan levelStartTime;
        /// <summary>
        /// totalTimePaused is used and zeroed by the next unpaused Update; totalGameTime stays
        /// frozen while paused.
        /// </summary>
        public TimeSpan totalTimePaused, totalGameTime;
        public bool paused;
        /// <summary>
        /// Set to the block's black-or-white inverse on every move, then faded toward the block
        /// color; ants can be squashed only after it equals that color.
        /// </summary>
        Color playerColor = new Color();
        /// <summary>
        /// Null until a win, a timeout or a pause; it then receives Update and Draw instead of the
        /// play code.
        /// </summary>
        AbstractMenu levelOverMenu;
        /// <summary>
        /// Only one sound plays at a time; the old instance is stopped before a pop or fade sound
        /// starts.
        /// </summary>
        private SoundEffectInstance seInstance;
        
        public GameScreen(PlaidGame game) : base(game)
        {}

        public override void init()
        {
            //initialize all the default settings of the level
            paused = false;
            // Must come before AntList is built, because the ants are confined to areaOfPlay.
            setAreaOfPlayBasedOnCurrentPlaid();
            game.ants = new AntList(areaOfPlay);
            resetDefaultPlayerLocation();
            levelStartTime = game.gameTime.TotalGameTime;
            totalGameTime = new TimeSpan();
            totalTimePaused = new TimeSpan();
            optionsFont = game.Content.Load<SpriteFont>("Options");
        }

        /// <summary>
        /// The !paused guards keep a new menu from being created every frame once the level is
        /// over.
        /// </summary>
        public override void Update(GameTime gameTime)
        {

            // Squashing over goalPercentage percent of the ants wins. It is checked before the
            // time limit, so a win and a timeout in the same frame count as a win.
            if (getPercentageOfAntsKilled() > PlaidGame.goalPercentage && !paused)
            {
                levelOverMenu = new WinMenu(this, game.Content);
                paused = true;
            }
            else if (totalGameTime > game.goalTime && !paused)
            {
                levelOverMenu = new GameOverMenu(this, game.Content);
                paused = true;
            }
            

            // Only the menu updates here, so neither time nor the ants advance while paused.
            if (paused)
            {
                levelOverMenu.Update(gameTime);
                
            }
            else
            {
                //shift the start time by the time spent paused
                levelStartTime += totalTimePaused;

                //refresh the time the level was played
                totalGameTime = gameTime.TotalGameTime - levelStartTime;

                //reset the amount of time paused since the last tick
                totalTimePaused = new TimeSpan();

                // At most one move per frame, checked in the order Up, Down, Left, Right; a frame
                // with a move skips the fade and the squash check.
                if (Input.KeyTapped(Keys.Up)|| Input.YButtonTapped())
                {
                    playerLocation.Y -= 1;
                    movePlayer(); 
                }
                else if (Input.KeyTapped(Keys.Down)|| Input.AButtonTapped())
                {
                    playerLocation.Y += 1;
                    movePlayer();
                }
                else if (Input.KeyTapped(Keys.Left)|| Input.XButtonTapped())
                {
                    playerLocation.X -= 1;
                    movePlayer();
                }
                else if (Input.KeyTapped(Keys.Right)|| Input.BButtonTapped())
                {
                    playerLocation.X += 1;
                    movePlayer();
                }
                else if (!playerColor.Equals(game.plaidLevel[(int)playerLocation.X, (int)playerLocation.Y].color))
                {
                    playerColor = ColorMethods.FadeToward(playerColor,
                        game.plaidLevel[(int)playerLocation.X, (int)playerLocation.Y].color);
                }
                else
                {
                    // The player's block as a pixel rectangle, passed to the ants for the hit
                    // test.
                    PlaidSizeAndColor psac = game.plaidLevel[(int)playerLocation.X, (int)playerLocation.Y];
                    Rectangle playerLoc = new Rectangle(psac.X, psac.Y, psac.width, psac.height);
                    if (game.ants.checkForKilledAnts(playerLoc))
                    {
                        if (seInstance != null) seInstance.Stop();
                        seInstance = game.antPop.CreateInstance();
                        seInstance.Play();
                    }
                }

                // Checked after movement, so a move and a pause can happen in the same frame.
                if (Input.KeyTapped(Keys.Enter) || Input.KeyTapped(Keys.Escape)|| Input.StartButtonTapped())
                {
                    levelOverMenu = new PauseMenu(this, game.Content);
                    paused = true;
                }
                
                game.ants.haveAntsDoRandomMovement();
            }
        }

        /// <summary>
        /// Sets the state and swaps the screen; this screen is dropped.
        /// </summary>
        public void returnToOptionScreen()
        {
            game.gameState = GameState.OPTION_SCREEN;
            game.currentScreen = new OptionScreen(game);
        }

        /// <summary>
        /// Drawing order: player, then the menu or the ants (ants are hidden while paused), then
        /// the outline, then the text on top.
        /// </summary>
        public override void Draw()
        {
            DrawPlayer();
            
            if (paused)
            {
                levelOverMenu.Draw(game.spriteBatch, game.GraphicsDevice.Viewport);
            }
            else
            {
                game.ants.DrawAnts(game.primitiveBatch);
            }

            drawAreaOfPlayOutline();

            DrawGoalsAndConditions();
        }

        private void drawAreaOfPlayOutline()
        {
            // Rectangles grown by 2 and 1 pixels on each side, giving a white ring just inside a
            // black ring around the play area.
            Rectangle outerRect = new Rectangle(areaOfPlay.X - 2, areaOfPlay.Y - 2,
                                   areaOfPlay.Width + 4, areaOfPlay.Height + 4);
            Rectangle innerRect = new Rectangle(areaOfPlay.X - 1, areaOfPlay.Y - 1,
                                   areaOfPlay.Width + 2, areaOfPlay.Height + 2);

            DrawEmptyBlock(innerRect, Color.White);
            DrawEmptyBlock(outerRect, Color.Black);
        }

        /// <summary>
        /// Clamps the new position to valid grid indices, e.g. X = 10 on a 10-column plaid becomes
        /// 9. It then resets the color so the fade starts again.
        /// </summary>
        private void movePlayer()
        {
            if (playerLocation.Y < 0)
            {
                playerLocation.Y = 0;
            }

            if (playerLocation.Y >= game.plaidLevel.GetLength(1))
            {
                playerLocation.Y = game.plaidLevel.GetLength(1) - 1;
            }

            if (playerLocation.X < 0)
            {
                playerLocation.X = 0;
            }

            if (playerLocation.X >= game.plaidLevel.GetLength(0))
            {
                playerLocation.X = game.plaidLevel.GetLength(0) - 1;
            }

            setPlayerColorToMax();
            if (seInstance != null) seInstance.Stop();
            seInstance = game.fade.CreateInstance();
            seInstance.Play();
        }

        /// <summary>
        /// This location should be near the center of the plaid
        /// </summary>
        private void resetDefaultPlayerLocation()
        {
            // Integer division: a 7 by 5 grid puts the player at (3, 2).
            playerLocation = new Vector2(game.plaidLevel.GetLength(0) / 2, game.plaidLevel.GetLength(1) / 2);
        }

        /// <summary>
        /// Starts from a centered square of sizeOfPlayArea. It then sums block widths along row 0,
        /// with edges measured from pixel 0. The first block that passes X moves X back to that
        /// block's left edge, and the first that passes X plus Width stretches Width to its right
        /// edge. Example: 40-pixel blocks, an 800-pixel viewport and a size of 300 give X 250. At
        /// the sum 280, X becomes 240, and at the sum 560 (past 540), Width becomes 320. Heights
        /// along column 0 are handled the same way.
        /// </summary>
        private void setAreaOfPlayBasedOnCurrentPlaid()
        {
            Viewport view = game.GraphicsDevice.Viewport;
            areaOfPlay = new Rectangle(view.Width / 2 - PlaidGame.sizeOfPlayArea / 2, view.Height / 2 - PlaidGame.sizeOfPlayArea / 2,
                PlaidGame.sizeOfPlayArea, PlaidGame.sizeOfPlayArea);

            int sum = 0;
            bool leftStatic = false, rightStatic = false;
            for (int i = 0; i < game.plaidLevel.GetLength(0); i++)
            {
                sum += game.plaidLevel[i, 0].width;
                if (sum > areaOfPlay.X && !leftStatic)
                {
                    areaOfPlay.X = sum - game.plaidLevel[i, 0].width;
                    leftStatic = true;
                }
                if (sum > areaOfPlay.X + areaOfPlay.Width && !rightStatic)
                {
                    areaOfPlay.Width = sum - areaOfPlay.X;
                    rightStatic = true;
                }
            }

            sum = 0;
            bool topStatic = false, bottomStatic = false;
            for (int i = 0; i < game.plaidLevel.GetLength(1); i++)
            {
                sum += game.plaidLevel[0, i].height;
                if (sum > areaOfPlay.Y && !topStatic)
                {
                    areaOfPlay.Y = sum - game.plaidLevel[0, i].height;
                    topStatic = true;
                }
                if (sum > areaOfPlay.Y + areaOfPlay.Height && !bottomStatic)
                {
                    areaOfPlay.Height = sum - areaOfPlay.Y;
                    bottomStatic = true;
                }
            }
        }

        private void setPlayerColorToMax()
        {
            // The block color is passed by ref.
            playerColor = ColorMethods.getBlackOrWhiteInverse(
                    ref game.plaidLevel[(int)playerLocation.X, (int)playerLocation.Y].color);
        }

        private void DrawPlayer()
        {
            PlaidSizeAndColor psac = game.plaidLevel[(int)playerLocation.X, (int)playerLocation.Y];
            Rectangle rect = new Rectangle(psac.X, psac.Y, psac.width, psac.height);

            DrawFilledInBlock(rect, playerColor);

            // The outline takes the block's inverse rather than the player's current fill, so it
            // stays visible during the fade.
            Color outlineColor = ColorMethods.getBlackOrWhiteInverse(ref psac.color);

            DrawEmptyBlock(rect, outlineColor);
        }

        /// <summary>
        /// Each call has its own Begin/End pair and stretches game.pixel over rect in the given
        /// tint.
        /// </summary>
        public void DrawFilledInBlock(Rectangle rect, Color color)
        {
            game.spriteBatch.Begin();
            game.spriteBatch.Draw(game.pixel, rect, color);
            game.spriteBatch.End();
        }

        private void DrawGoalsAndConditions()
        {
            game.spriteBatch.Begin();
            SpriteFont font = game.Content.Load<SpriteFont>("Font");
            double percentage = getPercentageOfAntsKilled();
            // The percentage is rounded to one decimal, e.g. 37.46 shows as 37.5.
            string percentageStr = Math.Round(percentage, 1) + "% of " + PlaidGame.goalPercentage + "% - Total Percentage";
            string timeStr = TimeSpanToString(totalGameTime) + " - Total Time";
            string goalStr = TimeSpanToString(game.goalTime) + " - Time";
            Vector2 percentageLoc = new Vector2(areaOfPlay.X + areaOfPlay.Width + 10, areaOfPlay.Y);
            int lineSpacing = font.LineSpacing;

            Color goalColor = Color.White;
            // The time lines turn red once the limit has passed.
            if (totalGameTime > game.goalTime)
            {
                goalColor = Color.Red;
            }

            Color percentageColor = Color.White;
            // Uses the same strict comparison as the win check in Update, so the line turns blue
            // exactly when the level is won.
            if (percentage > PlaidGame.goalPercentage)
            {
                percentageColor = Color.Blue;
            }

            game.spriteBatch.DrawString(font, percentageStr, percentageLoc, percentageColor);
            game.spriteBatch.DrawString(font, timeStr, percentageLoc + new Vector2(0, 1 * lineSpacing), goalColor);
            game.spriteBatch.DrawString(font, goalStr, percentageLoc + new Vector2(0, 2 * lineSpacing), goalColor);
            game.spriteBatch.End();
        }

        private double getPercentageOfAntsKilled()
        {
            // Treats the ants' value as a fraction left: 0.25 left gives 75.
            return 100 - (game.ants.getPercentOfAntsLeft() * 100);
        }

        private String TimeSpanToString(TimeSpan span)
        {
            // Fields are not padded, and the last one is tenths of a second; 1 min 5 s 250 ms
            // gives "0:1:5:2".
            return span.Hours + ":" + span.Minutes + ":" + span.Seconds + ":" + (span.Milliseconds / 100);
        }

        /// <summary>
        /// Replaces the current screen with a new instance; all timing, pause and player state of
        /// this one is discarded.
        /// </summary>
        public void restartLevel()
        {
            game.currentScreen = new GameScreen(game);
        }

        /// <summary>
        /// Clearing the menu sends the next Update back to the play branch.
        /// </summary>
        public void resumeLevel()
        {
            paused = false;
            levelOverMenu = null;
        }
    }
}
