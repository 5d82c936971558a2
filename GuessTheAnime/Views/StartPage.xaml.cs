/*
 * Main menu page whose start, settings and about views each push the matching page onto the
 * navigation stack without animation. On construction, when the UpdateLastUnlockedLevel setting
 * holds "1", it rebuilds LastUnlockedLevel from the saved per-level scores and then stores "0", so
 * the rebuild runs only once per request.
 */
using System.Collections.Generic;
using System.Linq;
using GuessTheAnime.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GuessTheAnime.Views
{
    public partial class StartPage : ContentPage
    {
        public StartPage()
        {
            InitializeComponent();
            

            //when the flag is set, recompute the last unlocked level from the saved level scores
            int lastUnlockedLevel = 1;
            if (Helpers.Settings.UpdateLastUnlockedLevel == 1.ToString())
            {
                List<int> LevelMax = Helpers.Settings.LevelMax.LevelSettingsToArray();

                // Each level scoring 7 or more unlocks the level after it, and a later passing
                // index overwrites an earlier one, so the highest wins. Example: scores [9, 5, 7]
                // give 2 at i = 0 and 4 at i = 2, leaving 4. With no passing scores the value
                // stays 1.
                for (int i = 0; i < LevelMax.Count; i++)
                {
                    if (LevelMax[i] >= 7)
                    {
                        lastUnlockedLevel = i + 2;
                    }
                }
                // Caps the unlocked level at NrLevels.
                if (lastUnlockedLevel > Helpers.Settings.NrLevels)
                {
                    lastUnlockedLevel = Helpers.Settings.NrLevels;
                }
                Helpers.Settings.LastUnlockedLevel = lastUnlockedLevel.ToString();
                // Clearing the flag stops later StartPage constructions from recomputing and
                // overwriting the value.
                Helpers.Settings.UpdateLastUnlockedLevel = 0.ToString();
            }

            
            var startTap = new TapGestureRecognizer();
            startTap.Tapped += (s, e) => { Start_Clicked(); };
            this.start.GestureRecognizers.Add(startTap);
            var settingsTap = new TapGestureRecognizer();
            settingsTap.Tapped += (s, e) => { Start_Settings(); };
            this.settings.GestureRecognizers.Add(settingsTap);
            var aboutTap = new TapGestureRecognizer();
            aboutTap.Tapped += (s, e) => { Start_About(); };
            this.about.GestureRecognizers.Add(aboutTap);
        }

        /// <summary>
        /// Each menu action pushes a fresh page instance onto the parent NavigationPage.
        /// </summary>
        void Start_Clicked()
        {
            (this.Parent as NavigationPage).PushAsync(new Levels(), false);
        }
        void Start_Settings()
        {
            (this.Parent as NavigationPage).PushAsync(new Settings(), false);
        }
        void Start_About()
        {
            (this.Parent as NavigationPage).PushAsync(new About(), false);
        }

    }
}
