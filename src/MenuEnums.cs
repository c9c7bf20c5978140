namespace Plaid
{
    /// <summary>
    /// GameScreen sets OPTION_SCREEN when it returns to the option screen.
    /// </summary>
    public enum GameState { TITLE_SCREEN, OPTION_SCREEN, GAMEPLAY_SCREEN }

    public enum MainOptions { STORY_MODE, RANDOM_LEVEL, EXIT_GAME }
}
