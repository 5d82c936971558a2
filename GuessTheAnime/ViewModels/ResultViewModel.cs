/*
 * Scores a finished level and saves it. The constructor picks the message and the smiley from the
 * correct count. It then writes that count as the level's last score and raises the best score if
 * it was beaten, both into Settings.
 */
using GuessTheAnime.Helpers;

namespace GuessTheAnime.ViewModels
{
    public class ResultViewModel : BaseViewModel
    {
        public int Correct { get { return correct; } set { correct = value; OnPropertyChanged("Correct"); } }
        int correct;
        public int Level { get { return level; } set { level = value; OnPropertyChanged("Level"); } }
        /// <summary>
        /// For level 99 it returns just "99"; otherwise it returns the next label, so level 4 gives
        /// "Level 5".
        /// </summary>
        public string LevelNext
        {
            get
            {
                if (level == 99)
                    return "99";
                else
                    return "Level " + (level + 1);
            }
        }
        int level;

        public string MessageTitle { get { return messageTitle; } set { messageTitle = value; OnPropertyChanged("MessageTitle"); } }
        string messageTitle;
        public string MessageScore { get { return messageScore; } set { messageScore = value; OnPropertyChanged("MessageScore"); } }
        string messageScore;

        public string SmileyImagePath { get { return smileyImagePath; } set { smileyImagePath = value; OnPropertyChanged("SmileyImagePath"); } }
        string smileyImagePath;

        public ResultViewModel(int correct, int levelNr)
        {
            Level = levelNr;
            Correct = correct;
            var lastScores = ExtensionMethods.LevelSettingsToArray(Settings.LevelLast);
            var maxScores = ExtensionMethods.LevelSettingsToArray(Settings.LevelMax);
            MessageScore = "You have " + correct + " correct answers";
            // Seven or more counts as passing; exactly 10 shows the top smiley, and 7 to 9 show
            // the ordinary one.
            if (correct >= 7)
            {
                MessageTitle = "Yay!";
                MessageScore = "You've answered correctly " + correct + " out of 10 animes and have unlocked the next level.";
                if (correct == 10)
                {
                    SmileyImagePath = "smileymax.png";
                }
                else
                {
                    SmileyImagePath = "smileyok.png";
                }
            }
            else
            {
                MessageScore = "You need to answer correctly at least 7 out of 10 Questions in order to unlock the next level.";
                MessageTitle = "Awww :(";
                SmileyImagePath = "smileylost.png";
            }
            // levelNr is one-based, so it must be at least 1 or the indexing throws.
            lastScores[levelNr - 1] = correct;
            // A stored best of 6 with 8 correct saves a best of 8; a later run of 5 saves a last
            // score of 5 and keeps the best at 8.
            if (maxScores[levelNr - 1] < correct)
            {
                maxScores[levelNr - 1] = correct;
            }
            // Writing both lists back rewrites every entry, including the padding zeros.
            ExtensionMethods.ArrayToLevelSettingsMax(maxScores);
            ExtensionMethods.ArrayToLevelSettingsLast(lastScores);

        }
    }
}
