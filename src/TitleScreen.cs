/*
 * Shows the title text over the plaid background and waits for input. Enter or Start switches the
 * game to the option screen, and Escape or Back exits the game. The fonts are loaded in init,
 * which must run before Draw uses them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Plaid
{
    class TitleScreen : Screen
    {
        public TitleScreen(PlaidGame game):base(game)
        {

        }

        public override void init()
        {
            // Fonts come from the game's shared content manager.
            titleFont = game.Content.Load<SpriteFont>("Title");
            optionsFont = game.Content.Load<SpriteFont>("Options");
        }

        public override void Update(GameTime gameTime)
        {
            if (Input.KeyTapped(Keys.Enter) || Input.StartButtonTapped())
            {
                // Both the state and the screen object are replaced; PlaidGame.Update only runs a
                // screen while the state is one of its listed cases.
                game.gameState = GameState.OPTION_SCREEN; 
                game.currentScreen = new OptionScreen(game);
            }
            // Checked in the same frame as the start keys, so pressing both leads to the exit
            // call.
            if (Input.BackButtonTapped() || Input.KeyTapped(Keys.Escape))
            {
                game.Exit();
            }
        }

        public override void Draw()
        {
            // Runs after PlaidGame draws the plaid, so the text lands on top of the level.
            game.spriteBatch.Begin();
            String message = "Ants\n on\nPlaid";
            DrawCenteredText(titleFont, message, 100);
            DrawCenteredText(optionsFont, "Press Start to Begin", 400);
            game.spriteBatch.End();
        }

    }
}
