/*
 * Names the three screens the game can be showing.
 */
namespace Plaid
{
    public enum GameState { TITLE_SCREEN, OPTION_SCREEN, GAMEPLAY_SCREEN }
}
