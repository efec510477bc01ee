// Stand-in for the banner and interstitial ad service (GoogleMobileAds.Api): LoadAd marks the ad
// loaded; showing an interstitial writes to the log and unloads it.
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// Ignores the id, where the real builder adds it so that device is served test ads.
            /// </summary>
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        string adUnitId;
        AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        // A loaded banner stays on screen until destroyed.
        public void LoadAd(AdRequest request)
        {
            UnityEngine.Debug.Log("Banner ad " + adUnitId + " loaded at " + position);
        }

        /// <summary>
        /// Does nothing here; the real call removes the banner.
        /// </summary>
        public void Destroy()
        {
        }
    }

    public class InterstitialAd
    {
        string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            UnityEngine.Debug.Log("Interstitial ad shown: " + adUnitId);
            loaded = false;
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
