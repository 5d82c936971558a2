/*
 * Builds the result page directly with a score out of 10 and a level number, and pushes it onto
 * the start page as the game does. The tests then check the message, the saved scores, the
 * unlocked level, and where Replay and Next lead. Several tests call Save and Play more than once,
 * so each Play starts from the settings saved just before it.
 */
using GuessTheAnime.Helpers;
using GuessTheAnime.ViewModels;
using GuessTheAnime.Views;
using Xunit;
using Settings = GuessTheAnime.Helpers.Settings;
using static GuessTheAnime.Tests.Game;

namespace GuessTheAnime.Tests
{
    public class ResultTests
    {
        /// <summary>
        /// The top page's view model, read after each Play.
        /// </summary>
        static ResultViewModel Shown => (ResultViewModel)Top.BindingContext;

        [Fact]
        public void Result_ShowsTheScore_SavesIt_UnlocksTheNextLevel_AndReplays()
        {
            Save("1");

            // A full score on level 1 unlocks level 2 and is written as both the best and the last
            // score of level 1.
            var output = Play(() => new Result(10, 1));
            Assert.Equal(("Yay!", "smileymax.png"), (Shown.MessageTitle, Shown.SmileyImagePath));
            Assert.Contains("10 out of 10", output);
            Assert.Equal("2", Settings.LastUnlockedLevel);
            Assert.Equal(10, Settings.LevelMax.LevelSettingsToArray()[0]);
            Assert.Equal(10, Settings.LevelLast.LevelSettingsToArray()[0]);

            Play(() => new Result(10, 1), "tap Replay");
            Assert.Equal(1, ((AnimeGuessViewModel)Top.BindingContext).LevelNr);
            Assert.DoesNotContain(Stack, page => page is Result);
        }

        [Fact]
        public void Scores_BestOnlyRises_LastIsAlwaysWritten_AndTheUnlockedLevelNeverFalls()
        {
            // With a best of 8 and a last score of 3 on level 1, a score of 6 gives the losing
            // smiley. It keeps the best at 8, writes 6 as the last score and leaves level 5
            // unlocked.
            Save("5", "8-", "3-");
            Play(() => new Result(6, 1));
            Assert.Equal(("Awww :(", "smileylost.png"), (Shown.MessageTitle, Shown.SmileyImagePath));
            Assert.Equal(8, Settings.LevelMax.LevelSettingsToArray()[0]);
            Assert.Equal(6, Settings.LevelLast.LevelSettingsToArray()[0]);
            Assert.Equal("5", Settings.LastUnlockedLevel);

            Save("2");
            // Seven on level 2 gives the middle smiley and unlocks level 3.
            Play(() => new Result(7, 2));
            Assert.Equal("smileyok.png", Shown.SmileyImagePath);
            Assert.Equal("3", Settings.LastUnlockedLevel);

            // With level 9 already unlocked, passing level 2 does not pull the unlocked level back
            // to 3.
            Save("9");
            Play(() => new Result(8, 2));
            Assert.Equal("9", Settings.LastUnlockedLevel);
        }

        [Fact]
        public void Next_IsRefusedBelowSevenUnlessTheSavedBestIsSeven()
        {
            // A score of 6 with a saved best of 6 makes Next raise an alert. With a saved best of
            // 7, the same score lets Next open level 2.
            Save("5", "6-");
            var output = Play(() => new Result(6, 1), "tap Next", "OK");
            Assert.IsType<Result>(Top);
            Assert.Contains("ALERT Locked!", output);

            Save("5", "7-");
            Play(() => new Result(6, 1), "tap Next");
            Assert.Equal(2, ((AnimeGuessViewModel)Top.BindingContext).LevelNr);
            Assert.DoesNotContain(Stack, page => page is Result);
        }

        [Fact]
        public void Next_OpensTheLastLevel_ThenSaysThereAreNoMore()
        {
            // NrLevels is lowered to 3 so the last level can be reached, and the finally block
            // restores 99 for the other tests.
            Settings.NrLevels = 3;
            try
            {
                Save("3");
                Play(() => new Result(8, 2), "tap Next");
                Assert.Equal(3, ((AnimeGuessViewModel)Top.BindingContext).LevelNr);

                // Next from the last level shows an alert and returns to the start page instead of
                // opening a fourth level.
                var output = Play(() => new Result(8, 3), "tap Next", "OK");
                Assert.Contains("There are no more levels", output);
                Assert.IsType<StartPage>(Top);
                Assert.DoesNotContain(Stack, page => page is Result);
            }
            finally
            {
                Settings.NrLevels = 99;
            }
        }
    }
}
