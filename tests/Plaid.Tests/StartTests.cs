using Xunit;

namespace Plaid.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsOnTitleScreenOverViewportPlaid()
        {
            using (Driver d = new Driver())
            {
                Assert.Equal(GameState.TITLE_SCREEN, d.game.gameState);
                Assert.IsType<TitleScreen>(d.game.currentScreen);
                int width = 0, height = 0;
                for (int i = 0; i < d.game.plaidLevel.GetLength(0); i++) width += d.game.plaidLevel[i, 0].width;
                for (int i = 0; i < d.game.plaidLevel.GetLength(1); i++) height += d.game.plaidLevel[0, i].height;
                Assert.True(width >= 1280 && height >= 720);
                Assert.Equal(10, d.game.savedLevels.Length);
                Assert.All(d.game.savedLevels, Assert.NotEmpty);
            }
        }
    }
}
