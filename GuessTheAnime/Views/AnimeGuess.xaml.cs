/*
 * Runs one round of a level: the view model built for the given level number supplies the selected
 * anime and its three candidate titles. Picking a title, by tapping one of the three title views
 * or through the Title*_Clicked handlers, checks it against the correct title, colours that choice
 * green or red, then awaits the view model's ProcessAnswer with the host NavigationPage. The
 * shared canclick flag is cleared before that await and set again after it, so only one answer is
 * handled at a time. CheckAnswer also counts correct picks in the page's own counter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GuessTheAnime.Views
{
    public partial class AnimeGuess : ContentPage
    {
        /// <summary>
        /// False while an answer is being processed; every handler checks it first, so taps that
        /// arrive during the await are dropped.
        /// </summary>
        private bool canclick;
        public AnimeGuess(int levelNr)
        {
            canclick = true;
            InitializeComponent();
            // One view model instance serves as both the binding source and ViewModel, so colour
            // properties set by the handlers reach the bound views.
            BindingContext = ViewModel = new ViewModels.AnimeGuessViewModel(levelNr);

            var tapGestureRecognizer = new TapGestureRecognizer();
            // Tapping a title view calls the matching onGrid handler only while canclick is true,
            // and the handler checks the flag again.
            tapGestureRecognizer.Tapped += (s, e) => {
                if (canclick)
                {
                    onGrid1Tapped();
                }
            };
            AnimeTitle1.GestureRecognizers.Add(tapGestureRecognizer);

            var tapGestureRecognizer2 = new TapGestureRecognizer();
            tapGestureRecognizer2.Tapped += (s, e) => {
                if (canclick)
                {
                    onGrid2Tapped();
                }
            };
            AnimeTitle2.GestureRecognizers.Add(tapGestureRecognizer2);

            var tapGestureRecognizer3 = new TapGestureRecognizer();
            tapGestureRecognizer3.Tapped += (s, e) => {
                if (canclick)
                {
                    onGrid3Tapped();
                }
            };
            AnimeTitle3.GestureRecognizers.Add(tapGestureRecognizer3);
        }


        /// <summary>
        /// Count of correct picks on this page instance; it starts at 0 and only CheckAnswer
        /// increments it.
        /// </summary>
        int correct;
        private ViewModels.AnimeGuessViewModel ViewModel { get; set; }
        /// <summary>
        /// Handles a pick of the first title: its text, light and dark colours become green shades
        /// on a match or red shades otherwise, before ProcessAnswer runs.
        /// </summary>
        async void onGrid1Tapped()
        {

            if (canclick)
            {
                // Cleared before any await, so a second tap during ProcessAnswer cannot run
                // CheckAnswer again and count twice.
                canclick = false;
                if (CheckAnswer(ViewModel.SelectedAnime.Title1))
                {
                    ViewModel.ColorText1 = Xamarin.Forms.Color.FromHex("#c8e6c9");
                    ViewModel.ColorLight1 = Xamarin.Forms.Color.FromHex("#66bb6a");
                    ViewModel.ColorDark1 = Xamarin.Forms.Color.FromHex("#1b5e20");
                }
                else
                {
                    ViewModel.ColorText1 = Xamarin.Forms.Color.FromHex("#ffcdd2");
                    ViewModel.ColorLight1 = Xamarin.Forms.Color.FromHex("#ef5350");
                    ViewModel.ColorDark1 = Xamarin.Forms.Color.FromHex("#b71c1c");
                }
                // Colours are set first so the outcome is visible while this await runs; Parent as
                // NavigationPage yields null if the page is not hosted directly in a
                // NavigationPage.
                await ViewModel.ProcessAnswer(ViewModel.SelectedAnime.Title1, this.Parent as NavigationPage);
                canclick = true;
            }
        }
        /// <summary>
        /// Same flow as onGrid1Tapped, applied to the second title and its colour properties.
        /// </summary>
        async void onGrid2Tapped()
        {
            if (canclick)
            {
                canclick = false;
                if (CheckAnswer(ViewModel.SelectedAnime.Title2))
                {
                    ViewModel.ColorText2 = Xamarin.Forms.Color.FromHex("#c8e6c9");
                    ViewModel.ColorLight2 = Xamarin.Forms.Color.FromHex("#66bb6a");
                    ViewModel.ColorDark2 = Xamarin.Forms.Color.FromHex("#1b5e20");
                }
                else
                {
                    ViewModel.ColorText2 = Xamarin.Forms.Color.FromHex("#ffcdd2");
                    ViewModel.ColorLight2 = Xamarin.Forms.Color.FromHex("#ef5350");
                    ViewModel.ColorDark2 = Xamarin.Forms.Color.FromHex("#b71c1c");
                }
                await ViewModel.ProcessAnswer(ViewModel.SelectedAnime.Title2, this.Parent as NavigationPage);
                canclick = true;
            }
        }
        /// <summary>
        /// Same flow again, applied to the third title and its colour properties.
        /// </summary>
        async void onGrid3Tapped()
        {
            if (canclick)
            {
                canclick = false;
                if (CheckAnswer(ViewModel.SelectedAnime.Title3))
                {
                    ViewModel.ColorText3 = Xamarin.Forms.Color.FromHex("#c8e6c9");
                    ViewModel.ColorLight3 = Xamarin.Forms.Color.FromHex("#66bb6a");
                    ViewModel.ColorDark3 = Xamarin.Forms.Color.FromHex("#1b5e20");
                }
                else
                {
                    ViewModel.ColorText3 = Xamarin.Forms.Color.FromHex("#ffcdd2");
                    ViewModel.ColorLight3 = Xamarin.Forms.Color.FromHex("#ef5350");
                    ViewModel.ColorDark3 = Xamarin.Forms.Color.FromHex("#b71c1c");
                }
                await ViewModel.ProcessAnswer(ViewModel.SelectedAnime.Title3, this.Parent as NavigationPage);
                canclick = true;
            }
        }

        /// <summary>
        /// Alternative pick handler with an event-handler signature: it marks the first title by
        /// setting BorderColor1 to green or red instead of the three-colour scheme, then runs the
        /// same ProcessAnswer sequence.
        /// </summary>
        private async void Title1_Clicked(object sender, System.EventArgs e)
        {
            if (canclick)
            {
                canclick = false;
                if (CheckAnswer(ViewModel.SelectedAnime.Title1))
                {
                    ViewModel.BorderColor1 = Color.Green;
                }
                else
                {
                    ViewModel.BorderColor1 = Color.Red;
                }
                await ViewModel.ProcessAnswer(ViewModel.SelectedAnime.Title1, this.Parent as NavigationPage);
                canclick = true;
            }
        }

        /// <summary>
        /// Second-title version, which sets BorderColor2.
        /// </summary>
        private async void Title2_Clicked(object sender, System.EventArgs e)
        {
            if (canclick)
            {
                canclick = false;
                if (CheckAnswer(ViewModel.SelectedAnime.Title2))
                {
                    ViewModel.BorderColor2 = Color.Green;
                }
                else
                {
                    ViewModel.BorderColor2 = Color.Red;
                }

                await ViewModel.ProcessAnswer(ViewModel.SelectedAnime.Title2, this.Parent as NavigationPage);
                canclick = true;
            }      
        }

        /// <summary>
        /// Third-title version, which sets BorderColor3.
        /// </summary>
        private async void Title3_Clicked(object sender, System.EventArgs e)
        {
            if (canclick)
            {
                canclick = false;
                if (CheckAnswer(ViewModel.SelectedAnime.Title3))
                {
                    ViewModel.BorderColor3 = Color.Green;
                }
                else
                {
                    ViewModel.BorderColor3 = Color.Red;
                }
                await ViewModel.ProcessAnswer(ViewModel.SelectedAnime.Title3, this.Parent as NavigationPage);
                canclick = true;
            }
        }

        /// <summary>
        /// Compares by exact string equality with the correct title; a match increments correct as
        /// a side effect, so each call with a right answer adds one.
        /// </summary>
        bool CheckAnswer(string answer)
        {
            if (answer == ViewModel.SelectedAnime.Title)
            {
                correct++;
                return true;
            }
            return false;
        }
    }
}
