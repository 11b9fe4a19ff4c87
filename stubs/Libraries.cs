// Stand-in for the libraries the app binds: the Android support libraries (v4, v7, design), Glide,
// PhotoView, and the ad services Facebook Audience Network and StartApp, which are not rebuilt: each
// ad says on the device what it does, with no network.
using System;
using Android.App;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.Widget
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
    }

    public class DrawerLayout : ViewGroup
    {
        public interface IDrawerListener
        {
        }

        bool open;

        /// <summary>
        /// The listener is dropped, so opening or closing never notifies it; Android's DrawerLayout
        /// calls its listeners on each change.
        /// </summary>
        public void AddDrawerListener(IDrawerListener listener)
        {
        }

        /// <summary>
        /// One flag serves every gravity and opening is instant; the real drawer animates and
        /// tracks each side separately.
        /// </summary>
        public bool IsDrawerOpen(int gravity) => open;

        public void OpenDrawer(int gravity) => open = true;

        public void CloseDrawer(int gravity) => open = false;
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Activity
    {
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Toolbar toolbar)
        {
            toolbar.Title = Title;
            SupportActionBar = new ActionBar();
        }
    }

    public class ActionBar
    {
        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }
    }

    // Draws the toolbar's drawer icon on a phone; nothing to draw here.
    public class ActionBarDrawerToggle : DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
        }

        public void SyncState()
        {
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public string Title { get; set; }
    }

    public class CardView : ViewGroup
    {
    }

    public class ActionMenuView : ViewGroup
    {
        public class MenuItemClickEventArgs : EventArgs
        {
            public IMenuItem Item { get; init; }
        }

        public IMenu Menu { get; } = new Menu();
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public void PerformClick(IMenuItem item) => MenuItemClick?.Invoke(this, new MenuItemClickEventArgs { Item = item });
    }

    /// <summary>With an adapter and a layout manager, holds a bound holder's view for every position.</summary>
    public class RecyclerView : ViewGroup
    {
        public abstract class Adapter
        {
            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);
        }

        public class ViewHolder
        {
            public View ItemView { get; }

            public ViewHolder(View itemView)
            {
                ItemView = itemView;
            }
        }

        public class LayoutManager
        {
        }

        Adapter adapter;
        LayoutManager layout;

        public void SetAdapter(Adapter adapter)
        {
            this.adapter = adapter;
            Fill();
        }

        public void SetLayoutManager(LayoutManager layout)
        {
            this.layout = layout;
            Fill();
        }

        void Fill()
        {
            Children.Clear();
            // Every position gets its own holder at once, with view type 0; RecyclerView creates
            // holders only for visible items during layout and asks the adapter for each item's
            // view type.
            for (int position = 0; adapter != null && layout != null && position < adapter.ItemCount; position++)
            {
                var holder = adapter.OnCreateViewHolder(this, 0);
                adapter.OnBindViewHolder(holder, position);
                AddView(holder.ItemView);
            }
        }
    }

    public class GridLayoutManager : RecyclerView.LayoutManager
    {
        /// <summary>
        /// The span count is ignored; items stay plain children in order.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount)
        {
        }
    }
}

namespace Android.Support.Design.Widget
{
    public class NavigationView : ViewGroup
    {
        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }

        public IMenu Menu { get; } = new Menu();
        public IOnNavigationItemSelectedListener Listener { get; private set; }

        public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => Listener = listener;
    }
}

namespace Com.Bumptech.Glide
{
    public class Glide
    {
        int id;

        public static Glide With(Context context) => new Glide();

        public Glide Load(int resourceId)
        {
            id = resourceId;
            return this;
        }

        /// <summary>
        /// Sets the resource id at once; Glide loads the image asynchronously.
        /// </summary>
        public void Into(ImageView view) => view.ImageResource = id;
    }
}

namespace ImageViews.Photo
{
    public class PhotoView : ImageView
    {
    }
}

namespace Com.Facebook.Ads
{
    public interface IAd
    {
    }

    public class AdError
    {
    }

    public class AdSize
    {
        public static readonly AdSize BannerHeight50 = new AdSize();
    }

    public interface IInterstitialAdListener
    {
        void OnAdLoaded(IAd p0);

        void OnError(IAd p0, AdError p1);

        void OnInterstitialDisplayed(IAd p0);

        void OnInterstitialDismissed(IAd p0);
    }

    public class AdView : View, IAd
    {
        readonly string placementId;

        public AdView(Context context, string placementId, AdSize adSize)
        {
            Context = context;
            this.placementId = placementId;
        }

        public void LoadAd() => Device.Say($"banner {placementId} loaded in {Context.GetType().Name}");

        public void Destroy()
        {
        }
    }

    /// <summary>A load reports back on the main loop, an error where the device has no fill; Show displays it and the user closes it.</summary>
    public class InterstitialAd : IAd
    {
        readonly string placementId;
        IInterstitialAdListener listener;

        public InterstitialAd(Context context, string placementId)
        {
            this.placementId = placementId;
        }

        public void SetAdListener(IInterstitialAdListener adListener) => listener = adListener;

        public void LoadAd() => Device.Post(() =>
        {
            Device.Say($"interstitial {placementId} " + (Device.NoFill ? "failed: no fill" : "loaded"));
            if (Device.NoFill)
            {
                listener.OnError(this, new AdError());
            }
            else
            {
                listener.OnAdLoaded(this);
            }
        });

        public void Show() => Device.Post(() =>
        {
            Device.Say("interstitial shown");
            listener.OnInterstitialDisplayed(this);
            Device.Say("interstitial closed");
            listener.OnInterstitialDismissed(this);
        });
    }
}

namespace Com.Startapp.Android.Publish.AdsCommon
{
    public static class StartAppSDK
    {
        public static void Init(Context context, string appId, bool returnAdsEnabled) => Device.Say("startapp init " + appId);
    }

    public class StartAppAd
    {
        public enum AdMode
        {
            Overlay
        }

        public StartAppAd(Context context)
        {
        }

        public static void DisableAutoInterstitial()
        {
        }

        public void LoadAd(AdMode mode) => Device.Say("startapp load " + mode);

        public void ShowAd() => Device.Say("startapp ad shown");
    }
}
