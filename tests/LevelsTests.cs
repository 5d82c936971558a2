/*
 * Drives the level list through the real start path, then checks what the list shows and which
 * levels it opens. Each test first saves settings with Game.Save and then plays typed lines. The
 * list's view model is read from the second page on the navigation stack, and the quiz page's
 * level from its AnimeGuessViewModel.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GuessTheAnime.ViewModels;
using GuessTheAnime.Views;
using Xamarin.Forms;
using Xunit;
using static GuessTheAnime.Tests.Game;

namespace GuessTheAnime.Tests
{
    public class LevelsTests
    {
        /// <summary>
        /// Throws if the top page is bound to anything other than a quiz view model.
        /// </summary>
        static int LevelNr(Page page) => ((AnimeGuessViewModel)page.BindingContext).LevelNr;

        [Fact]
        public void Levels_ListsEveryLevelWithItsLockAndScores_AndOpensAnOpenOne()
        {
            // Level 2 is the last unlocked level, and level 1 has a best of 9 and a last score of
            // 4; the strings name no other level.
            Save("2", "9-", "4-");

            Play("tap start", "row 2");

            var levels = ((LevelsViewModel)Stack[1].BindingContext).AllLevelInfos;
            // All 99 levels are listed, even though the score strings name only one.
            Assert.Equal(99, levels.Count);
            Assert.Equal((4, 9, "unlocked.png"), (levels[0].ScoreLast, levels[0].ScoreMax, levels[0].Lock));
            Assert.Equal("unlocked.png", levels[1].Lock);
            // Level 3 lies past the last unlocked level 2, so it shows the locked image.
            Assert.Equal("locked.png", levels[2].Lock);
            Assert.Equal(2, LevelNr(Top));
        }

        [Fact]
        public void LockedLevel_IsRefusedFromItsRowAndFromItsButton()
        {
            Save("1");

            // The locked level 2 is tried twice, once as row 3 and once as button 2, and OK
            // dismisses each refusal.
            var output = Play("tap start", "row 3", "OK", "tap 2", "OK");

            Assert.IsType<Levels>(Top);
            Assert.Equal(2, Regex.Matches(output, "ALERT Locked!").Count);
        }

        [Fact]
        public void ContinueAndLastLevel_OpenTheLastUnlockedLevel()
        {
            Save("3");
            // The iterator checks the quiz page between lines, because Play reads each line only
            // when the game asks for it.
            IEnumerable<string> Lines()
            {
                yield return "tap start";
                yield return "tap Continue: level 3";
                Assert.Equal(3, LevelNr(Top));
                yield return "back";
                yield return "tap Last level";
            }

            Play(Lines());

            Assert.Equal(3, LevelNr(Top));
        }
    }
}
