using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Plaid;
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
        static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);

        public Driver()
        {
            Hold();
            game.RunOneFrame();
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

        public bool Exiting
        {
            get
            {
                object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
                return (int)platform.GetType().GetField("_isExiting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(platform) > 0;
            }
        }

        public void Dispose()
        {
            game.Dispose();
        }
    }
}
