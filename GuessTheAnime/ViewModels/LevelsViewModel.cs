/*
 * Builds the list of level tiles from stored settings. For every level up to Settings.NrLevels it
 * takes the last and best scores. It marks a level unlocked when its number is at most the stored
 * last unlocked level. The constructor and Reload both rebuild the list, so Reload picks up scores
 * saved since.
 */
using GuessTheAnime.Helpers;
using GuessTheAnime.Models;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GuessTheAnime.ViewModels
{
    public class LevelsViewModel : BaseViewModel
    {
        public List<LevelInfo> AllLevelInfos { get { return allLevelInfos; } set { allLevelInfos = value; OnPropertyChanged("AllLevelInfos"); } }
        List<LevelInfo> allLevelInfos;

        public LevelInfo SelectedLevelInfo { get { return selectedLevelInfo; } set { selectedLevelInfo = value; OnPropertyChanged("SelectedLevelInfo"); } }
        LevelInfo selectedLevelInfo;

        /// <summary>
        /// Parsed from settings on every read, including each pass of the loop.
        /// </summary>
        public int LastUnlockedLevel
        {
            get
            {
                return int.Parse(Settings.LastUnlockedLevel);
            }
        }

        public LevelsViewModel()
        {
            Initialize();
        }

        public void Reload()
        {
            Initialize();
        }
        void Initialize()
        {
            var allLevels = new List<LevelInfo>(); 
            var lastScores = ExtensionMethods.LevelSettingsToArray(Settings.LevelLast);
            var maxScores = ExtensionMethods.LevelSettingsToArray(Settings.LevelMax);
            for (int i = 0; i < Settings.NrLevels; i++)
            {
                var l = new LevelInfo();
                l.ID = i + 1;
                l.Text = "Level " + l.ID;
                // Index i is in range because LevelSettingsToArray pads both lists to NrLevels.
                l.ScoreLast = lastScores[i];
                l.ScoreMax = maxScores[i];
                // With LastUnlockedLevel 3, levels 1 to 3 get the pink unlocked style and all
                // later levels get the locked one.
                if (i + 1 <= LastUnlockedLevel)
                {
                   
                    l.ColorBorder = "#e91e63";
                    l.Lock = "unlocked.png";
                    l.ColorRectangle = Color.FromHex("#e91e63");
                }
                else
                {
                
                    l.ColorBorder = "#9f8baa";
                    l.Lock = "locked.png";
                    l.ColorRectangle = Color.FromHex("#311b92");
                }
                allLevels.Add(l);
            }
            AllLevelInfos = allLevels;
          
            // Raised by hand because the property has no setter to raise it.
            OnPropertyChanged("LastUnlockedLevel");
        }
    }

}
