/*
 * Plays a level answer by answer, then checks the colours the screen prints, the result page the
 * level ends on, and the scores saved afterwards. The first test reads each right answer from the
 * quiz view model, so it holds whatever order the titles come in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GuessTheAnime.ViewModels;
using GuessTheAnime.Views;
using Xunit;
using static GuessTheAnime.Tests.Game;

namespace GuessTheAnime.Tests
{
    public class PlayTests
    {
        [Fact]
        public void PlayingALevel_ColoursEachAnswer_EndsOnTheResult_AndTheListComesBackFresh()
        {
            Save("1");
            IEnumerable<string> Lines()
            {
                yield return "tap start";
                yield return "row 1";
                for (int i = 0; i < 10; i++)
                {
                    var quiz = (AnimeGuessViewModel)Top.BindingContext;
                    var titles = new[] { quiz.SelectedAnime.Title1, quiz.SelectedAnime.Title2, quiz.SelectedAnime.Title3 };
                    // SelectedAnimeIndex counts from 1, so the tenth question shows index 10.
                    Assert.Equal(i + 1, quiz.SelectedAnimeIndex);
                    Assert.Single(titles, t => t == quiz.SelectedAnime.Title);
                    // The title at index 0 to 2 maps to button AnimeTitle1 to AnimeTitle3. Adding
                    // 1 before the mod 3 picks another button: a right index of 2 gives index 0,
                    // so AnimeTitle1 is tapped as the wrong answer.
                    var right = Array.IndexOf(titles, quiz.SelectedAnime.Title);
                    // Seven right answers, then three wrong ones.
                    yield return "tap AnimeTitle" + ((i < 7 ? right : right + 1) % 3 + 1);
                }
                Assert.IsType<Result>(Top);
                // The quiz page has left the stack, so back from the result lands on the level
                // list that is read below.
                Assert.DoesNotContain(Stack, page => page is AnimeGuess);
                Assert.Equal(7, ((ResultViewModel)Top.BindingContext).Correct);
                yield return "back";
            }

            var output = Play(Lines());

            // These are the dark green and dark red backgrounds of a right and a wrong title
            // button. Both must appear, since the level mixes right and wrong answers.
            Assert.Matches("AnimeTitle. background #1b5e20", output);
            Assert.Matches("AnimeTitle. background #b71c1c", output);
            var levels = ((LevelsViewModel)Top.BindingContext).AllLevelInfos;
            Assert.Equal(7, levels[0].ScoreLast);
            // Seven right answers on level 1 are enough to open level 2.
            Assert.Equal("unlocked.png", levels[1].Lock);
        }

        [Fact]
        public void AChoicesButton_MarksItsBorderGreenWhenRightAndRedWhenWrong()
        {
            Save("1");

            // Naruto is the right answer and Fairy Tail a wrong one, which the green and red
            // borders and a Correct count of 1 bear out.
            var output = Play("tap start", "row 1", "tap Naruto", "tap Fairy Tail");

            Assert.Contains("[Naruto] text #e3f2fd border #008000", output);
            Assert.Contains("[Fairy Tail] text #e3f2fd border #ff0000", output);
            Assert.Equal(1, ((AnimeGuessViewModel)Top.BindingContext).Correct);
        }
    }
}
