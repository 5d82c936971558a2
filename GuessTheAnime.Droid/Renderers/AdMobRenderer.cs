/*
 * Shows the shared AdMobView as a native Android smart-banner ad. When no native control exists
 * yet, it builds the banner, attaches an AdMobListener that sets the element's height once an ad
 * loads, requests an ad and installs the banner as the control.
 */
using Android.Gms.Ads;
using Android.Widget;
using GuessTheAnime.Controls;
using GuessTheAnime.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Acr.DeviceInfo.DeviceInfo;

[assembly: ExportRenderer(typeof(AdMobView), typeof(AdMobRenderer))]
namespace GuessTheAnime.Droid.Renderers
{
    public class AdMobRenderer: ViewRenderer<AdMobView, AdView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<AdMobView> e)
        {
            base.OnElementChanged(e);
            // SetNativeControl fills Control, so later element changes skip building and loading
            // another banner.
            if (Control == null)
            {
                var adView = new AdView(Forms.Context)
                {
                    AdSize = AdSize.SmartBanner,
                    AdUnitId = "YOUR_AD_UNIT_ID"
                };

                var adParams = new AdRequest.Builder();
                var adListener = new AdMobListener();
                adListener.AdLoaded += () =>
                {
                    e.NewElement.HeightRequest = GetHeightRequest();
                };

                adView.AdListener = adListener;
                adView.LoadAd(adParams.Build());

                SetNativeControl(adView);
            }
        }

        /// <summary>
        /// Picks the banner height by screen-height tier: for example, 640 passes the 400 check and
        /// returns 50, and anything above 720 gets 90.
        /// </summary>
        private double GetHeightRequest()
        {
            var height = Hardware.ScreenHeight;

            if (height <= 400)
            {
                return 32;
            }
            else if (height <= 720)
            {
                return 50;
            }

            return 90;
        }
    }
}
