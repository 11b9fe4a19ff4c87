/*
 * Builds two screens and the image grid that links them. ThirdActivity is the launcher: it wires
 * six cards to one click handler, which starts SecondActivity with a "type" extra naming an image
 * category. SecondActivity passes that extra to RecyclerAdapter, which picks an image array from
 * resources by the type and shows it in a three-column grid, loading each image through Glide.
 * Tapping a cell makes RecyclerHolder start MainActivity with the cell's label and category. Both
 * activities set up the same toolbar and navigation drawer and send drawer and menu choices to
 * CommonFunctions.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Content.PM;
using Com.Bumptech.Glide;
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Content.Res;
using Java.Lang;
using Uri = Android.Net.Uri;
using Java.IO;
using Environment = Android.OS.Environment;
using Com.Facebook.Ads;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace App2
{
	public partial class App
	{
		public App()
		{
			
		}

		[Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
		public partial class SecondActivity : AppCompatActivity, NavigationView.IOnNavigationItemSelectedListener
		{
			AdView adView;
			protected override void OnDestroy()
			{
				// The banner is destroyed before the base teardown runs. The null check skips this
				// step when no banner view exists.
				if(adView!=null)
				{
					adView.Destroy();
				}
	            
				base.OnDestroy();
				// Setting the adapter to null removes the list's reference to the adapter, and the
				// adapter holds this activity as its context.
				var recyclerView = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
				recyclerView.SetAdapter(null);
				System.GC.Collect();

			}
			protected override void OnCreate(Bundle savedInstanceState)
			{
				base.OnCreate(savedInstanceState);
				SetContentView(Resource.Layout.secondactivity);

				var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
				SetSupportActionBar(toolbar);

				var drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
				// The toggle links the toolbar's menu button to the drawer. SyncState sets the
				// button icon to match whether the drawer is open.
				var toggle = new ActionBarDrawerToggle(this, drawerLayout, toolbar, Resource.String.navigation_drawer_open, Resource.String.navigation_drawer_close);
				drawerLayout.AddDrawerListener(toggle);
				toggle.SyncState();
				FindViewById<NavigationView>(Resource.Id.nav_view).SetNavigationItemSelectedListener(this);


				try
				{
					// The extra is null when the starting intent set no "type". RecyclerAdapter
					// then uses its default image array.
					string type = this.Intent.GetStringExtra("type");
					var recyclerView = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
					recyclerView.SetAdapter(new RecyclerAdapter(type, this));
					// Three columns, so for example 10 images make four rows, with one cell in the
					// last row.
					recyclerView.SetLayoutManager(new GridLayoutManager(this, 3));

				
				}
				catch (System.Exception e)
				{
					Toast.MakeText(this, e.Message, ToastLength.Long).Show();



				}
	            
				ShowBanner();
			}

			public override void OnBackPressed()
			{
				var drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
				// Back first closes an open drawer. Otherwise it opens ThirdActivity instead of
				// simply leaving this screen.
				if (drawerLayout.IsDrawerOpen(GravityCompat.Start))
				{
					drawerLayout.CloseDrawer(GravityCompat.Start);
				}
				else
				{
	              
					StartActivity(new Intent(this, typeof(ThirdActivity)));
				}
			}

			public override bool OnCreateOptionsMenu(IMenu menu)
			{
				MenuInflater.Inflate(Resource.Menu.top_app, menu);
				return true;
			}

			public bool OnNavigationItemSelected(IMenuItem item)
			{
				Intent i = new Intent(this, typeof(App.SecondActivity));
				// The drawer item is matched by its displayed title text, not its id, together
				// with an intent already aimed at SecondActivity.
				CommonFunctions.NavigationItemSelected(this, i, item.TitleFormatted.ToString(), this);
				var drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
				drawerLayout.CloseDrawer(GravityCompat.Start);
				// Returning true marks the tapped drawer item as handled and selected.
				return true;
			}

			public override bool OnOptionsItemSelected(IMenuItem item)
			{
				return CommonFunctions.OptionsItemSelected(item.ItemId, this);
			}
		}
	}
	[Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public partial class ThirdActivity : AppCompatActivity, NavigationView.IOnNavigationItemSelectedListener
	{
		AdView adView;
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.MainFragment);

			var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);

			var drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
			var toggle = new ActionBarDrawerToggle(this, drawerLayout, toolbar, Resource.String.navigation_drawer_open, Resource.String.navigation_drawer_close);
			drawerLayout.AddDrawerListener(toggle);
			toggle.SyncState();
			FindViewById<NavigationView>(Resource.Id.nav_view).SetNavigationItemSelectedListener(this);

			// All six cards share one handler, which tells them apart by view id.
			FindViewById<CardView>(Resource.Id.michaelCard).Click += Card_Click;
			FindViewById<CardView>(Resource.Id.joelCard).Click += Card_Click;
			FindViewById<CardView>(Resource.Id.positiveCard).Click += Card_Click;
			FindViewById<CardView>(Resource.Id.focusCard).Click += Card_Click;
			FindViewById<CardView>(Resource.Id.encouragingCard).Click += Card_Click;
			FindViewById<CardView>(Resource.Id.deepCard).Click += Card_Click;
            
			try{
				// Runtime permission requests exist only from API 23 (M). On older versions the
				// permission in the manifest is enough. The request code is 1.
				if(Build.VERSION.SdkInt >= BuildVersionCodes.M){
					if (CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
					{
						RequestPermissions(new string[] { Android.Manifest.Permission.WriteExternalStorage }, 1);
					}

				}
			}catch{
				//permission not needed
			}

			adView = new AdView(this, "YOUR_PLACEMENT_ID", AdSize.BannerHeight50);
			ShowBanner();
           
           
           

		}
		protected override void OnDestroy()
		{
			if(adView!=null)
			{
				adView.Destroy();
			}
			base.OnDestroy();
		}
		private void Card_Click(object sender, EventArgs e)
		{
			var view = sender as CardView;
			// The intent is built from the application context and not from this activity.
			Intent i = new Intent(Android.App.Application.Context, typeof(App.SecondActivity));
			// A card that matches none of these ids starts SecondActivity with no "type" extra.
			if (view.Id == Resource.Id.joelCard)
			{
				i.PutExtra("type", "joel");
			}
			else if (view.Id == Resource.Id.michaelCard)
			{
				i.PutExtra("type", "michael");
			}
			else if (view.Id == Resource.Id.positiveCard)
			{
				i.PutExtra("type", "positive");
			}
			else if (view.Id == Resource.Id.focusCard)
			{
				i.PutExtra("type", "focus");
			}
			else if (view.Id == Resource.Id.encouragingCard)
			{
				i.PutExtra("type", "encouraging");
			}
			else if (view.Id == Resource.Id.deepCard)
			{
				i.PutExtra("type", "deep");
			}
			StartActivity(i);
		}

		public override void OnBackPressed()
		{
			var drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
			if (drawerLayout.IsDrawerOpen(GravityCompat.Start))
			{
				drawerLayout.CloseDrawer(GravityCompat.Start);
			}
			else
			{
				// FinishAffinity closes this activity and the ones below it in the task that share
				// its affinity, so back from the launcher screen exits the app.
				this.FinishAffinity();
			}
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.top_app, menu);
			return true;
		}

		public bool OnNavigationItemSelected(IMenuItem item)
		{
			Intent i = new Intent(this, typeof(App.SecondActivity));
			CommonFunctions.NavigationItemSelected(this, i, item.TitleFormatted.ToString(), this);
			var drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
			drawerLayout.CloseDrawer(GravityCompat.Start);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			return CommonFunctions.OptionsItemSelected(item.ItemId, this);
		}
	}
	/// <summary>
	/// Callback shape for a cell click: the clicked view and its adapter position.
	/// </summary>
	internal interface IRecyclerViewClickListener
	{
		void onclick(View view, int position);
	}

	public class RecyclerHolder : RecyclerView.ViewHolder
	{
		public ImageView image
		{
			get;
			private set;
		}

		public TextView text
		{
			get;
			private set;
		}
		public TextView type
		{
			get;
			private set;
		}

		/// <summary>
		/// Child views are looked up once here, so binding a reused holder does not search the
		/// layout again.
		/// </summary>
		public RecyclerHolder(View itemView)
		  : base(itemView)
		{
			image = (ImageView)itemView.FindViewById(Resource.Id.imageView);
			text = (TextView)itemView.FindViewById(Resource.Id.numbers_text);
			type = (TextView)ItemView.FindViewById(Resource.Id.typetext);

			// A tap sends the shown label as "id2", for example "Image#3", together with the
			// category text to MainActivity.
			itemView.Click += (sender, e) =>
			{
				Context context = itemView.Context;
				Intent i = new Intent(context, typeof(MainActivity));
				i.PutExtra("id2", text.Text);
				i.PutExtra("type", type.Text);
				context.StartActivity(i);
			};
		}
	}

	/// <summary>
	/// Supplies the grid's cells from a resource array of drawables chosen by the category string.
	/// </summary>
	public class RecyclerAdapter : RecyclerView.Adapter
	{

		string itemstype;
		Context context;
		TypedArray imgs;
		public RecyclerAdapter(string type, Context context)
		{
			itemstype = type;
			this.context = context;
			// Each known type string maps to one image array. Any other value, including null,
			// falls to the last branch.
			if (type == "joel")
			{
				imgs = context.Resources.ObtainTypedArray(Resource.Array.imagesa);

			}
			else if (type == "michael")
			{
				imgs = context.Resources.ObtainTypedArray(Resource.Array.imagesb);
			}
			else if (type == "positive")
			{
				imgs = context.Resources.ObtainTypedArray(Resource.Array.imagesc);
			}
			else if (type == "focus")
			{
				imgs = context.Resources.ObtainTypedArray(Resource.Array.imagese);
			}
			else if (type == "deep")
			{
				imgs = context.Resources.ObtainTypedArray(Resource.Array.imagesd);
			}
			else if (type == "encouraging")
			{
				imgs = context.Resources.ObtainTypedArray(Resource.Array.imagesf);
			}
			else
			{
				imgs = context.Resources.ObtainTypedArray(Resource.Array.imagesa);
			}
		}
		/// <summary>
		/// attachToRoot is false because the RecyclerView attaches the cell itself. The parent is
		/// passed only so its layout parameters apply.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).
						Inflate(Resource.Layout.recycler1, parent, false);
			return new RecyclerHolder(itemView);
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
		{
			var holder = viewHolder as RecyclerHolder;
			// The label is built from the adapter position, so the cell at position 0 shows
			// "Image#0".
			holder.text.SetText("Image#" + position, TextView.BufferType.Normal);
			holder.type.Text = itemstype;
			// GetResourceId returns -1 when the array entry at this position is not a resource.
			Glide.With(context).Load(imgs.GetResourceId(position, -1)).Into(holder.image);
		}

		public override int ItemCount
		{
			get
			{
				// The grid has one cell for each entry in the chosen array.
				return imgs.Length();
			}
		}

	}
}
