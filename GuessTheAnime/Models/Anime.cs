/*
 * A deserialized quiz entry: the answer title, three option titles, three character fields, and
 * the last and best correct counts.
 */
namespace GuessTheAnime.Models
{
    public class Anime
    {
        public int ID { get; set; }
        string title;
        public string Title { get { return title; }
            // Also copies the value into Title3.
            set { title = value; this.Title3 = value; }
        }
        public string Title1 { get; set; }
        public string Title2 { get; set; }
        public string Title3 { get; set; }
        public string Character1 { get; set; }
        public string Character2 { get; set; }
        public string Character3 { get; set; }
        public int MaxCorrect { get; set; }
         public int LastCorrect { get; set; }


    }

}
