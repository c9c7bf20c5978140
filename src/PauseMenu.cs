/*
 * Menu shown while a level is paused. It is a light gray panel with Resume, Retry and Return to
 * Options, and Escape or Back resumes, the same as the first option.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Plaid
{
    class PauseMenu : AbstractMenu
    {
        public PauseMenu(GameScreen screen, ContentManager content)
            : base(screen, content)
        {
            options.Add("Resume");
            options.Add("Retry");
            options.Add("Return to Options");
        }

        protected override void onSelection()
        {
            // Cases follow the cursor, which counts from 1, and the order in which the constructor
            // added the options.
            switch (cursorLocation)
            {
                case 1:
                    screen.resumeLevel();
                    break;
                case 2:
                    screen.restartLevel();
                    break;
                case 3:
                    screen.returnToOptionScreen();
                    break;
            }
        }

        protected override void onEscape()
        {
            screen.resumeLevel();
        }

        protected override Color getBackgroundColor()
        {
            return Color.LightGray;
        }
    }
}
