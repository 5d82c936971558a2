/*
 * Relays the Google Ads SDK ad-loaded callback as a C# event, then runs the base listener's
 * handling.
 */
using Android.Gms.Ads;

namespace GuessTheAnime.Droid.Renderers
{
    public class AdMobListener : AdListener
    {
        public delegate void AdLoadedEvent();
        public event AdLoadedEvent AdLoaded;

        public override void OnAdLoaded()
        {
            AdLoaded?.Invoke();
            base.OnAdLoaded();
        }
    }
}
