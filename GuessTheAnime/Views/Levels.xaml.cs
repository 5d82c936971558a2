/*
 * Shows the level list and opens a level only if its number does not exceed the last unlocked
 * level, which Helpers.Settings stores as a string. Each navigation pushes a new AnimeGuess onto
 * the parent NavigationPage without animation, and a locked choice shows an alert instead. The
 * view model is reloaded every time the page appears.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GuessTheAnime.Helpers;
using GuessTheAnime.Models;

namespace GuessTheAnime.Views
{
    public partial class Levels : ContentPage
    {
        
        private ViewModels.LevelsViewModel ViewModel { get; set; }
        public Levels()
        {
            InitializeComponent();
            BindingContext = ViewModel = new ViewModels.LevelsViewModel();
        }

        void Level_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            LevelInfo item = e.Item as LevelInfo;
            // The stored setting is a string, and int.Parse throws if it is not a whole number.
            // Example: with "3" stored, tapping ID 3 opens that level while ID 4 shows the alert.
            int LastUnlockedLevel = int.Parse(Helpers.Settings.LastUnlockedLevel);
            if( item.ID <= LastUnlockedLevel)
            {
                
                (this.Parent as NavigationPage).PushAsync(new AnimeGuess(item.ID), false);
            }
            else
            {
                ShowAlert();
            }
        }

        /// <summary>
        /// Opens the last unlocked level directly, so no lock check is needed.
        /// </summary>
        void LastLevel_Clicked(object sender, EventArgs e)
        {
            int LastUnlockedLevel = int.Parse(Helpers.Settings.LastUnlockedLevel);
            (this.Parent as NavigationPage).PushAsync(new AnimeGuess(LastUnlockedLevel), false);
        }

        void OnItem(object sender, EventArgs e)
        {
            // The level number is read from the tapped button's own text, so that text must parse
            // as an integer.
            int dispLevel = int.Parse((sender as Button).Text);
            if(dispLevel <= int.Parse(Helpers.Settings.LastUnlockedLevel))
            {
                (this.Parent as NavigationPage).PushAsync(new AnimeGuess(dispLevel), false);
            }
            else
            {
                ShowAlert();
            }
            
        }
        void ShowAlert()
        {
            this.DisplayAlert("Locked!", "You need to unlock this level", "OK");
        }

        protected override void OnAppearing()
        {

            // Reloading on every appearance lets the list reflect unlocks made while a level or
            // result page was on top.
            ViewModel?.Reload();

            base.OnAppearing();
        }
        
        /// <summary>
        /// Does the same as LastLevel_Clicked and opens the last unlocked level.
        /// </summary>
        void OnButtonClicked(object sender, EventArgs args)
        {
            int LastUnlockedLevel = int.Parse(Helpers.Settings.LastUnlockedLevel);
            (this.Parent as NavigationPage).PushAsync(new AnimeGuess(LastUnlockedLevel), false);
        }
    }
}
