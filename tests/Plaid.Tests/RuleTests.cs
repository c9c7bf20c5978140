/*
 * Checks the smaller rules the job tests rest on: how a stripe layout repeats into the grid, what
 * random layouts allow, ColorMethods' colour arithmetic, how AntList moves and squashes ants, how
 * held keys and diagonal pads count, and where the play area lands. Tests that need a loaded game
 * use Driver, while ColorMethods and AntList are also called directly.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Plaid.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void PlaidGridRepeatsLayoutOverViewport()
        {
            using (Driver d = new Driver())
            {
                // Level 1's six stripes repeat both across and down. Cell [7, 8] uses stripe 7 mod
                // 6 = 1, at x = 170 + 25 = 195 with width 5, and stripe 8 mod 6 = 2, at y = 170 +
                // 25 + 5 = 200 with height 25.
                d.game.loadSelectedScreen(1);
                PlaidSizeAndColor[,] plaid = d.game.plaidLevel;
                Assert.Equal(48, plaid.GetLength(0));
                Assert.Equal(30, plaid.GetLength(1));
                Assert.Equal(Color.Brown, plaid[0, 0].color);
                Assert.Equal(Color.Khaki, plaid[1, 1].color);
                // A crossing of two different stripes takes ColorSubtract of their colours.
                Assert.Equal(ColorMethods.ColorSubtract(Color.Khaki, Color.Brown), plaid[1, 0].color);
                PlaidSizeAndColor cell = plaid[7, 8];
                Assert.Equal(new Rectangle(195, 200, 5, 25), new Rectangle(cell.X, cell.Y, cell.width, cell.height));
            }
        }

        [Fact]
        public void RandomLayoutsKeepNeighbouringStripesApart()
        {
            using (Driver d = new Driver())
            {
                for (int n = 0; n < 200; n++)
                {
                    d.game.loadNewRandomLayout();
                    List<PlaidSizeAndColor> layout = d.game.savedLevels[d.game.randomLevelIndex];
                    // Because the layout repeats, its last stripe touches its first. So the
                    // wrap-around pair must differ as well as each neighbouring pair.
                    Assert.InRange(layout.Count, 3, 6);
                    for (int i = 1; i < layout.Count; i++)
                    {
                        Assert.NotEqual(layout[i - 1].color, layout[i].color);
                    }
                    Assert.NotEqual(layout[0].color, layout[layout.Count - 1].color);
                }
            }
        }

        [Fact]
        public void ColorMethodsSubtractJudgeLightAndFade()
        {
            Color a = new Color(200, 100, 50), b = new Color(50, 150, 50);
            // The result is the per-channel distance: |200 − 50| = 150, |100 − 150| = 50, 0.
            // Swapping the arguments gives the same colour.
            Assert.Equal(new Color(150, 50, 0), ColorMethods.ColorSubtract(a, b));
            Assert.Equal(new Color(150, 50, 0), ColorMethods.ColorSubtract(b, a));
            // Grey 128 counts as light and 127 does not.
            Assert.True(ColorMethods.IsLight(new Color(128, 128, 128)));
            Assert.False(ColorMethods.IsLight(new Color(127, 127, 127)));

            Color target = new Color(25, 5, 255);
            // Each channel moves at most 10 toward the target and stops on it: 0 → 10 and 250 →
            // 255. Two more steps give 10 → 20 → 25, and in the last case 30 → 20 and 3 → 0.
            Color faded = ColorMethods.FadeToward(new Color(0, 5, 250), target);
            Assert.Equal(new Color(10, 5, 255), faded);
            faded = ColorMethods.FadeToward(ColorMethods.FadeToward(faded, target), target);
            Assert.Equal(target, faded);
            Assert.Equal(new Color(20, 0, 0), ColorMethods.FadeToward(new Color(30, 3, 0), new Color(20, 0, 0)));
        }

        [Fact]
        public void AntsTurnAtEdgesAndAreSquashedTogether()
        {
            // Ants that never turned would spread a third of themselves past this margin.
            AntList ants = new AntList(new Rectangle(100, 100, 20, 20));
            for (int i = 0; i < 300; i++)
            {
                ants.haveAntsDoRandomMovement();
            }
            // After 300 random moves, every ant is still inside a margin of 30 pixels around the
            // 20 by 20 start.
            Assert.True(ants.checkForKilledAnts(new Rectangle(70, 70, 80, 80)));
            Assert.Equal(0.0, ants.getPercentOfAntsLeft());

            AntList pile = new AntList(new Rectangle(10, 10, 1, 1));
            // Ants all starting in one pixel are all killed by that same pixel.
            Assert.True(pile.checkForKilledAnts(new Rectangle(10, 10, 1, 1)));
            Assert.Equal(0.0, pile.getPercentOfAntsLeft());

            AntList spread = new AntList(new Rectangle(0, 0, 100, 100));
            spread.checkForKilledAnts(new Rectangle(0, 0, 37, 100));
            double left = spread.getPercentOfAntsLeft();
            // The share left must be a whole number of ants over numberOfAnts.
            Assert.Equal(Math.Round(left * PlaidGame.numberOfAnts) / PlaidGame.numberOfAnts, left);
        }

        [Fact]
        public void HeldKeyTapsOnceAndDiagonalIsNoTap()
        {
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                // Right held over three ticks moves just one level, to level 2, with widths 20 and
                // 50.
                d.Hold(Keys.Right);
                d.game.Tick();
                d.game.Tick();
                d.game.Tick();
                d.Hold();
                Assert.Equal(20, d.game.plaidLevel[0, 0].width);
                Assert.Equal(50, d.game.plaidLevel[5, 0].width);

                d.Press(Keys.Left);
                // A diagonal pad press leaves level 1 loaded (width 25), while DPadRight alone
                // steps to level 2.
                d.Pad(Buttons.DPadDown, Buttons.DPadRight);
                Assert.Equal(25, d.game.plaidLevel[0, 0].width);
                d.Pad(Buttons.DPadRight);
                Assert.Equal(20, d.game.plaidLevel[0, 0].width);
            }
        }

        [Fact]
        public void PlayAreaSnapsToGridBorders()
        {
            using (Driver d = new Driver())
            {
                d.Press(Keys.Enter);
                d.Press(Keys.Enter);
                // 170 is the sum of level 1's stripe widths. 370 = 2·170 + 25 + 5 is the left edge
                // of column 14, and 875 = 5·170 + 25 is the right edge of column 30. Likewise 85
                // is the top of row 5 and 595 the bottom of row 22.
                Assert.Equal(new Rectangle(370, 85, 505, 510), d.Play.areaOfPlay);
            }
        }
    }
}
