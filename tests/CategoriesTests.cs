/*
 * Drives the example's scene through Game's text commands on a 1280 x 800 screen, and checks what
 * the categories menu and the in-game categories panel print and become. Each test builds its own
 * Game, so the scene and the preferences start fresh. Each test passes the splash and the menu
 * first, and often opens a category. The menu tests read the printed tree, the analytics lines and
 * which pages exist. The panel tests drag the ribbon and read IsOpened and the panel's local y,
 * where 400 means closed and 120 means open.
 */
using Assets.Scripts.Models;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CategoriesTests
    {
        [Fact]
        public void TheMenuShowsATilePerCategoryAndAnUnlockedOneOpensTheGame()
        {
            using (var game = new Game())
            {
                var tree = game.Run("wait 4", "click PlayButton", "tree");
                // The first tile shows in the tree with its screen position, size, colour, alpha
                // and texture.
                Assert.Contains("UICategory(Clone) (130, 400) 300x300 rgb(1, 1, 1) alpha 1 texture animals", tree);
                Assert.Contains("texture space clip click1\n            Lock (1250, 300)", tree);
                // Splitting on the lock's text gives one more piece than there are locks, so
                // dropping the first piece and asserting a single one proves exactly one tile is
                // locked.
                Assert.Single(tree.Split("Lock (")[1..]);

                // The trailing 1 picks the second tile, which the analytics line and the car
                // picture show to be transport.
                var output = game.Run("click UICategory(Clone) 1");
                Assert.Contains("[Analytics] category_selected_from_menu_transport", output);
                Assert.NotNull(game.Find("GamePage"));
                Assert.Equal("car", game.Get<UITexture>("Picture").mainTexture.name);
            }
        }

        [Fact]
        public void ALockedTileShowsThePromotionAndNeverOpensTheGame()
        {
            using (var game = new Game())
            {
                var output = game.Run("wait 4", "click PlayButton", "click UICategory(Clone) 3");
                // No analytics line is printed, which shows no category was selected.
                Assert.DoesNotContain("[Analytics]", output);
                Assert.NotNull(game.Find("FullVersionPopUp(Clone)"));
                Assert.Null(game.Find("GamePage"));
            }
        }

        [Fact]
        public void DraggingTheRowStopsAtItsSprings()
        {
            using (var game = new Game())
            {
                game.Run("wait 4", "click PlayButton", "drag UICategory(Clone) -100 0");
                var strip = game.Find("Strip").transform;
                // The third argument makes xUnit compare to three decimal places, so float
                // rounding in the drag does not fail the test.
                Assert.Equal(-100, strip.localPosition.x, 3);
                // A row 1320 wide between springs at -500 and 500 may move 160 either way.
                game.Run("drag UICategory(Clone) -2000 0");
                // The strip already sits at -100, so this asks for -2100 in all but stops at the
                // -160 limit.
                Assert.Equal(-160, strip.localPosition.x, 3);
                game.Run("drag UICategory(Clone) 3000 0");
                // Starting from -160, a 3000 push would reach 2840 but stops at 160.
                Assert.Equal(160, strip.localPosition.x, 3);
            }
        }
    }

    public class CategoriesPanelTests
    {
        [Fact]
        public void PullingTheRibbonOpensThePanelWhoseTilesChangeTheCategory()
        {
            using (var game = new Game())
            {
                game.OpenCategory();
                var panel = game.Get<CategoriesPanel>("CategoriesPanel");
                // The Selected marker starts under the first panel tile, matching tile 0, which
                // OpenCategory opened.
                Assert.Same(game.Find("PanelCategory(Clone)", 0).transform, game.Find("Selected").transform.parent);

                // The release comes while the slide runs, and starts no slide back.
                game.Run("drag Ribbon 0 -300", "wait 0.6");
                Assert.True(panel.IsOpened);
                Assert.Equal(120, panel.transform.localPosition.y, 3);

                var output = game.Run("click PanelCategory(Clone) 1");
                Assert.Contains("[Analytics] category_selected_from_game_transport", output);
                Assert.Equal("car", game.Get<UITexture>("Picture").mainTexture.name);
                // Picking another category moves the marker under that tile.
                Assert.Same(game.Find("PanelCategory(Clone)", 1).transform, game.Find("Selected").transform.parent);

                game.Run("click PanelCategory(Clone) 3");
                Assert.NotNull(game.Find("FullVersionPopUp(Clone)"));
                // A locked tile only shows the promotion and leaves the current picture as it was.
                Assert.Equal("car", game.Get<UITexture>("Picture").mainTexture.name);

                // At one frame per sixtieth of a second, wait 0.6 runs about 36 frames, which
                // outlasts the half-second slide.
                game.Run("key Escape", "down 640 400", "up 640 400", "wait 0.6");
                Assert.False(panel.IsOpened);
                Assert.Equal(400, panel.transform.localPosition.y, 3);
            }
        }

        [Theory]
        // The press starts a half-second snap that drops the first half of the drag: the panel opens
        // past a third of its 280 travel and, when open, closes above two thirds.
        [InlineData(-160, false, 400)]
        [InlineData(-200, true, 120)]
        [InlineData(100, false, 400)]
        public void ThePanelSnapsOpenPastAThirdOfItsTravel(float dy, bool opened, float y)
        {
            using (var game = new Game())
            {
                game.OpenCategory();
                var panel = game.Get<CategoriesPanel>("CategoriesPanel");
                // The travel is 400 - 120 = 280, so a third is about 93.3. With half the drag
                // dropped, -160 moves 80 and stays closed, -200 moves 100 and opens, and an upward
                // 100 never opens.
                game.Run("drag Ribbon 0 " + dy, "wait 0.6");
                Assert.Equal(opened, panel.IsOpened);
                Assert.Equal(y, panel.transform.localPosition.y, 3);
            }
        }

        [Theory]
        [InlineData(150, true)]
        [InlineData(200, false)]
        public void AnOpenPanelClosesWhenPushedAboveTwoThirds(float dy, bool stillOpened)
        {
            using (var game = new Game())
            {
                game.OpenCategory();
                var panel = game.Get<CategoriesPanel>("CategoriesPanel");
                // From 120, two thirds of the travel is about 213.3. A 150 push counts 75 and
                // reaches 195, so the panel stays open. A 200 push counts 100 and reaches 220, so
                // it closes.
                game.Run("drag Ribbon 0 -300", "wait 0.6", "drag Ribbon 0 " + dy, "wait 0.6");
                Assert.Equal(stillOpened, panel.IsOpened);
            }
        }

        [Fact]
        public void LeavingThePagePutsThePanelBack()
        {
            using (var game = new Game())
            {
                game.OpenCategory();
                var panel = game.Get<CategoriesPanel>("CategoriesPanel");
                game.Run("drag Ribbon 0 -300", "wait 0.6", "key Escape");
                // No wait follows Escape, so leaving the page resets the panel at once instead of
                // sliding it.
                Assert.False(panel.IsOpened);
                Assert.Equal(400, panel.transform.localPosition.y, 3);
            }
        }
    }
}
