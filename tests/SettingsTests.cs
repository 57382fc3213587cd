/*
 * Checks the preferences page and the stored options. One test opens the page, reads its labels
 * and default checkmarks, and changes several choices. It then starts a second Game on the same
 * preferences file and checks that the choices come back and change how a puzzle plays. The other
 * test writes typed values through OptionsProvider and reads them back with a fresh instance.
 */
using System.IO;
using Assets.Pages;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// An option counts as selected when one of its direct children named Checkmark is active;
        /// index picks among several objects with the same name.
        /// </summary>
        private static bool Checked(Game game, string name, int index = 0)
        {
            return game.Find(name, index).transform.Children.Exists(c => c.name == "Checkmark" && c.gameObject.activeSelf);
        }

        [Fact]
        public void PreferencesAreShownChangedAndKeptAcrossARestart()
        {
            // A fresh temporary file per run keeps this test's saved choices apart from other
            // runs; the finally block deletes it.
            var prefs = Path.Combine(Path.GetTempPath(), "prefs-restart-" + System.Guid.NewGuid() + ".txt");
            try
            {
                using (var game = new Game(prefsFile: prefs))
                {
                    var tree = game.Run("wait 4", "click PreferenceButton", "tree");
                    // The quotes and the escaped \n match how labels are printed in the tree
                    // output.
                    foreach (var label in new[] { "\"Preferences\"", "\"Caption\"", "\"Numerical sequence\"", "\"Voice for 123 & ABC\"",
                                                  "\"Play sound when \\npuzzle is done\"", "\"Name the image\"", "\"Sound effects\"", "\"Show hint\"" })
                        Assert.Contains(label, tree);
                    Assert.True(Checked(game, "Numbers") && Checked(game, "Natural") && Checked(game, "ThreeSeconds"));
                    // Index 3 is the fourth SettingsCheckbox clone, which is expected to start
                    // ticked.
                    Assert.True(Checked(game, "SettingsCheckbox(Clone)", 3));

                    var voice = game.Find("SettingsCheckbox(Clone)").transform;
                    var y = voice.localPosition.y;
                    // Picking UpperCase is expected to remove the Natural choice and move the
                    // voice checkbox up to close the gap.
                    game.Run("click UpperCase", "wait 0.05");
                    Assert.Null(game.Find("Natural"));
                    Assert.True(voice.localPosition.y > y);
                    Assert.False(Checked(game, "Numbers"));
                    game.Run("click Numbers", "wait 0.05");
                    Assert.NotNull(game.Find("Natural"));
                    // Going back to Numbers must restore Natural and put the checkbox back at
                    // exactly its first height.
                    Assert.Equal(y, voice.localPosition.y);

                    game.Run("click Odd", "click SettingsCheckbox(Clone) 3", "click Always");
                }

                // A second Game on the same file stands for an app restart.
                using (var game = new Game(prefsFile: prefs))
                {
                    game.Run("wait 4", "click PreferenceButton");
                    Assert.True(Checked(game, "Odd") && Checked(game, "Always") && Checked(game, "Numbers"));
                    Assert.False(Checked(game, "Natural") || Checked(game, "SettingsCheckbox(Clone)", 3));

                    game.Run("key Escape");
                    var output = game.OpenCategory() + game.Run("wait 0.05");
                    // With Odd chosen, the second dot is expected to be named _Dot_3, as in 1, 3,
                    // 5.
                    Assert.Equal("_Dot_3", game.Dots()[1].name);
                    Assert.Equal(Assets.Scripts.DotsClasses.Dot.OrangeColor, game.Dots()[0].MyWidget.color);
                    // With the fourth checkbox turned off, no click1 sound is expected while
                    // opening the category or pressing Next.
                    Assert.DoesNotContain("[Sound] click1", output + game.Run("click NextButton"));
                }
            }
            finally
            {
                File.Delete(prefs);
            }
        }

        [Fact]
        public void StoredValuesKeepTheirTypeAfterARestart()
        {
            using (var game = new Game())
            {
                // PlayTitleSound is never set here, so the fresh instance must return the expected
                // true for it.
                var options = new OptionsProvider { PlayFinishMusic = false, LastPuzzle = 7, HintMode = OptionsProvider.EnumHint.Never };
                Player.Reset(1280, 800);
                var restarted = new OptionsProvider();
                Assert.False(restarted.PlayFinishMusic);
                Assert.Equal(7, restarted.LastPuzzle);
                Assert.Equal(OptionsProvider.EnumHint.Never, restarted.HintMode);
                Assert.True(restarted.PlayTitleSound);
            }
        }
    }
}
