/*
 * Checks start-up and page navigation. The splash is expected to run four page initialisations
 * within the first two seconds and then give way to the menu. The back key returns along the page
 * history and stops at the menu, and the home button leaves no history behind it.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashInitialisesEachPageThenTheMenuShows()
        {
            using (var game = new Game())
            {
                var output = game.Run("wait 2");
                // Splitting on the marker yields one more piece than there are occurrences, so
                // Length - 1 counts the init log lines.
                Assert.Equal(4, output.Split("[Log] timeForPageInit = ").Length - 1);
                Assert.NotNull(game.Find("Splash"));
                Assert.Null(game.Find("MenuPage"));

                var tree = game.Run("wait 8", "tree");
                Assert.Null(game.Find("Splash"));
                Assert.Contains("  MenuPage (640, 400)", tree);
                Assert.Contains("RateUsButton (1200, 180)", tree);
                // The check covers both the splash output and the later tree.
                Assert.DoesNotContain("[Error]", output + tree);
            }
        }

        [Fact]
        public void BackKeyReturnsToThePreviousPageAndStopsAtTheMenu()
        {
            using (var game = new Game())
            {
                game.Run("wait 4", "click PlayButton", "click UICategory(Clone) 0");
                Assert.NotNull(game.Find("GamePage"));
                game.Run("key Escape");
                Assert.NotNull(game.Find("CategoriesMenuPage"));
                // The first Escape returns to the menu; the second must leave the menu open
                // instead of going further back.
                game.Run("key Escape", "key Escape");
                Assert.NotNull(game.Find("MenuPage"));
            }
        }

        [Fact]
        public void HomeButtonReturnsToTheMenuWithoutAHistoryBehindIt()
        {
            using (var game = new Game())
            {
                game.OpenCategory();
                // After Home, Escape has no earlier page to return to, so the menu stays.
                game.Run("click HomeButton", "key Escape");
                Assert.NotNull(game.Find("MenuPage"));
            }
        }
    }
}
