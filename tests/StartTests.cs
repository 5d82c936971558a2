/*
 * Checks how start-up recomputes the last unlocked level, and how score strings are read and
 * written.
 */
using System.Linq;
using GuessTheAnime.Helpers;
using GuessTheAnime.Views;
using Xunit;
using Settings = GuessTheAnime.Helpers.Settings;
using static GuessTheAnime.Tests.Game;

namespace GuessTheAnime.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_OpensTheStartPageAndRecomputesTheLastUnlockedLevelOnce()
        {
            // With the flag at 1, best scores of 8, 5 and 9 give level 4 as the last unlocked
            // level, and the flag drops to 0, so the recompute runs once.
            Save("1", "8-5-9-", update: "1");

            Play();

            Assert.IsType<StartPage>(Assert.Single(Stack));
            Assert.Equal("4", Settings.LastUnlockedLevel);
            Assert.Equal("0", Settings.UpdateLastUnlockedLevel);
        }

        [Fact]
        public void Recompute_IsCappedAt99_AndSkippedWithoutTheFlag()
        {
            // 99 best scores of 7 would point past the last level, so the result stops at 99.
            Save("1", string.Concat(Enumerable.Repeat("7-", 99)), update: "1");
            Play();
            Assert.Equal("99", Settings.LastUnlockedLevel);

            // With the flag at 0, the saved level 2 stands despite three high scores.
            Save("2", "9-9-9-", update: "0");
            Play();
            Assert.Equal("2", Settings.LastUnlockedLevel);
        }

        [Fact]
        public void ScoreStrings_AreReadPaddedToNrLevelsAndWrittenBack()
        {
            // Three scores are read and padded with 96 zeros to 99 entries.
            var scores = "3-7-0-".LevelSettingsToArray();
            Assert.Equal(new[] { 3, 7, 0 }.Concat(Enumerable.Repeat(0, 96)), scores);

            // Writing them back as best scores gives the same 99 values, each followed by a dash.
            ExtensionMethods.ArrayToLevelSettingsMax(scores);
            Assert.Equal(scores, Settings.LevelMax.LevelSettingsToArray());
            Assert.StartsWith("3-7-0-0-", Settings.LevelMax);
        }
    }
}
