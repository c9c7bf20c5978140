/*
 * Runs the game: sets a 1280x720 back buffer, loads content, keeps a pool of ten random stripe
 * layouts, and builds the plaid background grid from whichever stripe list is current. A stripe
 * list is repeated across and down the viewport, and each cell takes the colour of its column
 * stripe combined with its row stripe. Every frame, input is refreshed and the current Screen
 * updated; drawing clears to white, paints the plaid, then lets the screen draw over it. Screens
 * change the level through loadSelectedScreen, loadRandomLayout or loadNewRandomLayout, each of
 * which rebuilds plaidLevel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Plaid
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class PlaidGame : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Current stripe list; createPlaidLevel and GetLayoutIndex read it, so it must be set
        /// before either runs.
        /// </summary>
        List<PlaidSizeAndColor> levelLayout;
        /// <summary>
        /// Shared generator; AntList also draws its moves from it.
        /// </summary>
        public static Random rng = new Random();
        public GameState gameState = GameState.TITLE_SCREEN;
        /// <summary>
        /// Ten random layouts kept so a random level can be replayed; randomLevelIndex picks the
        /// slot.
        /// </summary>
        public List<PlaidSizeAndColor>[] savedLevels;
        /// <summary>
        /// Ant count at start; AntList uses it for both creation and the fraction remaining.
        /// </summary>
        public const int numberOfAnts = 500;
        public const int sizeOfPlayArea = 500;
        public const int goalPercentage = 50;
        public const int goalTimeInSeconds = 60;
        public TimeSpan goalTime = new TimeSpan(0, 0, goalTimeInSeconds);
        public SoundEffect antPop, fade;
        public SpriteBatch spriteBatch;
        public PrimitiveBatch primitiveBatch;
        public Texture2D pixel;
        /// <summary>
        /// Grid indexed [column, row]; DrawLevel paints it every frame.
        /// </summary>
        public PlaidSizeAndColor[,] plaidLevel;
        public AntList ants;
        public Screen currentScreen;
        /// <summary>
        /// Last Draw time, stored for code that needs timing outside Update.
        /// </summary>
        public Microsoft.Xna.Framework.GameTime gameTime;
        public int randomLevelIndex;

        public PlaidGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // The viewport size follows from these, and createPlaidLevel sizes the grid from the
            // viewport.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
        }
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // In XNA, base.Initialize runs LoadContent, so the batches, pixel texture and sounds
            // exist before the screens and level below use them.
            base.Initialize();
            currentScreen = new TitleScreen(this);
            Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating = true;
            // The song loops because IsRepeating is set before playback.
            Microsoft.Xna.Framework.Media.MediaPlayer.Play(Content.Load<Microsoft.Xna.Framework.Media.Song>("Audio/song1"));
            savedLevels = new List<PlaidSizeAndColor>[10];

            for (int i = 0; i < savedLevels.Length; i++)
            {
                savedLevels[i] = createRandomLayout();
            }
            randomLevelIndex = 0;
            // Starts on a random level number; numbers above 2 fall into getLevel's default and
            // produce a fresh random layout.
            loadSelectedScreen(getRandomPrefabricatedLayout());
        }
        public void gameBeginningFunctions()
        {
            // Lets the current screen load its own content, such as TitleScreen's fonts.
            currentScreen.init();
        }
        /// <summary>
        /// Creates the level of PLAID!
        /// 
        /// I know it's a little extreme to have this big ol' function, but i don't know a good way to split it up :(
        /// </summary>
        private PlaidSizeAndColor[,] createPlaidLevel()
        {
            int xOfArray = 0;
            int currentWidth = 0;
            // Counts columns by whole passes over the stripe list until the summed widths reach
            // the viewport width. With layout 1 (widths summing to 170) and a width of 1280, seven
            // passes reach 1190 and eight reach 1360, so xOfArray becomes 48; the last cells may
            // run past the screen edge.
            while (currentWidth < graphics.GraphicsDevice.Viewport.Width)
            {
                for (int i = 0; i < levelLayout.Count; i++)
                {
                    xOfArray++;
                    currentWidth += levelLayout[i].width;
                }
            }
            int yOfArray = 0;
            int currentHeight = 0;
            // Same whole-pass count for rows, summing the stripe widths against the viewport
            // height.
            while (currentHeight < graphics.GraphicsDevice.Viewport.Height)
            {
                for (int i = 0; i < levelLayout.Count; i++)
                {
                    yOfArray++;
                    currentHeight += levelLayout[i].width;
                }
            }
            PlaidSizeAndColor[,] level = new PlaidSizeAndColor[xOfArray, yOfArray];

            currentWidth = 0;
            currentHeight = 0;
            for (int i = 0; i < xOfArray; i++)
            {
                // Stripe lists repeat, so column i uses stripe i modulo the list length.
                int xLayoutIndex = GetLayoutIndex(i);
                for (int p = 0; p < yOfArray; p++)
                {
                    int yLayoutIndex = GetLayoutIndex(p);
                    Color xLayoutColor = levelLayout[xLayoutIndex].color;
                    Color yLayoutColor = levelLayout[yLayoutIndex].color;
                    Color compoundColor;
                    // Where a column and row stripe share a colour the cell keeps it; otherwise
                    // the channel difference gives the crossing colour that makes the plaid.
                    if (xLayoutColor.Equals(yLayoutColor))
                    {
                        compoundColor = xLayoutColor;
                    }
                    else
                    {
                        compoundColor = ColorMethods.ColorSubtract(xLayoutColor, yLayoutColor);
                    }
                    // Cell width comes from the column stripe and height from the row stripe, so
                    // every cell in a column has the same width, which DrawLevel relies on.
                    level[i, p] = new PlaidSizeAndColor(currentWidth, currentHeight, levelLayout[xLayoutIndex].width, levelLayout[yLayoutIndex].height, compoundColor);
                    currentHeight += levelLayout[yLayoutIndex].height;
                }
                currentHeight = 0;
                currentWidth += levelLayout[xLayoutIndex].width;
            }
            return level;
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            primitiveBatch = new PrimitiveBatch(GraphicsDevice);
            spriteBatch = new SpriteBatch(GraphicsDevice);
            pixel = Content.Load<Texture2D>("pixel");
            antPop = Content.Load<SoundEffect>("Audio/antPop");
            fade = Content.Load<SoundEffect>("Audio/fade");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Input is refreshed before any screen reads it this frame.
            Input.UpdateStates();
            // All three listed states run the current screen's Update; any other state skips it.
            switch (gameState)
            {
                case GameState.GAMEPLAY_SCREEN:
                    currentScreen.Update(gameTime);
                    break;
                case GameState.TITLE_SCREEN:
                    currentScreen.Update(gameTime);
                    break;
                case GameState.OPTION_SCREEN:
                    currentScreen.Update(gameTime);
                    break;
            }
            base.Update(gameTime);
        }
        /// <summary>
        /// Returns levelIndex modulo levelLayout.Count by stepping and wrapping, e.g. index 8 with
        /// six stripes gives 2.
        /// </summary>
        private int GetLayoutIndex(int levelIndex)
        {
            int layoutIndex = 0;
            for (int i = 0; i < levelIndex; i++)
            {
                layoutIndex++;
                if (layoutIndex >= levelLayout.Count)
                {
                    layoutIndex = 0;
                }
            }
            return layoutIndex;
        }
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
        {
            this.gameTime = gameTime;
            // The plaid is drawn before the screen so menus and ants sit on top of it.
            graphics.GraphicsDevice.Clear(Color.White);

            DrawLevel();
            switch (gameState)
            {
                case GameState.TITLE_SCREEN:
                    currentScreen.Draw();
                    break;
                case GameState.OPTION_SCREEN:
                    currentScreen.Draw();
                    break;
                case GameState.GAMEPLAY_SCREEN:
                    currentScreen.Draw();
                    break;
            }
            base.Draw(gameTime);
        }
        private void DrawLevel()
        {
            spriteBatch.Begin();
            int currentWidth = 0;
            int currentHeight = 0;
            for (int i = 0; i < plaidLevel.GetLength(0); i++)
            {
                for (int p = 0; p < plaidLevel.GetLength(1); p++)
                {
                    spriteBatch.Draw(pixel, new Rectangle(currentWidth, currentHeight,
                        plaidLevel[i, p].width, plaidLevel[i, p].height), plaidLevel[i, p].color);
                    currentHeight += plaidLevel[i, p].height;
                }
                currentHeight = 0;
                // Columns share one width, so row 0's width advances x for the whole column.
                currentWidth += plaidLevel[i, 0].width;
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Stripe widths total 140.
        /// </summary>
        private static List<PlaidSizeAndColor> createLayout2()
        {
            List<PlaidSizeAndColor> layout = new List<PlaidSizeAndColor>();
            layout.Add(new PlaidSizeAndColor(20, Color.WhiteSmoke));
            layout.Add(new PlaidSizeAndColor(15, Color.Khaki));
            layout.Add(new PlaidSizeAndColor(20, Color.WhiteSmoke));
            layout.Add(new PlaidSizeAndColor(15, Color.Khaki));
            layout.Add(new PlaidSizeAndColor(20, Color.WhiteSmoke));
            layout.Add(new PlaidSizeAndColor(50, Color.Khaki));
            return layout;
        }
        /// <summary>
        /// Stripe widths total 170.
        /// </summary>
        private static List<PlaidSizeAndColor> createLayout1()
        {
            List<PlaidSizeAndColor> layout = new List<PlaidSizeAndColor>();
            layout.Add(new PlaidSizeAndColor(25, Color.Brown));
            layout.Add(new PlaidSizeAndColor(5, Color.Khaki));
            layout.Add(new PlaidSizeAndColor(25, Color.Brown));
            layout.Add(new PlaidSizeAndColor(5, Color.Khaki));
            layout.Add(new PlaidSizeAndColor(25, Color.Brown));
            layout.Add(new PlaidSizeAndColor(85, Color.Khaki));
            return layout;
        }
        private static List<PlaidSizeAndColor> createRandomLayout()
        {
            // Random.Next excludes its upper bound: 3 to 6 stripes and 2 or 3 colours, with each
            // channel from 0 to 254.
            int numberOfStripes = rng.Next(3, 7);
            List<PlaidSizeAndColor> layout = new List<PlaidSizeAndColor>();
            List<Color> colors = new List<Color>();
            int numOfColors = rng.Next(2, 4);
            for (int a = 0; a < numOfColors; a++)
            {
                Color color = new Color((byte)rng.Next(255), (byte)rng.Next(255), (byte)rng.Next(255));
                colors.Add(color);
            }
            // With two colours the stripes must alternate, and the last stripe must also differ
            // from the first because the list repeats; an odd count would leave the while loop
            // below with no colour it can accept, so one stripe is added.
            if (PlaidGame.IsOdd(numberOfStripes) && colors.Count == 2)
            {
                numberOfStripes = numberOfStripes + 1;          //too many numbers?  make it one more
            }
            for (int i = 0; i < numberOfStripes; i++)
            {
                // Stripe widths range from 3 to 79 pixels.
                int width = PlaidGame.rng.Next(3, 80);
                Color color = colors[rng.Next(colors.Count)];
                // Redraws until the colour differs from the previous stripe and, for the last
                // stripe, from the first, so no two equal stripes touch even where the list wraps
                // around. The Count check keeps the first stripe from reading index -1.
                while ((layout.Count >= 1 && color == layout[i - 1].color) || (i == numberOfStripes - 1 && color == layout[0].color))
                {
                    color = colors[rng.Next(colors.Count)];   //two of the same colors next to each other?  make it different
                }
                layout.Add(new PlaidSizeAndColor(width, color));
            }
            return layout;

        }
        public static int getRandomPrefabricatedLayout()
        {
            // Returns a level number from 1 to OptionScreen.totalNumberOfLevels inclusive.
            int level = rng.Next(OptionScreen.totalNumberOfLevels);
            level++;
            return level;
        }
        /// <summary>
        /// List of layouts accessed by their level integers.
        /// </summary>
        private static List<PlaidSizeAndColor> getLevel(int levelNumber)
        {
            List<PlaidSizeAndColor> level;
            // Levels 1 and 2 are fixed designs; any other number gets a new random layout each
            // call.
            switch (levelNumber)
            {
                case 1:
                    level = PlaidGame.createLayout1();
                    break;
                case 2:
                    level = PlaidGame.createLayout2();
                    break;
                default:
                    level = PlaidGame.createRandomLayout();
                    break;
            }
            return level;
        }

        public void loadSelectedScreen(int levelNumber)
        {

            levelLayout = PlaidGame.getLevel(levelNumber);
            plaidLevel = createPlaidLevel();
        }

        public void loadRandomLayout()
        {
            // Reuses the stored list object, so replaying a slot gives the same plaid.
            levelLayout = savedLevels[randomLevelIndex];
            plaidLevel = createPlaidLevel();
        }

        public void loadNewRandomLayout()
        {
            // Replaces the slot's layout, then rebuilds the grid from it.
            savedLevels[randomLevelIndex] = PlaidGame.createRandomLayout();
            loadRandomLayout();
        }

        /// <summary>
        /// checks whether something is even or odd
        /// </summary>
        public static Boolean IsEven(int intValue)
        {
            // Tests the lowest bit; negatives work too, since -3 & 1 is 1 in two's complement.
            return ((intValue & 1) == 0);
        }
        public static Boolean IsOdd(int intValue)
        {
            return ((intValue & 1) == 1);
        }
    }
}
