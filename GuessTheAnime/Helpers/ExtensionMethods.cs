/*
 * Helpers for shuffling lists and for the dash-separated per-level score strings kept in Settings.
 * LevelSettingsToArray parses a stored string into a list padded to Settings.NrLevels. Callers
 * change entries, and the ArrayToLevelSettings methods write the list back. Resetlevels runs that
 * round trip to zero every score.
 */
using System;
using System.Collections.Generic;

namespace GuessTheAnime.Helpers
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// One generator shared by every Shuffle call.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// Shuffles the list in place with Fisher–Yates: for each n from the end, it swaps slot n
        /// with a random slot k in 0..n.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = random.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        public static List<int> LevelSettingsToArray(this string level)
        {
            // RemoveEmptyEntries drops the empty piece after the trailing dash, so "3-7-" yields 3
            // and 7; a non-numeric piece makes int.Parse throw.
            string[] lvs = level.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            var result = new List<int>();
            foreach (var lv in lvs)
            {
                result.Add(int.Parse(lv));
            }
            // Pads with zeros up to NrLevels so callers can index any level; a longer list is left
            // as is.
            for (int i = result.Count; i < Settings.NrLevels; i++)
            {
                result.Add(0);
            }
            return result;
        }
        public static void ArrayToLevelSettingsMax(List<int> lv)
        {
            string setting = string.Empty;
            for (int i = 0; i < lv.Count; i++)
            {
                setting += lv[i] + "-";
            }
            Settings.LevelMax = setting;
        }
        public static void ArrayToLevelSettingsLast(List<int> lv)
        {
            string setting = string.Empty;
            for (int i = 0; i < lv.Count; i++)
            {
                setting += lv[i] + "-";
            }
            Settings.LevelLast = setting;
        }
        /// <summary>
        /// Sets the unlocked level back to "1" and rewrites both score strings as NrLevels zeros,
        /// such as "0-0-0-".
        /// </summary>
        public static void Resetlevels()
        {
            Settings.LastUnlockedLevel = "1";
            var lastscores = ExtensionMethods.LevelSettingsToArray(Settings.LevelLast);
            for (int i = 0; i < lastscores.Count; i++)
            {
                lastscores[i] = 0;
            }
            ExtensionMethods.ArrayToLevelSettingsLast(lastscores);

            var maxscores = ExtensionMethods.LevelSettingsToArray(Settings.LevelMax);
            for (int i = 0; i < maxscores.Count; i++)
            {
                maxscores[i] = 0;
            }
            ExtensionMethods.ArrayToLevelSettingsMax(maxscores);




        }
    }

}
