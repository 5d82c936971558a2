/*
 * Shows a finished level's score, unlocks the next level when at least 7 answers were correct, and
 * offers replay or next-level navigation. Both taps push a new page and then remove every Result
 * page from the navigation stack, so result pages do not pile up between rounds. Moving on is
 * allowed when either this round or the best saved score for the level reaches 7.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GuessTheAnime.Helpers;

namespace GuessTheAnime.Views
{
    public partial class Result : ContentPage
    {

        int levelNr;
        int correct;
        private ViewModels.ResultViewModel ViewModel { get; set; }
        public Result(int correct, int LevelNr)
        {
            InitializeComponent();
            levelNr = LevelNr;
            this.correct = correct;
            BindingContext = ViewModel = new ViewModels.ResultViewModel(correct, LevelNr);
            // Only ever raises the stored unlock. Example: finishing level 2 with 8 correct while
            // "2" is stored saves "3"; with "5" stored nothing changes.
            if (correct >= 7 && int.Parse(Helpers.Settings.LastUnlockedLevel) < LevelNr + 1)
            {
                Helpers.Settings.LastUnlockedLevel = (LevelNr + 1).ToString();
            }

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) => {
                (this.Parent as NavigationPage).PushAsync(new AnimeGuess(levelNr), false);
                // Runs after the push has started and removes this page along with any other
                // Result instances on the stack.
                this.DeletePage<Result>();
            };
            Replay.GestureRecognizers.Add(tapGestureRecognizer);

            var tapGestureRecognizer2 = new TapGestureRecognizer();
            tapGestureRecognizer2.Tapped += (s, e) => {
                // Result pages are removed only when OnNextLvClick navigated or reached the end;
                // after a lock alert the page stays.
                if(OnNextLvClick())
                { 
                    this.DeletePage<Result>();
                }
            };
            Next.GestureRecognizers.Add(tapGestureRecognizer2);
        }

        private void DeletePage<T>()
        {
            // Matches the exact runtime type, not subclasses; the matches are copied to a list
            // first so RemovePage does not change the collection being enumerated.
            var pages = this.Navigation.NavigationStack.Where(p => p.GetType() == typeof(T)).ToList();
            foreach (Page page in pages)
                this.Navigation.RemovePage(page);
        }

        private bool OnNextLvClick()
        {
            bool deleteResults = false;
            // Saved best scores per level are indexed from 0 while levels count from 1, hence
            // levelNr - 1; an out-of-range index leaves levMax at 0.
            List<int> levelMax = Helpers.Settings.LevelMax.LevelSettingsToArray();
            int levMax = 0;
            if (levelNr - 1 >= 0 && levelNr - 1 < levelMax.Count)
            {
                levMax = levelMax[levelNr - 1];
            }
            if (levelNr < Helpers.Settings.NrLevels)
            {
                // Example: 5 correct now but a saved best of 8 for this level still opens the next
                // level.
                if (correct >= 7 || levMax >= 7 )
                {
                    (this.Parent as NavigationPage).PushAsync(new AnimeGuess(levelNr + 1), false);
                    deleteResults = true;
                }
                else
                {
                    deleteResults = false;
                    this.DisplayAlert("Locked!", "Next level is locked. You need to unlocked the current level.", "OK");
                }
            }
            else
            {
                // At the last level the alert is not awaited, so StartPage is pushed at once and
                // true is returned.
                deleteResults = true;
                this.DisplayAlert("Locked", "There are no more levels", "OK");
                (this.Parent as NavigationPage).PushAsync(new StartPage());
            }
            return deleteResults;
        }
    }
}
