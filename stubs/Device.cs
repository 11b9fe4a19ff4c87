// Stand-in for the phone itself: the task of activities, the main loop, the resources read from the
// files copied beside the app, runtime permissions, storage and the device's settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;

namespace Android.App
{
    public static class Device
    {
        public static List<Activity> Activities { get; } = new List<Activity>();
        // What the device showed or did since the last look: toasts, pages, dialogs, ads, files.
        public static List<string> Events { get; } = new List<string>();
        public static bool NoFill, StoreInstalled;
        public static string Storage { get; private set; }
        // The permissions that the dialog showing asks for, null when none shows.
        public static string[] Dialog { get; private set; }
        internal static HashSet<string> Granted { get; } = new HashSet<string>();
        static readonly Queue<Action> loop = new Queue<Action>();
        static Dictionary<string, int> ids;
        static string[] declared;

        public static Activity Top => Activities.LastOrDefault();

        /// <summary>Installs the app on a fresh device and starts its MainLauncher activity.</summary>
        public static void Launch(Assembly app)
        {
            Activities.Clear();
            Events.Clear();
            loop.Clear();
            Granted.Clear();
            Dialog = null;
            var designer = app.GetType(app.GetCustomAttribute<ResourceDesignerAttribute>().FullName);
            ids = designer.GetNestedTypes().SelectMany(t => t.GetFields().Select(f => (t.Name.ToLower() + "/" + f.Name, (int)f.GetValue(null)))).ToDictionary();
            if (Storage != null)
            {
                Directory.Delete(Storage, true);
            }
            // Each launch deletes the previous storage folder and gets an empty one, so no file
            // outlives a launch, unlike a phone's storage.
            Storage = Directory.CreateTempSubdirectory().FullName;
            declared = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root.Elements("uses-permission").Select(e => Attribute(e, "name")).ToArray();
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {
                Granted.UnionWith(declared);
            }
            var main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Context.StartActivity(new Intent(Application.Context, main));
            Run();
        }

        internal static void Post(Action work) => loop.Enqueue(work);

        /// <summary>Runs the work posted to the main loop, and the work that it posts in turn.</summary>
        public static void Run()
        {
            while (loop.Count > 0)
            {
                loop.Dequeue()();
            }
        }

        public static void Say(string happened) => Events.Add(happened);

        internal static void Start(Intent intent)
        {
            if (intent.Component != null)
            {
                Post(() => ((Activity)Activator.CreateInstance(intent.Component)).Create(intent));
            }
            else if (intent.Action == Intent.ActionChooser)
            {
                // A chooser is only reported as an event, with no app picked; Android shows the
                // user a list of apps to choose from.
                var target = (Intent)intent.Extras["target"];
                Say($"chooser \"{intent.Extras["title"]}\": {target.Action} {target.MimeType} {target.Extras[Intent.ExtraStream]}");
            }
            else if (intent.Data?.Scheme is "http" or "https" || StoreInstalled && intent.Data?.Scheme == "market")
            {
                Say((intent.Data.Scheme == "market" ? "store app: " : "browser: ") + intent.Data);
            }
            else
            {
                throw new ActivityNotFoundException();
            }
        }

        /// <summary>Shows the permission dialog; a permission that the manifest lacks is refused without one.</summary>
        internal static void Request(string[] permissions, int requestCode)
        {
            if (permissions.Except(declared).Any())
            {
                Say("permission refused, not in the manifest: " + string.Join(", ", permissions));
                return;
            }
            Dialog = permissions;
            Say($"permission dialog (request {requestCode}): {string.Join(", ", permissions)}");
        }

        /// <summary>The user's answer to the permission dialog showing.</summary>
        public static void Answer(bool allow)
        {
            if (Dialog == null)
            {
                throw new InvalidOperationException("no permission dialog shows");
            }
            if (allow)
            {
                Granted.UnionWith(Dialog);
            }
            Say((allow ? "allowed: " : "denied: ") + string.Join(", ", Dialog));
            Dialog = null;
        }

        // A name with no id fails, as the build would.
        public static int Id(string reference) => ids.TryGetValue(reference.TrimStart('@', '+'), out int id) ? id : throw new KeyNotFoundException("no resource " + reference);

        public static string Name(int id) => Key(id).Split('/')[1];

        static string Key(int id) => ids.First(p => p.Value == id).Key;

        internal static string File(int id, string extension) => Path.Combine(AppContext.BaseDirectory, "Resources", Key(id) + extension);

        internal static XElement Value(string file, string name) => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "values", file + ".xml")).Root.Elements().FirstOrDefault(e => Attribute(e, "name") == name) ?? throw new KeyNotFoundException($"no {name} in {file}.xml");

        internal static string Text(string value) => value.StartsWith("@string/") ? Value("strings", value.Substring(8)).Value : value;

        internal static View Inflate(int layout, Context context) => Inflate(XDocument.Load(File(layout, ".xml")).Root, context);

        static View Inflate(XElement element, Context context)
        {
            var name = element.Name.LocalName.Split('.').Last();
            // The tag's last dotted segment must name exactly one View type among the stubs;
            // Android's inflater resolves the full class name.
            var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetTypes().Single(t => t.Name == name && typeof(View).IsAssignableFrom(t)));
            view.Context = context;
            // Only id, and menu on a NavigationView, are read from the layout; Android's inflater
            // applies every attribute, such as a TextView's text.
            view.Id = Attribute(element, "id") is string id ? Id(id) : 0;
            if (Attribute(element, "menu") is string menu)
            {
                Inflate(Id(menu), ((NavigationView)view).Menu);
            }
            foreach (var child in element.Elements())
            {
                ((ViewGroup)view).AddView(Inflate(child, context));
            }
            return view;
        }

        internal static void Inflate(int menu, IMenu into)
        {
            foreach (var item in XDocument.Load(File(menu, ".xml")).Root.Elements("item"))
            {
                into.Add(new MenuItem(Attribute(item, "id") is string id ? Id(id) : 0, Text(Attribute(item, "title"))));
            }
        }

        static string Attribute(XElement element, string name) => element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
    }
}
