/*
 * Menu shown after a win, offering a return to the options screen or a replay of the level, with
 * Escape also returning to options. The options are added in the order that onSelection's cursor
 * values expect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Plaid
{
    class WinMenu:AbstractMenu
    {
        public WinMenu(GameScreen screen, Microsoft.Xna.Framework.Content.ContentManager content) : base(screen, content)
        {
            options.Add("Return to Options?");
            options.Add("Play Again?");
        }

        override protected void onSelection()
        {
            // Cursor 1 maps to the first option added and 2 to the second; any other value does
            // nothing.
            switch (cursorLocation)
            {
                case 1:
                    screen.returnToOptionScreen();
                    break;
                case 2:
                    screen.restartLevel();
                    break;
            }
        }

        override protected void onEscape()
        {
            // Escape does the same as choosing the first option.
            screen.returnToOptionScreen();
        }

        override protected Color getBackgroundColor()
        {
            return Color.Blue;
        }
    }
}
