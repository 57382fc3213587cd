/*
 * Plays the dot-joining puzzle through touch commands (down, move, up) and checks dot colours,
 * line endpoints, sounds and the picture's alpha. Dot positions come from game.At and from each
 * dot's transform, and line ends are read from MyLineRenderer.Points[1]. Some tests set
 * GlobalApplication.AppOptions after 0.1 s of running and before opening a category, so the hint
 * delay, caption style, sequence and sound switches apply to the puzzle that is built next. The
 * Theory rows list the expected captions, colours and first voice for each option.
 */
using System.Linq;
using Assets.Pages;
using Assets.Scripts.DotsClasses;
using UnityEngine;
using Xunit;
using GlobalApplication = Assets.Scripts.Global.Application;

namespace Tests
{
    public class TracingTests
    {
        private static readonly int[][] CatDots =
            {
                new[] { 400, 150 }, new[] { 625, 80 }, new[] { 850, 150 }, new[] { 900, 450 }, new[] { 625, 680 }, new[] { 350, 450 }
            };

        [Fact]
        public void JoiningTheDotsInOrderShowsThePictureAndNamesIt()
        {
            using (var game = new Game())
            {
                game.OpenCategory();
                var tree = game.Run("tree");
                Assert.Contains("Background (640, 400) 1280x800 rgb(1, 1, 1) alpha 1 texture meadow_bg_1920x1200", tree);
                Assert.Contains("Picture (640, 400) 1250x750 rgb(1, 1, 1) alpha 0 texture cat", tree);
                var dots = game.Dots();
                Assert.Equal(new[] { "_Dot_1", "_Dot_2", "_Dot_3", "_Dot_4", "_Dot_5", "_Dot_6" }, dots.Select(d => d.name));
                foreach (var point in CatDots)
                    Assert.Contains("(" + (15 + point[0]) + ", " + (775 - point[1]) + ") 56x56", tree);

                // The default hint delay is expected to turn the first dot orange within 3 s while
                // the others stay blue.
                game.Run("wait 3");
                Assert.Equal(Dot.OrangeColor, dots[0].MyWidget.color);
                Assert.All(dots.Skip(1), d => Assert.Equal(Dot.BlueColor, d.MyWidget.color));

                // Touching the first dot is expected to turn it red and hide the navigation
                // buttons while tracing.
                var output = game.Run("down " + game.At("_Dot_1"));
                Assert.Equal(Dot.RedColor, dots[0].MyWidget.color);
                Assert.Null(game.Find("PrevButton"));
                Assert.Null(game.Find("NextButton"));
                Assert.Null(game.Find("HomeButton"));

                output += game.Run("move 640 400");
                var toFinger = dots[0].MyLineRenderer.Points[1];
                // The line end is the offset from the dot to the finger, treating the dot's screen
                // x as 640 plus its local x; a dot at local x -225 gives 225.
                Assert.Equal(640 - (640 + dots[0].transform.localPosition.x), toFinger.x, 3);

                // Skipping straight to dot 3 must not register a touch on it.
                output += game.Run("move " + game.At("_Dot_3"));
                Assert.Equal(DotStatus.StatusNone, dots[2].TouchStatus);

                output += game.Run("move " + game.At("_Dot_2"));
                // Reaching dot 2 fixes dot 1's line end to the local offset between the two dots.
                Assert.Equal(dots[1].transform.localPosition.x - dots[0].transform.localPosition.x, dots[0].MyLineRenderer.Points[1].x, 3);
                foreach (var dot in dots.Skip(2))
                    output += game.Run("move " + game.At(dot.name));
                // The last dot's line closes the shape back to the first dot.
                Assert.Equal(dots[0].transform.localPosition.y - dots[5].transform.localPosition.y, dots[5].MyLineRenderer.Points[1].y, 3);
                output += game.Run("wait 5");
                Assert.Equal(new[] { "n1", "n2", "n3", "n4", "n5", "n6" },
                             output.Split('\n').Where(l => l.StartsWith("[Sound] n")).Select(l => l.Substring(8).Trim()));
                Assert.Contains("[Sound] correct", output);
                Assert.Contains("[Sound] cat", output);
                Assert.Equal(1f, game.Get<UITexture>("Picture").alpha);
                Assert.All(dots, d => Assert.Equal(0f, d.MyWidget.alpha));
                Assert.NotNull(game.Find("NextButton"));
                Assert.NotNull(game.Find("HomeButton"));

                // Once the picture is complete, tapping anywhere is expected to replay its name
                // sound.
                Assert.Contains("[Sound] cat", game.Run("down 100 100", "up 100 100", "wait 0.1"));
            }
        }

        [Fact]
        public void LiftingTheFingerMidWayClearsOnlyTheLineToTheFinger()
        {
            using (var game = new Game())
            {
                game.OpenCategory();
                var dots = game.Dots();
                game.Run("down " + game.At("_Dot_1"), "move " + game.At("_Dot_2"), "move 640 400", "up 640 400");
                // On lifting, dot 2's line to the finger is reset to zero length, while dot 1's
                // line to dot 2 stays.
                Assert.Equal(0f, dots[1].MyLineRenderer.Points[1].x);
                Assert.Equal(0f, dots[1].MyLineRenderer.Points[1].y);
                Assert.Equal(dots[1].transform.localPosition.x - dots[0].transform.localPosition.x, dots[0].MyLineRenderer.Points[1].x, 3);
            }
        }

        [Fact]
        public void NextAndPreviousWrapAroundTheCategory()
        {
            using (var game = new Game())
            {
                game.OpenCategory();
                var picture = game.Get<UITexture>("Picture");
                game.Run("click NextButton");
                Assert.Equal("fish", picture.mainTexture.name);
                // The fish picture has 5 dots, so the dot list is rebuilt for each picture.
                Assert.Equal(5, game.Dots().Length);
                game.Run("click NextButton");
                // The second Next wraps past the end of the category back to the cat picture.
                Assert.Equal("cat", picture.mainTexture.name);
                game.Run("click PrevButton");
                Assert.Equal("fish", picture.mainTexture.name);
            }
        }

        [Fact]
        public void BackKeyDuringAPuzzleOnlyBringsTheButtonsBack()
        {
            using (var game = new Game())
            {
                game.OpenCategory();
                // Escape during a puzzle is expected to bring the buttons back rather than leave
                // the page; a second Escape leaves it.
                game.Run("down " + game.At("_Dot_1"), "up " + game.At("_Dot_1"), "key Escape");
                Assert.NotNull(game.Find("GamePage"));
                Assert.NotNull(game.Find("PrevButton"));
                game.Run("key Escape");
                Assert.NotNull(game.Find("CategoriesMenuPage"));
            }
        }

        [Theory]
        [InlineData(OptionsProvider.EnumHint.Always, 0.05, true)]
        [InlineData(OptionsProvider.EnumHint.ThreeSeconds, 2.9, false)]
        [InlineData(OptionsProvider.EnumHint.Never, 10, false)]
        public void TheFirstDotTurnsOrangeAfterTheHintDelay(OptionsProvider.EnumHint hint, double seconds, bool orange)
        {
            using (var game = new Game())
            {
                game.Run("wait 0.1");
                GlobalApplication.AppOptions.HintMode = hint;
                game.OpenCategory();
                game.Run("wait " + seconds);
                Assert.Equal(orange ? Dot.OrangeColor : Dot.BlueColor, game.Dots()[0].MyWidget.color);
            }
        }

        [Theory]
        [InlineData(OptionsProvider.EnumCaption.Numbers, OptionsProvider.EnumSequence.Natural, "1 2 3 4 5 6", "n1")]
        [InlineData(OptionsProvider.EnumCaption.Numbers, OptionsProvider.EnumSequence.Odd, "1 3 5 7 9 11", "n1")]
        [InlineData(OptionsProvider.EnumCaption.Numbers, OptionsProvider.EnumSequence.Even, "2 4 6 8 10 12", "n2")]
        [InlineData(OptionsProvider.EnumCaption.UpperCase, OptionsProvider.EnumSequence.Even, "A B C D E F", "lA")]
        [InlineData(OptionsProvider.EnumCaption.LowerCase, OptionsProvider.EnumSequence.Natural, "a b c d e f", "lA")]
        public void CaptionsAndVoicesFollowTheOptions(OptionsProvider.EnumCaption caption, OptionsProvider.EnumSequence sequence, string captions, string firstVoice)
        {
            using (var game = new Game())
            {
                game.Run("wait 0.1");
                GlobalApplication.AppOptions.CaptionMode = caption;
                GlobalApplication.AppOptions.SequenceMode = sequence;
                game.OpenCategory();
                Assert.Equal(captions, string.Join(" ", game.Dots().Select(d => d.MyCaptionLabel.text)));
                // The trailing newline makes the match exact, so n1 cannot match a longer name
                // such as n12.
                Assert.Contains("[Sound] " + firstVoice + "\n", game.Run("down " + game.At(game.Dots()[0].name), "wait 0.1"));
            }
        }

        [Fact]
        public void EachSoundSwitchSilencesItsSound()
        {
            using (var game = new Game())
            {
                game.Run("wait 0.1");
                GlobalApplication.AppOptions.PlayPointsSound = false;
                GlobalApplication.AppOptions.PlayFinishMusic = false;
                GlobalApplication.AppOptions.PlayTitleSound = false;
                game.OpenCategory();
                var output = game.Trace() + game.Run("wait 5");
                // The picture reaching full alpha shows the puzzle finished, so the missing sounds
                // come from the switches and not from an unfinished trace.
                Assert.Equal(1f, game.Get<UITexture>("Picture").alpha);
                Assert.DoesNotContain("[Sound] n", output);
                Assert.DoesNotContain("[Sound] correct", output);
                Assert.DoesNotContain("[Sound] cat", output);
            }
        }
    }
}
