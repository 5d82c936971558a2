/*
 * Settings page whose Reset view asks for confirmation and resets level progress through
 * ExtensionMethods.Resetlevels only when the user answers YES.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GuessTheAnime.Helpers;

namespace GuessTheAnime.Views
{
    public partial class Settings : ContentPage
    {
        private ViewModels.SettingsViewModel ViewModel { get; set; }
        public Settings()
        {
            InitializeComponent();
            BindingContext = ViewModel = new ViewModels.SettingsViewModel();
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += async (s, e) =>
            {
                bool doit = await this.DisplayAlert("Reset game", "Are you sure you want to reset your game?", "YES", "CANCEL");
                if (doit == true)
                {
                    ExtensionMethods.Resetlevels();
                }
            }; 
            Reset.GestureRecognizers.Add(tapGestureRecognizer);
        }
        /// <summary>
        /// Resets progress without the confirmation dialog that the tap path shows.
        /// </summary>
        private void Reset_OnClicked()
        {
            ExtensionMethods.Resetlevels();
        }
    }
}
