using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plaid.Tests
{
    /// <summary>
    /// Starts a real PlaidGame and drives it frame by frame with keys and gamepad states.
    /// </summary>
    sealed class Driver : IDisposable
    {
        public readonly PlaidGame game = new PlaidGame();
        const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", hidden);

        public Driver()
        {
            Hold();
            // One Update and one Draw a Tick.
            game.IsFixedTimeStep = false;
            game.RunOneFrame();
        }

        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, hidden).GetValue(owner);
        }

        public GameScreen Play
        {
            get { return (GameScreen)game.currentScreen; }
        }

        public object Menu
        {
            get { return Field(Play, "levelOverMenu"); }
        }

        public Vector2 Location
        {
            get { return (Vector2)Field(Play, "playerLocation"); }
            set { typeof(GameScreen).GetField("playerLocation", hidden).SetValue(Play, value); }
        }

        public bool Exiting
        {
            get
            {
                object platform = Field(game, "Platform");
                return (int)Field(platform, "_isExiting") > 0;
            }
        }

        /// <summary>
        /// Widths of the first columns of the loaded plaid.
        /// </summary>
        public int[] Columns(int count)
        {
            int[] widths = new int[count];
            for (int i = 0; i < count; i++)
            {
                widths[i] = game.plaidLevel[i, 0].width;
            }
            return widths;
        }

        public void Hold(params Keys[] keys)
        {
            setKeys.Invoke(null, new object[] { new List<Keys>(keys) });
        }

        /// <summary>
        /// Holds the keys for one frame and lets them go in the next.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            Hold(keys);
            game.Tick();
            Hold();
            game.Tick();
        }

        /// <summary>
        /// Puts a gamepad with these buttons down, after one with none, where Input keeps its
        /// states, and updates the current screen with them.
        /// </summary>
        public void Pad(params Buttons[] buttons)
        {
            typeof(Input).GetField("oldGamepadState", hidden).SetValue(null, new GamePadState());
            typeof(Input).GetField("newGamepadState", hidden).SetValue(null,
                new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons));
            game.currentScreen.Update(game.gameTime);
        }

        /// <summary>
        /// Puts all the ants in the highlighted cell and runs frames until a menu opens.
        /// </summary>
        public void Win()
        {
            PlaidSizeAndColor cell = game.plaidLevel[(int)Location.X, (int)Location.Y];
            game.ants = new AntList(new Rectangle(cell.X, cell.Y, cell.width, cell.height));
            for (int i = 0; i < 60 && Menu == null; i++)
            {
                game.Tick();
            }
        }

        public void Dispose()
        {
            game.Dispose();
        }
    }
}
