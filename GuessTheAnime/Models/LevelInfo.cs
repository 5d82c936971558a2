/*
 * Display data for one tile in the level list, filled by LevelsViewModel with scores, a lock image
 * and colors.
 */
using Xamarin.Forms;

namespace GuessTheAnime.Models
{
    public class LevelInfo
    {
        public int ID { get; set; }

        public string Text { get; set; }

        public int ScoreLast { get; set; }

        public int ScoreMax { get; set; }

        public string ColorBorder { get; set; }

        public string Lock { get; set; }
        public Color ColorRectangle { get; set; }

    }
}
