/*
 * Lets three activities share one way to show a banner ad. Each activity keeps its AdView in its
 * own field, passes it through Banner.Show and stores back what it returns, so later calls reuse
 * that banner instead of making a new one.
 */
using Android.App;
using Android.Widget;
using Com.Facebook.Ads;

namespace App2
{
    public partial class App
    {
        public partial class SecondActivity
        {
            void ShowBanner()
            {
                adView = Banner.Show(this, adView);
            }
        }
    }

    public partial class ThirdActivity
    {
        void ShowBanner()
        {
            adView = Banner.Show(this, adView);
        }
    }

    public partial class MainActivity
    {
        void ShowBanner()
        {
            adView = Banner.Show(this, adView);
        }
    }

    static class Banner
    {
        /// <summary>
        /// Puts the activity's banner, made here when it has none, into the screen's banner
        /// container once, and loads it.
        /// </summary>
        internal static AdView Show(Activity activity, AdView adView)
        {
            if (adView == null)
            {
                adView = new AdView(activity, "YOUR_PLACEMENT_ID", AdSize.BannerHeight50);
            }
            // On a second call Parent is already set, so the banner is loaded again but never
            // added twice.
            if (adView.Parent == null)
            {
                activity.FindViewById<LinearLayout>(Resource.Id.banner).AddView(adView);
            }
            adView.LoadAd();
            return adView;
        }
    }
}
