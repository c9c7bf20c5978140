/*
 * Drives a real PlaidGame through Driver and checks each screen a player reaches: the title
 * screen, the options screen with its story and random levels, a round of play, and the win,
 * game-over and pause menus, by keyboard and by gamepad. Each scenario opens its own Driver in a
 * using block so the game is disposed afterwards, and a second Driver is made where a fresh title
 * screen is needed. Driver.Press spends two frames per key, while Driver.Pad runs one Update of
 * the current screen without a frame. Private GameScreen state such as the highlight location and
 * the open menu is read through Driver's reflection helpers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Plaid.Tests
{
    /// <summary>
    /// One test a job of the game, driven through PlaidGame's own frames.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Row-0 column widths after the options screen opens on story level 1, and after one Right
        /// on level 2; Driver.Columns(6) reads the same six cells.
        /// </summary>
        static readonly int[] level1 = { 25, 5, 25, 5, 25, 85 };
        static readonly int[] level2 = { 20, 15, 20, 15, 20, 50 };

        [Fact]
        public void StartsOnTitleScreenOverViewportPlaid()
        {
            using (Driver d = new Driver())
            {
                Assert.Equal(GameState.TITLE_SCREEN, d.game.gameState);
                Assert.IsType<TitleScreen>(d.game.currentScreen);
                // Summing row 0's widths and column 0's heights gives the grid's size in pixels,
                // which must be at least 1280 by 720.
                int width = 0, height = 0;
                for (int i = 0; i < d.game.plaidLevel.GetLength(0); i++) width += d.game.plaidLevel[i, 0].width;
                for (int i = 0; i < d.game.plaidLevel.GetLength(1); i++) height += d.game.plaidLevel[0, i].height;
                Assert.True(width >= 1280 && height >= 720);
                // Ten saved layouts, and none of them may be empty.
                Assert.Equal(10, d.game.savedLevels.Length);
                Assert.All(d.game.savedLevels, Assert.NotEmpty);
            }
        }

        [Fact]
        public void TitleEnterOpensOptionsAndEscapeEndsGame()
        {
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                Assert.Equal(GameState.OPTION_SCREEN, d.game.gameState);
                Assert.IsType<OptionScreen>(d.game.currentScreen);
                Assert.False(d.Exiting);
            }
            using (Driver d = new Driver())
            {
                // A second Driver is needed because the first one has already left the title
                // screen. Exiting is read from the platform's _isExiting counter.
                d.Press(Keys.Escape);
                Assert.True(d.Exiting);
            }
        }

        [Fact]
        public void StoryLevelsStepAndLoadBetweenOneAndEight()
        {
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                Assert.Equal(level1, d.Columns(6));
                // Left on level 1 keeps level 1, so there is no level below it.
                d.Press(Keys.Left);
                Assert.Equal(level1, d.Columns(6));
                d.Press(Keys.Right);
                Assert.Equal(level2, d.Columns(6));
                // Each Right from level 2 up to 8 must load a new grid array. One more Right at
                // level 8 keeps the same array, so 8 is the top level.
                for (int level = 3; level <= 8; level++)
                {
                    PlaidSizeAndColor[,] before = d.game.plaidLevel;
                    d.Press(Keys.Right);
                    Assert.NotSame(before, d.game.plaidLevel);
                }
                PlaidSizeAndColor[,] last = d.game.plaidLevel;
                d.Press(Keys.Right);
                Assert.Same(last, d.game.plaidLevel);
                // Six Lefts take level 8 back down to level 2.
                for (int level = 7; level >= 2; level--)
                {
                    d.Press(Keys.Left);
                }
                Assert.Equal(level2, d.Columns(6));
            }
        }

        [Fact]
        public void RandomLevelWrapsAndSpaceMakesNewLayout()
        {
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                // Down moves to the random-level row. Left from index 0 wraps to 9, the last of
                // the ten saved layouts. In the gamepad test, Right from the same start gives 1.
                d.Press(Keys.Down);
                d.Press(Keys.Left);
                Assert.Equal(9, d.game.randomLevelIndex);
                AssertLoaded(d, d.game.savedLevels[9]);
                List<PlaidSizeAndColor> old = d.game.savedLevels[9];
                // Space replaces savedLevels[9] with a new list and loads it at once.
                d.Press(Keys.Space);
                Assert.NotSame(old, d.game.savedLevels[9]);
                AssertLoaded(d, d.game.savedLevels[9]);
            }
        }

        /// <summary>
        /// Checks a layout against the loaded grid: column i of row 0 must have stripe i's width.
        /// Diagonal cell (i, i) is where stripe i crosses itself, so it keeps the stripe's own
        /// colour, unlike mixed cells such as [1, 0]. Layouts have 3 to 6 stripes and the grid is
        /// 48 by 30, so every index used is in range.
        /// </summary>
        static void AssertLoaded(Driver d, List<PlaidSizeAndColor> layout)
        {
            for (int i = 0; i < layout.Count; i++)
            {
                Assert.Equal(layout[i].width, d.game.plaidLevel[i, 0].width);
                Assert.Equal(layout[i].color, d.game.plaidLevel[i, i].color);
            }
        }

        [Fact]
        public void EnterStartsRoundOnLoadedPlaidAndExitGameEnds()
        {
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                PlaidSizeAndColor[,] plaid = d.game.plaidLevel;
                // The second Enter starts a round on the very array the options screen loaded.
                d.Press(Keys.Enter);
                Assert.Equal(GameState.GAMEPLAY_SCREEN, d.game.gameState);
                Assert.Same(plaid, d.game.plaidLevel);
                Assert.Equal(1.0, d.game.ants.getPercentOfAntsLeft());
                // Killing ants in areaOfPlay grown by one pixel on each side leaves none, so every
                // ant starts inside that rectangle.
                Rectangle area = d.Play.areaOfPlay;
                area.Inflate(1, 1);
                d.game.ants.checkForKilledAnts(area);
                Assert.Equal(0.0, d.game.ants.getPercentOfAntsLeft());
            }
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                // Two Downs from the story row reach the row whose Enter ends the game.
                d.Press(Keys.Down);
                d.Press(Keys.Down);
                d.Press(Keys.Enter);
                Assert.True(d.Exiting);
            }
        }

        [Fact]
        public void HighlightMovesStaysOnGridAndSquashesAntsOnceFaded()
        {
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                d.Press(Keys.Enter);
                // (24, 15) is the middle of the 48 by 30 grid. The Location setter writes the
                // private field directly.
                Assert.Equal(new Vector2(24, 15), d.Location);
                d.Location = Vector2.Zero;
                // Left and Up at (0, 0), and Right and Down at (47, 29), must not move the
                // highlight off the grid.
                d.Press(Keys.Left);
                d.Press(Keys.Up);
                Assert.Equal(Vector2.Zero, d.Location);
                d.Location = new Vector2(47, 29);
                d.Press(Keys.Right);
                d.Press(Keys.Down);
                Assert.Equal(new Vector2(47, 29), d.Location);

                // Cell 29,17 of level 1 is 85 by 85 khaki; the highlight starts black from there.
                d.Location = new Vector2(28, 17);
                d.Press(Keys.Right);
                Assert.Equal(new Vector2(29, 17), d.Location);
                // Level 1's stripe widths add up to 170. So cell 29, 17 spans x 760 to 845 and y
                // 425 to 510, inside the round's play area, where the ants are.
                Assert.Equal(1.0, d.game.ants.getPercentOfAntsLeft());
                int frames = 0;
                // The highlight fades toward the cell's colour frame by frame, so no ant may be
                // squashed before 20 frames. The loop gives up at 60 frames.
                while (d.game.ants.getPercentOfAntsLeft() == 1.0 && frames < 60)
                {
                    d.game.Tick();
                    frames++;
                }
                Assert.InRange(frames, 20, 59);
            }
        }

        [Fact]
        public void WinMenuReturnsToOptionsOrReplays()
        {
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                d.Press(Keys.Enter);
                // Driver.Win fills the highlighted cell with ants and ticks until a menu opens.
                // Enter on the win menu returns to options.
                d.Win();
                Assert.IsType<WinMenu>(d.Menu);
                d.Press(Keys.Enter);
                Assert.Equal(GameState.OPTION_SCREEN, d.game.gameState);
                Assert.IsType<OptionScreen>(d.game.currentScreen);

                // The options screen's Enter starts a new round, and Escape on the win menu also
                // returns to options.
                d.Press(Keys.Enter);
                d.Win();
                d.Press(Keys.Escape);
                Assert.IsType<OptionScreen>(d.game.currentScreen);

                d.Press(Keys.Enter);
                d.Win();
                GameScreen won = d.Play;
                // Down then Enter picks the win menu's second row, which starts a fresh GameScreen
                // with no menu open.
                d.Press(Keys.Down);
                d.Press(Keys.Enter);
                Assert.NotSame(won, d.Play);
                Assert.Null(d.Menu);
            }
        }

        [Fact]
        public void GameOverPastGoalTimeRestartsOrLeaves()
        {
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                d.Press(Keys.Enter);
                Assert.Null(d.Menu);
                // Setting the goal to the time already played means the next ticks pass it, and
                // the game-over menu opens.
                d.game.goalTime = d.Play.totalGameTime;
                d.game.Tick();
                d.game.Tick();
                Assert.IsType<GameOverMenu>(d.Menu);

                GameScreen over = d.Play;
                // Enter restarts with a new GameScreen. With goalTime at zero, one Tick is enough
                // to end that round too.
                d.Press(Keys.Enter);
                Assert.NotSame(over, d.Play);
                d.game.goalTime = TimeSpan.Zero;
                d.game.Tick();
                Assert.IsType<GameOverMenu>(d.Menu);

                over = d.Play;
                // Escape also starts a new round. The goal is still zero, so the Tick ends it at
                // once, and Down then Enter picks the row that leaves for options.
                d.Press(Keys.Escape);
                Assert.NotSame(over, d.Play);
                d.game.Tick();
                d.Press(Keys.Down);
                d.Press(Keys.Enter);
                Assert.Equal(GameState.OPTION_SCREEN, d.game.gameState);
                Assert.IsType<OptionScreen>(d.game.currentScreen);
            }
        }

        [Fact]
        public void PauseMenuResumesWithoutCountingPauseRetriesAndLeaves()
        {
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                d.Press(Keys.Enter);
                // The third Enter, made during play, opens the pause menu.
                d.Press(Keys.Enter);
                Assert.IsType<PauseMenu>(d.Menu);
                TimeSpan before = d.Play.totalGameTime;
                // While paused, 400 ms pass in real time. After resuming, total game time may grow
                // by at most 200 ms, which covers Press's frames but not the pause.
                Thread.Sleep(400);
                d.game.Tick();
                d.Press(Keys.Escape);
                Assert.False(d.Play.paused);
                d.game.Tick();
                Assert.InRange(d.Play.totalGameTime - before, TimeSpan.Zero, TimeSpan.FromMilliseconds(200));

                // Escape in play pauses again, and Enter on the first row resumes.
                d.Press(Keys.Escape);
                Assert.IsType<PauseMenu>(d.Menu);
                d.Press(Keys.Enter);
                Assert.False(d.Play.paused);

                GameScreen round = d.Play;
                // The second row restarts the round unpaused, and the third row leaves for
                // options.
                d.Press(Keys.Enter);
                d.Press(Keys.Down);
                d.Press(Keys.Enter);
                Assert.NotSame(round, d.Play);
                Assert.False(d.Play.paused);

                d.Press(Keys.Enter);
                d.Press(Keys.Down);
                d.Press(Keys.Down);
                d.Press(Keys.Enter);
                Assert.IsType<OptionScreen>(d.game.currentScreen);
            }
        }

        [Fact]
        public void GamepadDrivesMenusAndPlay()
        {
            using (Driver d = new Driver())
            {
                // Pad clears the old state before each call, so every call counts as a fresh
                // press. Start on the title opens options, and DPadDown then DPadRight select
                // random index 1.
                d.Pad(Buttons.Start);
                Assert.IsType<OptionScreen>(d.game.currentScreen);
                d.Pad(Buttons.DPadDown);
                d.Pad(Buttons.DPadRight);
                Assert.Equal(1, d.game.randomLevelIndex);
                List<PlaidSizeAndColor> old = d.game.savedLevels[1];
                // A makes a new layout in slot 1, as Space does, and Start begins the round.
                d.Pad(Buttons.A);
                Assert.NotSame(old, d.game.savedLevels[1]);
                d.Pad(Buttons.Start);
                Assert.IsType<GameScreen>(d.game.currentScreen);

                Vector2 start = d.Location;
                // Y moves the highlight up one cell and A moves it back down. Then X moves it left
                // one and B moves it back right.
                d.Pad(Buttons.Y);
                Assert.Equal(start - Vector2.UnitY, d.Location);
                d.Pad(Buttons.A);
                d.Pad(Buttons.X);
                Assert.Equal(start - Vector2.UnitX, d.Location);
                d.Pad(Buttons.B);
                Assert.Equal(start, d.Location);

                GameScreen round = d.Play;
                d.Pad(Buttons.Start);
                Assert.IsType<PauseMenu>(d.Menu);
                // Down, Down, Up lands on the pause menu's second row, and A there restarts. Then
                // Start pauses and Back resumes.
                d.Pad(Buttons.DPadDown);
                d.Pad(Buttons.DPadDown);
                d.Pad(Buttons.DPadUp);
                d.Pad(Buttons.A);
                Assert.NotSame(round, d.Play);
                d.Pad(Buttons.Start);
                d.Pad(Buttons.Back);
                Assert.False(d.Play.paused);
            }
            using (Driver d = new Driver())
            {
                // Back on the title screen ends the game, as Escape does.
                d.Pad(Buttons.Back);
                d.game.Tick();
                Assert.True(d.Exiting);
            }
        }
    }
}
