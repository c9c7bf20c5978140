/*
 * Edge detection for the keyboard and the first gamepad. It keeps the previous and current
 * snapshot of each, and each Tapped query is true only when a button was not pressed in the
 * previous snapshot and is pressed in the current one. UpdateStates must run once per frame before
 * any query. Skipping it leaves the same pair in place, so a tap keeps reporting true. D-pad taps
 * ignore diagonals.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Plaid
{
    static class Input
    {
        /// <summary>
        /// Both snapshots are read when the class is first used, so queries compare two readings
        /// taken together until the first UpdateStates.
        /// </summary>
        private static KeyboardState oldState = Keyboard.GetState();
        private static KeyboardState newState = Keyboard.GetState();

        private static GamePadState oldGamepadState = GamePad.GetState(PlayerIndex.One);
        private static GamePadState newGamepadState = GamePad.GetState(PlayerIndex.One);

        /// <summary>
        /// The current snapshot moves into the previous one before the new hardware state is read.
        /// Swapping the two lines would discard the previous frame.
        /// </summary>
        public static void UpdateStates()
        {
            oldState = newState;
            newState = Keyboard.GetState();

            oldGamepadState = newGamepadState;
            newGamepadState = GamePad.GetState(PlayerIndex.One);
        }

        public static bool KeyTapped(Keys key)
        {
            return ((!oldState.IsKeyDown(key)) && newState.IsKeyDown(key));
        }

        public static bool XButtonTapped()
        {
            return ((oldGamepadState.Buttons.X != ButtonState.Pressed) && (newGamepadState.Buttons.X == ButtonState.Pressed));
        }

        public static bool YButtonTapped()
        {
            return ((oldGamepadState.Buttons.Y != ButtonState.Pressed) && (newGamepadState.Buttons.Y == ButtonState.Pressed));
        }

        public static bool AButtonTapped()
        {
            return ((oldGamepadState.Buttons.A != ButtonState.Pressed) && (newGamepadState.Buttons.A == ButtonState.Pressed));
        }

        public static bool BButtonTapped()
        {
            return ((oldGamepadState.Buttons.B != ButtonState.Pressed) && (newGamepadState.Buttons.B == ButtonState.Pressed));
        }

        public static bool StartButtonTapped()
        {
            return ((oldGamepadState.Buttons.Start != ButtonState.Pressed) && (newGamepadState.Buttons.Start == ButtonState.Pressed));
        }

        public static bool BackButtonTapped()
        {
            return ((oldGamepadState.Buttons.Back != ButtonState.Pressed) && (newGamepadState.Buttons.Back == ButtonState.Pressed));
        }

        /// <summary>
        /// A press counts as Up only while neither Left nor Right is down. Rolling from Up to
        /// Up-Left and back to Up therefore fires a second tap.
        /// </summary>
        public static bool UpTapped()
        {
            return ((!UpOnlyPressed(oldGamepadState)) && UpOnlyPressed(newGamepadState));
        }

        public static bool DownTapped()
        {
            return ((!DownOnlyPressed(oldGamepadState)) && DownOnlyPressed(newGamepadState));
        }

        public static bool LeftTapped()
        {
            return ((!LeftOnlyPressed(oldGamepadState)) && LeftOnlyPressed(newGamepadState));
        }

        public static bool RightTapped()
        {
            return ((!RightOnlyPressed(oldGamepadState)) && RightOnlyPressed(newGamepadState));
        }

        /// <summary>
        /// Vertical directions exclude the horizontal ones and the other way round, so a diagonal
        /// matches none of the four.
        /// </summary>
        private static bool UpOnlyPressed(GamePadState state)
        {
            return ((state.DPad.Up == ButtonState.Pressed) && (state.DPad.Left != ButtonState.Pressed) &&
                    (state.DPad.Right != ButtonState.Pressed));
        }

        private static bool DownOnlyPressed(GamePadState state)
        {
            return ((state.DPad.Down == ButtonState.Pressed) && (state.DPad.Left != ButtonState.Pressed) &&
                    (state.DPad.Right != ButtonState.Pressed));
        }

        private static bool LeftOnlyPressed(GamePadState state)
        {
            return ((state.DPad.Left == ButtonState.Pressed) && (state.DPad.Up != ButtonState.Pressed) &&
                    (state.DPad.Down != ButtonState.Pressed));
        }

        private static bool RightOnlyPressed(GamePadState state)
        {
            return ((state.DPad.Right == ButtonState.Pressed) && (state.DPad.Up != ButtonState.Pressed) &&
                    (state.DPad.Down != ButtonState.Pressed));
        }
    }
}
