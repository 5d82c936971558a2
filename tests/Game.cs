using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using GuessTheAnime.Helpers;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GuessTheAnime.Tests
{
    /// <summary>
    /// Starts the game as the phone does (the launcher, MainActivity, Forms.Init, new App()) and
    /// types lines into its screen. The saved settings go to a folder of the tests' own.
    /// </summary>
    static class Game
    {
        [ModuleInitializer]
        internal static void KeepSettingsApart()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "GuessTheAnime.Tests"));
        }

        public static Page Top => ((NavigationPage)Application.Current.MainPage).CurrentPage;
        public static IReadOnlyList<Page> Stack => Application.Current.MainPage.Navigation.NavigationStack;

        public static void Save(string lastUnlocked, string levelMax = "", string levelLast = "", string update = "0")
        {
            Settings.LastUnlockedLevel = lastUnlocked;
            Settings.LevelMax = levelMax;
            Settings.LevelLast = levelLast;
            Settings.UpdateLastUnlockedLevel = update;
        }

        /// <summary>
        /// The lines are read one at a time on the game's UI thread, so an iterator can look at
        /// the game before it types its next line.
        /// </summary>
        public static string Play(params string[] lines) => Play((IEnumerable<string>)lines);

        /// <summary>
        /// Pushes the page as the game pushes it (not animated) once the start page shows, then
        /// types the lines.
        /// </summary>
        public static string Play(Func<Page> page, params string[] lines) => Play(Push(page).Concat(lines));

        static IEnumerable<string> Push(Func<Page> page)
        {
            ((NavigationPage)Application.Current.MainPage).PushAsync(page(), false);
            yield return "";
        }

        public static string Play(IEnumerable<string> lines)
        {
            var output = new StringWriter();
            using (var typed = lines.GetEnumerator())
            {
                Launcher.Run(new Typing(typed), output);
            }
            return output.ToString();
        }

        class Typing : TextReader
        {
            readonly IEnumerator<string> lines;
            public Typing(IEnumerator<string> lines) { this.lines = lines; }
            public override string ReadLine() => lines.MoveNext() ? lines.Current : null;
        }
    }
}
