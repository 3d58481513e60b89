using Xunit;

namespace Tests
{
    public class JobTests
    {
        [Fact]
        public void LaunchShowsMenuLanguagePopupAndPaysDayOne()
        {
            string folder;
            using (var game = new Launch())
            {
                folder = game.SaveFolder;
                Assert.Contains("[analytics] game_start", game.Printed);
                Assert.True(Launch.Shown("MainMenuScreen"));
                Assert.True(Launch.Shown("LanguagePopup"));
                Assert.True(Launch.Shown("DailyReward"));
                string screen = game.Show();
                Assert.Contains("MainMenuScreen/currency1Text: 15000", screen);
                Assert.Contains("MainMenuScreen/currency2Text: 10", screen);
            }
            using (var again = new Launch(folder))
            {
                Assert.True(Launch.Shown("MainMenuScreen"));
                Assert.False(Launch.Shown("LanguagePopup"));
                Assert.False(Launch.Shown("DailyReward"));
                Assert.Contains("MainMenuScreen/currency1Text: 15000", again.Show());
            }
        }
    }
}
