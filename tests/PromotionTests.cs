/*
 * Checks the menu's promotion features by driving a running Game with text commands and reading
 * its log output and object tree. The log lines prefixed "[Phone]" show which store or rating
 * requests reach the phone layer. The tests cover the rate button, the full-version popup and how
 * it reacts to repeated presses and to the return from the store, the more-games list, the back
 * key over a popup, the all-in-one banner, and how the link buttons are laid out when some are
 * hidden.
 */
using Assets.FenvilorLib.Unity3D.Pages;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PromotionTests
    {
        [Fact]
        public void RateFullVersionAndMoreGamesAskThePhone()
        {
            using (var game = new Game())
            {
                Assert.Contains("[Phone] RateThisApp", game.Run("wait 4", "click RateUsButton"));

                game.Run("click FullVersionButton");
                Assert.NotNull(game.Find("FullVersionPopUp(Clone)"));
                // The second Yes comes 1.9 s after the first, so the test expects a quick repeat
                // press to be ignored.
                var output = game.Run("click YesButton", "wait 1.9", "click YesButton");
                // Splitting on the request and dropping the first piece leaves one piece per
                // occurrence, so Single means the store was asked exactly once for both presses.
                Assert.Single(output.Split("[Phone] ShowOtherApp com.example.connectdots.full")[1..]);
                // At 1.9 + 0.2 = 2.1 s after the first press, Yes is expected to reach the store
                // again.
                Assert.Contains("[Phone] ShowOtherApp com.example.connectdots.full", game.Run("wait 0.2", "click YesButton"));
                // Leaving the app and coming back after a store request is expected to close the
                // popup.
                game.Run("leave", "return");
                Assert.Null(game.Find("FullVersionPopUp(Clone)"));

                game.Run("click FullVersionButton", "click CancelButton");
                Assert.Null(game.Find("FullVersionPopUp(Clone)"));

                game.Run("click MoreGamesButton");
                Assert.NotNull(game.Find("com.example.colouring"));
                Assert.Contains("[Phone] ShowOtherApp com.example.puzzles", game.Run("click com.example.puzzles"));
            }
        }

        [Fact]
        public void TheReturnFromTheStoreActsOnce()
        {
            using (var game = new Game())
            {
                // The first leave/return follows a Yes and closes the popup; the second popup was
                // never answered, so its leave/return must not close it.
                game.Run("wait 4", "click FullVersionButton", "click YesButton", "leave", "return", "click FullVersionButton", "leave", "return");
                Assert.NotNull(game.Find("FullVersionPopUp(Clone)"));
            }
        }

        [Fact]
        public void TheBackKeyClosesAPopupBeforeItLeavesThePage()
        {
            using (var game = new Game())
            {
                // Category index 3 is expected to raise the full-version popup, which the first
                // Escape closes while the categories page stays open.
                game.Run("wait 4", "click PlayButton", "click UICategory(Clone) 3", "key Escape");
                Assert.Null(game.Find("FullVersionPopUp(Clone)"));
                Assert.NotNull(game.Find("CategoriesMenuPage"));
                game.Run("key Escape");
                Assert.NotNull(game.Find("MenuPage"));
            }
        }

        [Fact]
        public void TheAllInOneBannerShowsWhereTheApplicationAsksForIt()
        {
            using (var game = new Game(showAllInOneBanner: true))
            {
                // With the banner enabled, cancelling the full-version popup is expected to
                // replace it with the all-in-one banner.
                game.Run("wait 4", "click FullVersionButton", "click CancelButton");
                Assert.NotNull(game.Find("AllInOneBanner(Clone)"));
                Assert.Null(game.Find("FullVersionPopUp(Clone)"));
                Assert.Contains("[Phone] ShowOtherApp com.example.allinone", game.Run("click OpenButton"));
                game.Run("click CloseButton");
                Assert.Null(game.Find("AllInOneBanner(Clone)"));
                // PopUps being empty shows that closing the banner also removed it from the page's
                // popup list.
                Assert.Empty(game.Get<PageBase>("MenuPage").PopUps);

                game.Run("click FullVersionButton", "click YesButton", "leave", "return");
                Assert.NotNull(game.Find("AllInOneBanner(Clone)"));
                game.Run("key Escape");
                Assert.Empty(game.Get<PageBase>("MenuPage").PopUps);
            }
        }

        [Theory]
        // Each hidden button moves the container down by half a button (40) and half a gap (10).
        [InlineData(true, false, "PreferenceButton MoreGamesButton RateUsButton FullVersionButton", -20)]
        [InlineData(true, true, "PreferenceButton MoreGamesButton RateUsButton", -70)]
        [InlineData(false, false, "PreferenceButton", -170)]
        public void HiddenLinkButtonsMoveTheContainerDown(bool showExternalLinks, bool isFullVersion, string shown, float y)
        {
            using (var game = new Game(showExternalLinks, isFullVersion))
            {
                // One frame: the menu starts before the categories are read.
                game.Run("wait 0.02");
                // Worked from the rows below: no hidden button gives -20; one hidden gives -20 -
                // 50 = -70; three hidden give -20 - 150 = -170.
                var container = game.Find("ButtonsContainer");
                Assert.Equal(y, container.transform.localPosition.y, 3);
                // Only active children are joined, in their order under the container, so a hidden
                // button drops out of the expected list.
                Assert.Equal(shown, string.Join(" ", container.transform.Children.FindAll(c => c.gameObject.activeSelf).ConvertAll(c => c.name)));
            }
        }
    }
}
