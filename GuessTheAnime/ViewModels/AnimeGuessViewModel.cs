/*
 * Runs one quiz level. The constructor loads that level's entries from an embedded JSON resource,
 * shuffles each entry's three option titles and selects the first entry. The view calls
 * ProcessAnswer for each answer. After a pause it restores the default colors and counts a match
 * against the entry's Title. It then either advances SelectedAnime or, after the last entry, opens
 * the Result page with the count and the level. All state is exposed through properties that raise
 * PropertyChanged for data binding.
 */
using GuessTheAnime.Helpers;
using GuessTheAnime.Models;
using GuessTheAnime.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GuessTheAnime.ViewModels
{
    public class AnimeGuessViewModel : BaseViewModel
    {

        /// <summary>
        /// Twelve colors whose defaults ProcessAnswer repeats; each setter below raises
        /// PropertyChanged under its own name so bindings redraw.
        /// </summary>
        Color borderColor1 = Color.FromHex("#dcc6e7");
        Color borderColor2 = Color.FromHex("#dcc6e7");
        Color borderColor3 = Color.FromHex("#dcc6e7");
        Color colorText1 = Color.FromHex("#e3f2fd");
        Color colorText2 = Color.FromHex("#e3f2fd");
        Color colorText3 = Color.FromHex("#e3f2fd");
        Color colorLight1 = Color.FromHex("#f06292");
        Color colorLight2 = Color.FromHex("#f06292");
        Color colorLight3 = Color.FromHex("#f06292");
        Color colorDark1 = Color.FromHex("#311b92");
        Color colorDark2 = Color.FromHex("#311b92");
        Color colorDark3 = Color.FromHex("#311b92");

        int levelNr;
        public int Correct { get { return correct; } set { correct = value; OnPropertyChanged("Correct"); } }
        int correct;
        public int LevelNr { get { return levelNr; } set { levelNr = value; OnPropertyChanged("LevelNr"); } }

        public Color BorderColor1 { get { return borderColor1; } set { borderColor1 = value; OnPropertyChanged("BorderColor1"); } }
        public Color BorderColor2 { get { return borderColor2; } set { borderColor2 = value; OnPropertyChanged("BorderColor2"); } }
        public Color BorderColor3 { get { return borderColor3; } set { borderColor3 = value; OnPropertyChanged("BorderColor3"); } }
        public Color ColorText1 { get { return colorText1; } set { colorText1 = value; OnPropertyChanged("ColorText1"); } }
        public Color ColorText2 { get { return colorText2; } set { colorText2 = value; OnPropertyChanged("ColorText2"); } }
        public Color ColorText3 { get { return colorText3; } set { colorText3 = value; OnPropertyChanged("ColorText3"); } }
        public Color ColorLight1 { get { return colorLight1; } set { colorLight1 = value; OnPropertyChanged("ColorLight1"); } }
        public Color ColorLight2 { get { return colorLight2; } set { colorLight2 = value; OnPropertyChanged("ColorLight2"); } }
        public Color ColorLight3 { get { return colorLight3; } set { colorLight3 = value; OnPropertyChanged("ColorLight3"); } }
        public Color ColorDark1 { get { return colorDark1; } set { colorDark1 = value; OnPropertyChanged("ColorDark1"); } }
        public Color ColorDark2 { get { return colorDark2; } set { colorDark2 = value; OnPropertyChanged("ColorDark2"); } }
        public Color ColorDark3 { get { return colorDark3; } set { colorDark3 = value; OnPropertyChanged("ColorDark3"); } }
        public string LevelNrString { get { return levelNrString; } set { levelNrString = value; OnPropertyChanged("LevelNrString"); } }
        string levelNrString;

        public List<Anime> AllAnime { get { return allAnime; } set { allAnime = value; OnPropertyChanged("AllAnime"); } }
        List<Anime> allAnime;
        public Anime SelectedAnime { get { return selectedAnime; } set { selectedAnime = value; OnPropertyChanged("SelectedAnime"); } }
        Anime selectedAnime;
        /// <summary>
        /// One-based position of the current entry for display: it starts at 1, and ProcessAnswer
        /// sets it to the following entry's position.
        /// </summary>
        public int SelectedAnimeIndex { get { return selectedAnimeIndex; } set { selectedAnimeIndex = value; OnPropertyChanged("SelectedAnimeIndex"); } }
        int selectedAnimeIndex;

        public AnimeGuessViewModel(int levelNr)
        {
            LevelNr = levelNr;
            LevelNrString = "LEVEL " + levelNr.ToString();
            Correct = 0;
            SelectedAnimeIndex = 1;
            var assembly = typeof(AnimeGuessViewModel).GetTypeInfo().Assembly;
            // The resource name is built from the level number, so level 4 reads
            // GuessTheAnime.Assets.Data.level4.json; a missing resource gives a null stream, which
            // StreamReader rejects with ArgumentNullException.
            string resourceName = "GuessTheAnime.Assets.Data.level" + levelNr + ".json";

            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            using (var reader = new StreamReader(stream))
            {
                string text = reader.ReadToEnd();
                AllAnime = JsonConvert.DeserializeObject<List<Anime>>(text);
                foreach (var anime in AllAnime)
                {
                    var titles = new List<string>();
                    titles.Add(anime.Title1);
                    titles.Add(anime.Title2);
                    titles.Add(anime.Title3);
                    // Randomizes the order of the three options for each run; answers are checked
                    // against Title, not against a position.
                    titles.Shuffle();
                    anime.Title1 = titles[0];
                    anime.Title2 = titles[1];
                    anime.Title3 = titles[2];

                }
               
                // Null if the file holds an empty list.
                SelectedAnime = AllAnime.FirstOrDefault();
                return;
            };
        }


        /// <summary>
        /// navigation must be the NavigationPage hosting the quiz, because Result is pushed and a
        /// page is removed through it.
        /// </summary>
        public async Task<bool> ProcessAnswer(string answer, NavigationPage navigation)
        {
            // Waits 1.5 seconds, then restores every color property to the field defaults.
            await Task.Delay(1500);
            BorderColor1 = Color.FromHex("#dcc6e7");
            BorderColor2 = Color.FromHex("#dcc6e7");
            BorderColor3 = Color.FromHex("#dcc6e7");
            ColorText1 = Color.FromHex("#e3f2fd");
            ColorText2 = Color.FromHex("#e3f2fd");
            ColorText3 = Color.FromHex("#e3f2fd");
            ColorLight1 = Color.FromHex("#f06292");
            ColorLight2 = Color.FromHex("#f06292");
            ColorLight3 = Color.FromHex("#f06292");
            ColorDark1 = Color.FromHex("#311b92");
            ColorDark2 = Color.FromHex("#311b92");
            ColorDark3 = Color.FromHex("#311b92");



            // Exact, case-sensitive string comparison against the answer title.
            if (SelectedAnime.Title == answer)
                Correct++;

            // IndexOf finds the entry by reference; answering the 10th of 10 gives nextIndex 10,
            // which equals Count and ends the level.
            var nextIndex = AllAnime.IndexOf(SelectedAnime) + 1;
            SelectedAnimeIndex = nextIndex + 1;
            if (nextIndex == AllAnime.Count)
            {
                // Snapshot of the stack taken before the push; its last element is the page that
                // was on top before Result was pushed.
                List<Page> existingPages = navigation.Navigation.NavigationStack.ToList();
                await navigation.PushAsync(new Result(Correct, LevelNr), false);
                foreach (var page in existingPages)
                {
                    // Only that former top page is removed, so going back from Result skips it
                    // while earlier pages stay.
                    if (page == existingPages[existingPages.Count - 1])
                    {
                        navigation.Navigation.RemovePage(page);
                    }
                }
            }
            else
            {
                SelectedAnime = AllAnime[nextIndex];
            }
            // Always true; the return value carries no outcome.
            return true;
        }
    }
}
