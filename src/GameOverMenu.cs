/*
 * Menu shown after a level is lost. It is a red panel that offers a retry or a return to the
 * option screen, and Escape or Back also retries.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Plaid
{
    class GameOverMenu : AbstractMenu
    {
        public GameOverMenu(GameScreen screen, ContentManager content)
            : base(screen, content)
        {
            options.Add("Try Again");
            options.Add("Return to Options");
        }

        protected override void onSelection()
        {
            // Case numbers follow the cursor, which counts from 1, and the order in which options
            // were added. Any other value does nothing.
            switch (cursorLocation)
            {
                case 1:
                    screen.restartLevel();
                    break;
                case 2:
                    screen.returnToOptionScreen();
                    break;
            }
        }

        protected override void onEscape()
        {
            screen.restartLevel();
        }

        protected override Color getBackgroundColor()
        {
            return Color.Red;
        }
    }
}
