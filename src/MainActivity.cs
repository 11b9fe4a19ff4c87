/*
 * Full-screen viewer for one category of quote images. The incoming intent picks a resource array
 * by its "type" extra and a start index by its "id2" extra, and Glide loads that image into a
 * zoomable PhotoView. A separate action menu steps forward and back through the array, shares the
 * current image or saves it to the gallery. The current index is kept as text in a TextView, and
 * every click reads it back from there. Every action click is counted, and each eighth one reloads
 * a Facebook interstitial that is shown as soon as it loads, with a StartApp overlay shown if it
 * fails. Drawer and options menu selections are passed to CommonFunctions.
 */
using System;

using Android.App;
using Android.Widget;
using Android.OS;
using Android.Support.V7.App;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using ImageViews.Photo;
using Android.Support.V7.Widget;
using Android.Graphics;
using Com.Bumptech.Glide;
using Java.IO;
using Environment = Android.OS.Environment;
using Android.Provider;
using Android.Content.Res;
using Android.Net;
using Com.Facebook.Ads;
using Android.Content;
using Com.Startapp.Android.Publish.AdsCommon;
using App;

namespace App2
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar")]
    public partial class MainActivity : AppCompatActivity, NavigationView.IOnNavigationItemSelectedListener, IInterstitialAdListener
    {
        /// <summary>
        /// Loaded once in OnCreate and again on every eighth action click; OnAdLoaded shows it as
        /// soon as a load finishes.
        /// </summary>
        InterstitialAd interstitialAd;
        AdView adView;

        /// <summary>
        /// Fallback ad, shown only from OnError when the interstitial fails to load.
        /// </summary>
        StartAppAd ad;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            
            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            // The toggle draws the drawer icon on the toolbar and keeps it in step with the
            // drawer; SyncState matches the icon to the drawer's current open or closed state.
            ActionBarDrawerToggle toggle = new ActionBarDrawerToggle(this, drawer, toolbar, Resource.String.navigation_drawer_open, Resource.String.navigation_drawer_close);
            drawer.AddDrawerListener(toggle);
            toggle.SyncState();

            var actionMenuView = FindViewById<Android.Support.V7.Widget.ActionMenuView>(Resource.Id.actionMenuView);
            PhotoView imageView = FindViewById<PhotoView>(Resource.Id.photo);

            IMenu myMenu = actionMenuView.Menu;
            // The image actions live in an ActionMenuView inside the layout, not in the app bar
            // menu filled by OnCreateOptionsMenu, so their clicks reach the MenuItemClick handler
            // below rather than OnOptionsItemSelected.
            MenuInflater.Inflate(Resource.Menu.third, myMenu);

            TypedArray imgs = null;
            // A missing or unrecognised type falls through to the joel array, so imgs is always
            // set after this chain.
            string passedVal = Intent.GetStringExtra("type");
            if (passedVal == "joel")
            {
                imgs = Resources.ObtainTypedArray(Resource.Array.joel);
            }
            else if (passedVal == "michael")
            {
                imgs = Resources.ObtainTypedArray(Resource.Array.michael);
            }
            else if (passedVal == "positive")
            {
                imgs = Resources.ObtainTypedArray(Resource.Array.positive);
            }
            else if (passedVal == "encouraging")
            {
                imgs = Resources.ObtainTypedArray(Resource.Array.encouraging);
            }
            else if (passedVal == "deep")
            {
                imgs = Resources.ObtainTypedArray(Resource.Array.deep);
            }
            else if (passedVal == "focus")
            {
                imgs = Resources.ObtainTypedArray(Resource.Array.focus);
            }
            else
            {
                imgs = Resources.ObtainTypedArray(Resource.Array.joel);
            }
          
            var hfval = FindViewById<TextView>(Resource.Id.hfval);
            hfval.Text = Intent.GetStringExtra("id2");
            // The start index arrives as text such as "Image#3", which gives 3. After the first
            // Forward or Back the TextView holds a bare number such as "4", and the same Replace
            // leaves that unchanged.
            int i = Convert.ToInt32(hfval.Text.Replace("Image#", ""));

            interstitialAd = new InterstitialAd(this, "YOUR_FACEBOOK_PLACEMENT_ID");
            interstitialAd.SetAdListener(this);
            interstitialAd.LoadAd();

            // Captured by the click handler's closure, so the count carries across clicks for the
            // life of the activity.
            int interval = 0;
            StartAppSDK.Init(this, "YOUR_STARTAPP_APP_ID", false);
            ad = new StartAppAd(this);
            // Automatic StartApp interstitials are turned off, so a StartApp ad appears only
            // through the explicit call in OnError.
            StartAppAd.DisableAutoInterstitial();

            // The -1 is the value GetResourceId returns when index i has no resource.
            Glide.With(this).Load(imgs.GetResourceId(i, -1)).Into(imageView);

            actionMenuView.MenuItemClick += (sender, e) =>
            {

                interval = interval + 1;
                // The index is re-read from the TextView on every click, because Forward and Back
                // update the TextView, not i.
                i = Convert.ToInt32(hfval.Text.Replace("Image#", ""));
                if (e.Item.TitleFormatted.ToString() == "Forward")
                {
                    // r is the last valid index. With 10 images, Forward from index 8 shows 9, and
                    // from 9 it does nothing; Back stops at 0 in the same way.
                    var r = imgs.Length() - 1;
                    if (i < r)
                    {
                        hfval.Text = (i + 1).ToString();
                        Glide.With(this).Load(imgs.GetResourceId(i + 1, -1)).Into(imageView);
                    }
                }
                else if (e.Item.TitleFormatted.ToString() == "Back")
                {
                    if (i != 0)
                    {
                        hfval.Text = (i - 1).ToString();
                        Glide.With(this).Load(imgs.GetResourceId(i - 1, -1)).Into(imageView);
                    }
                }
                else if (e.Item.TitleFormatted.ToString() == "Share")
                {
                    // CheckDir runs before the permission check and ignores any exception it hits.
                    CheckDir();
                    if (Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                    {
                        // On Android 6.0 and later, write access is checked at runtime. If it is
                        // missing, this click only requests it (request code 1 here, 2 for Save),
                        // and nothing is shared on this click.
                        if (CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
                        {
                            RequestPermissions(new String[] { Android.Manifest.Permission.WriteExternalStorage }, 1);
                        }
                        else
                        {
                            ShareQuote(imgs, i);
                        }
                    }
                    else
                    {
                        ShareQuote(imgs, i);
                    }
                }
                else if (e.Item.TitleFormatted.ToString() == "Save")
                {
                    CheckDir();
                    if (Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                    {
                        if (CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
                        {
                            RequestPermissions(new String[] { Android.Manifest.Permission.WriteExternalStorage }, 2);
                        }
                        else
                        {
                            SaveImage(imgs, i);
                        }
                    }
                    else
                    {
                        SaveImage(imgs, i);
                    }
                }
                // Runs after every action click, including clicks that changed nothing, such as
                // Forward on the last image.
                CheckInterval(interval);
            };

            NavigationView navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            navigationView.SetNavigationItemSelectedListener(this);
        }

        private void CheckInterval(int interval)
        {
            // interval starts at 0 and is incremented before this call, so loads happen on the
            // 8th, 16th, 24th click and so on.
            if (interval % 8 == 0)
            {
                interstitialAd.LoadAd();
            }
        }

        private void SaveImage(TypedArray imgs, int i)
        {
            // The bitmap is decoded from the app's resources at full size and inserted into the
            // device image store through MediaStore.
            var bitmap = BitmapFactory.DecodeResource(Resources, imgs.GetResourceId(i, -1));
            // The current local time is used as the title of the gallery entry. The toast shows only
            // if the insert returned a path.
            string path = MediaStore.Images.Media.InsertImage(ContentResolver, bitmap, DateTime.Now.ToString(), null);
            if (path != null)
            {
                Toast.MakeText(this, "Image is saved successfully. Thank you.", ToastLength.Long).Show();
            }
        }

        private void ShareQuote(TypedArray imgs, int i)
        {
            Bitmap myBitmap = BitmapFactory.DecodeResource(Resources, imgs.GetResourceId(i, -1));
            // Sharing also inserts the image into the gallery, because the returned path is the
            // URI passed as the share stream; a null result ends the share without any message.
            string path = MediaStore.Images.Media.InsertImage(ContentResolver, myBitmap, DateTime.Now.ToString(), null);
            if (path == null)
            {
                return;
            }
            Android.Net.Uri imageUri = Android.Net.Uri.Parse(path);
            Intent myIntent = new Intent(Intent.ActionSend);
            myIntent.SetType("image/*");
            myIntent.PutExtra(Intent.ExtraStream, imageUri);
            // CreateChooser shows the system app picker with the given title instead of opening a
            // default share target.
            StartActivity(Intent.CreateChooser(myIntent, "Share Image using"));
        }

        private void CheckDir()
        {
            try
            {
                // Creates DCIM and then DCIM/Camera under external storage, one level at a time,
                // because Mkdir creates only the last folder in a path.
                File storage = new File(Environment.ExternalStorageDirectory.AbsolutePath + File.Separator + "DCIM");
                if (!storage.Exists())
                {
                    storage.Mkdir();
                }
                storage = new File(
                        Environment.ExternalStorageDirectory.AbsolutePath + File.Separator + "DCIM" + File.Separator + "Camera");
                if (!storage.Exists())
                {
                    storage.Mkdir();
                }
            }
            catch { }

        }


        public override void OnBackPressed()
        {
            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            // Back closes an open drawer first; only when the drawer is closed does it leave the
            // activity.
            if (drawer.IsDrawerOpen(GravityCompat.Start))
            {
                drawer.CloseDrawer(GravityCompat.Start);
            }
            else
            {
                base.OnBackPressed();

            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.second, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // CommonFunctions returns true for any id, so this override always reports the item as
            // handled.
            return CommonFunctions.OptionsItemSelected(item.ItemId, this);
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {
            // CommonFunctions adds the category extra and starts SecondActivity, or handles
            // Privacy Policy and Exit itself without starting it.
            var intent = new Intent(this, typeof(App.SecondActivity));

            CommonFunctions.NavigationItemSelected(this, intent, item.TitleFormatted.ToString(), this);
            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            // The drawer is closed after every selection, whichever branch CommonFunctions took.
            drawer.CloseDrawer(GravityCompat.Start);
            return true;
        }

        protected override void OnDestroy()
        {
            // adView is destroyed only if one exists, before the base class tears the activity
            // down.
            if (adView != null)
            {
                adView.Destroy();
            }

            base.OnDestroy();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }


        public void OnInterstitialActivityDestroyed()
        {
            
        }

        public void OnInterstitialDismissed(Com.Facebook.Ads.IAd p0)
        {
            // ShowBanner is called each time the interstitial is closed.
            ShowBanner();
        }

        public void OnInterstitialDisplayed(Com.Facebook.Ads.IAd p0)
        {
           
        }

        public void OnAdClicked(Com.Facebook.Ads.IAd p0)
        {
                     
        }

        public void OnAdLoaded(Com.Facebook.Ads.IAd p0)
        {
            // Every load that finishes is shown at once, including the one started in OnCreate, so
            // an interstitial can appear as soon as the viewer opens.
            if (interstitialAd != null)
            {
                interstitialAd.Show();
            }
        }

        public void OnError(Com.Facebook.Ads.IAd p0, AdError p1)
        {
            // On any interstitial error, the StartApp overlay ad is loaded and shown in its place.
            ad.LoadAd(StartAppAd.AdMode.Overlay);
            ad.ShowAd();

        }

        public void OnLoggingImpression(Com.Facebook.Ads.IAd p0)
        {
          
        }

    }
}
