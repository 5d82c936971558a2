// Stand-in for Google's ad service (Android.Gms.Ads), which is not rebuilt here: an AdView that
// "loads" its ad at once and tells its listener, so that the renderer's code runs.
namespace Android.Gms.Ads
{
    public class AdSize
    {
        readonly string name;
        AdSize(string name) { this.name = name; }
        public static AdSize SmartBanner { get; } = new AdSize("SmartBanner");
        public override string ToString() => name;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdListener
    {
        public virtual void OnAdLoaded() { }
    }

    public class AdView
    {
        public AdView(Android.Content.Context context) { }
        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request) => AdListener?.OnAdLoaded();

        public override string ToString() => "ad " + AdUnitId + " " + AdSize;
    }
}
