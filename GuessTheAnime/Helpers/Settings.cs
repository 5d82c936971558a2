/*
 * Static accessors over the cross-platform settings store from CrossSettings.Current. Each
 * property reads its key with a default and writes through AddOrUpdateValue, so the values persist
 * between runs. Per-level scores are held as dash-separated strings and the unlocked level as a
 * numeric string. NrLevels is a plain field and is not stored.
 */
using System.Collections.Generic;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace GuessTheAnime.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Fetched on every access rather than cached.
        /// </summary>
        static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }
        
        #region Setting Constants

       

        public static string Category
        {
            get
            {
                return AppSettings.GetValueOrDefault("Category", "Commands");
            }
            set
            {
                AppSettings.AddOrUpdateValue("Category", value);
            }
        }

        /// <summary>
        /// The length every parsed score list is padded to, and the number of tiles the level list
        /// builds.
        /// </summary>
        public static int NrLevels = 99;

        public static string LevelLast
        {
            get
            {
                // Empty by default, which parses to NrLevels zeros.
                return AppSettings.GetValueOrDefault("LevelLast", "");
            }
            set
            {
                AppSettings.AddOrUpdateValue("LevelLast", value);
            }
        }
        public static string LevelMax
        {
            get
            {
                return AppSettings.GetValueOrDefault("LevelMax", "");
            }
            set
            {
                AppSettings.AddOrUpdateValue("LevelMax", value);
            }
        }

        public static string LastUnlockedLevel
        {
            get
            {
                // Stored as text, but LevelsViewModel parses it with int.Parse, so it must stay
                // numeric.
                return AppSettings.GetValueOrDefault("LastUnlockedLevel", "1");
            }
            set
            {
                AppSettings.AddOrUpdateValue("LastUnlockedLevel", value);
            }
        }
        public static string UpdateLastUnlockedLevel
        {
            get
            {
                return AppSettings.GetValueOrDefault("UpdateLastUnlockedLevel", "1");
            }
            set
            {
                AppSettings.AddOrUpdateValue("UpdateLastUnlockedLevel", value);
            }
        }

        #endregion


    }
}
