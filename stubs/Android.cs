// Stand-in for the Android platform as Xamarin.Android binds it (Android.*, Java.*): only the members
// the app calls, doing their work on the stand-in Device. No Android runtime runs here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public static readonly string Separator = "/";
        public string AbsolutePath { get; }

        public File(string path)
        {
            AbsolutePath = path;
        }

        public bool Exists() => System.IO.Path.Exists(AbsolutePath);

        /// <summary>Makes the last folder of the path only, as Java does.</summary>
        public bool Mkdir()
        {
            if (Exists() || !System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(AbsolutePath)))
            {
                return false;
            }
            System.IO.Directory.CreateDirectory(AbsolutePath);
            return true;
        }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public string FullName { get; }
        public bool IsApplication { get; set; }

        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public static class Application
    {
        public static Context Context { get; } = new Context();
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public string Title { get; private set; }
        public View Content { get; private set; }
        // The toolbar's options menu, filled by OnCreateOptionsMenu at start.
        public IMenu OptionsMenu { get; } = new Menu();
        public MenuInflater MenuInflater { get; } = new MenuInflater();
        public ContentResolver ContentResolver { get; } = new ContentResolver();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => false;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID) => Content = Device.Inflate(layoutResID, this);

        public T FindViewById<T>(int id) where T : View => (T)Content.FindViewById(id);

        public Permission CheckSelfPermission(string permission) => Device.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;

        public void RequestPermissions(string[] permissions, int requestCode) => Device.Request(permissions, requestCode);

        public void Finish()
        {
            // Removal and OnDestroy happen at once; Android finishes an activity asynchronously,
            // calling onPause and onStop before onDestroy.
            if (Device.Activities.Remove(this))
            {
                OnDestroy();
            }
        }

        /// <summary>Finishes every activity of the task, the top one first.</summary>
        public void FinishAffinity()
        {
            foreach (var activity in Enumerable.Reverse(Device.Activities.ToList()))
            {
                activity.Finish();
            }
        }

        /// <summary>
        /// Only OnCreate and then OnCreateOptionsMenu run here; Android also calls onStart and
        /// onResume.
        /// </summary>
        internal void Create(Intent intent)
        {
            Intent = intent;
            Title = Device.Text(GetType().GetCustomAttribute<ActivityAttribute>().Label);
            Device.Activities.Add(this);
            OnCreate(null);
            OnCreateOptionsMenu(OptionsMenu);
        }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public Resources Resources { get; } = new Resources();

        public void StartActivity(Intent intent) => Device.Start(intent);
    }

    public class ContentResolver
    {
    }

    public class ActivityNotFoundException : Exception
    {
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public Type Component { get; }
        public string Action { get; }
        public Android.Net.Uri Data { get; }
        public string MimeType { get; private set; }
        public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action, Android.Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        public Intent PutExtra(string name, object value)
        {
            Extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => Extras.GetValueOrDefault(name) as string;

        public Intent SetType(string type)
        {
            MimeType = type;
            return this;
        }

        /// <summary>
        /// The target and title are kept under the keys target and title; Android stores them as
        /// the extras EXTRA_INTENT and EXTRA_TITLE.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra("title", title).PutExtra("target", target);
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public TypedArray ObtainTypedArray(int id) => new TypedArray { items = Device.Value("arrays", Device.Name(id)).Elements("item").Select(e => e.Value).ToArray() };
    }

    public class TypedArray
    {
        internal string[] items;

        public int Length() => items.Length;

        public int GetResourceId(int index, int defValue) => items[index].StartsWith("@") ? Device.Id(items[index]) : defValue;
    }
}

namespace Android.Graphics
{
    public class Bitmap
    {
        internal byte[] Png;
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// Keeps the PNG file's bytes undecoded; Android decodes the resource into pixels.
        /// </summary>
        public static Bitmap DecodeResource(Resources res, int id) => new Bitmap { Png = System.IO.File.ReadAllBytes(Device.File(id, ".png")) };
    }
}

namespace Android.Net
{
    public class Uri
    {
        string text;

        /// <summary>
        /// Without a colon this gives the whole text; Android's getScheme gives null for a URI with
        /// no scheme.
        /// </summary>
        public string Scheme => text.Split(':')[0];

        public static Uri Parse(string uriString) => new Uri { text = uriString ?? throw new ArgumentNullException(nameof(uriString)) };

        public override string ToString() => text;
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        M = 23,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            // The device's API level, a setting of the stand-in.
            public static BuildVersionCodes SdkInt = BuildVersionCodes.P;
        }
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Device.Storage);
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public static class Images
        {
            public static class Media
            {
                // Null where DCIM/Camera is missing.
                public static string InsertImage(ContentResolver cr, Bitmap source, string title, string description)
                {
                    var folder = System.IO.Path.Combine(Device.Storage, "DCIM", "Camera");
                    if (!System.IO.Directory.Exists(folder))
                    {
                        return null;
                    }
                    int n = System.IO.Directory.GetFiles(folder).Length + 1;
                    System.IO.File.WriteAllBytes(System.IO.Path.Combine(folder, n + ".png"), source.Png);
                    Device.Say("gallery: DCIM/Camera/" + n + ".png written");
                    return "content://media/external/images/media/" + n;
                }
            }
        }
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public int Id { get; set; }
        public Context Context { get; internal set; }
        public ViewGroup Parent { get; private set; }
        public event EventHandler Click;

        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        public View FindViewById(int id) => Id == id ? this : (this as ViewGroup)?.Children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);

        internal void SetParent(ViewGroup parent) => Parent = parent;
    }

    public class ViewGroup : View
    {
        public List<View> Children { get; } = new List<View>();

        /// <summary>
        /// There is no check that the child already has a parent; Android throws
        /// IllegalStateException when such a view is added.
        /// </summary>
        public void AddView(View child)
        {
            child.SetParent(this);
            Children.Add(child);
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
    }

    public interface IMenu : IList<IMenuItem>
    {
    }

    class Menu : List<IMenuItem>, IMenu;

    record MenuItem(int ItemId, string TitleFormatted) : IMenuItem;

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu) => Device.Inflate(menuRes, menu);
    }

    public class LayoutInflater
    {
        Context context;

        public static LayoutInflater From(Context context) => new LayoutInflater { context = context };

        /// <summary>
        /// root and attachToRoot are ignored and the new view is always returned unattached;
        /// Android adds it to root when attachToRoot is true and then returns root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Device.Inflate(resource, context);
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        public enum BufferType
        {
            Normal
        }

        public string Text { get; set; }

        public void SetText(string text, BufferType type) => Text = text;
    }

    public class ImageView : View
    {
        public int ImageResource { get; set; }
    }

    public class LinearLayout : ViewGroup
    {
    }

    public enum ToastLength
    {
        Long = 1
    }

    public class Toast
    {
        string text;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => Device.Say("toast: " + text);
    }
}
