/*
 * Declares a content view whose constructor sets nothing and which has no content.
 */
using Xamarin.Forms;

namespace GuessTheAnime.Controls
{
    public class AdMobView : ContentView
    {
        public AdMobView()
        {
        }
    }
}
