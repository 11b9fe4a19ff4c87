// Does the phone's part for the app on the stand-in device: launches its MainLauncher activity, takes
// the user's commands from standard input and prints what happened and the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Facebook.Ads;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Runs until the last activity closes or standard input ends, printing each command's
        /// report before the next line is read.
        /// </summary>
        public static void Main(string[] args)
        {
            // With --no-fill every interstitial load reports an error to its listener instead of
            // loading.
            Device.NoFill = args.Contains("--no-fill");
            Console.Write(Launch());
            string line;
            while (Device.Top != null && (line = Console.ReadLine()) != null)
            {
                Console.Write(Do(line));
            }
        }

        public static string Launch()
        {
            // Device.Launch starts the MainLauncher activity and drains the main loop, so the
            // first screen is ready to print.
            Device.Launch(Assembly.Load("App2"));
            return Screen();
        }

        /// <summary>Acts as the user on the screen on top, runs what that posts, and tells what happened.</summary>
        public static string Do(string line)
        {
            // Splits only at the first space, so the argument keeps its spaces: "menu A B" gives
            // the command menu and the title "A B".
            var words = line.Trim().Split(' ', 2);
            var arg = words.Length > 1 ? words[1] : "";
            var top = Device.Top;
            try
            {
                if (words[0] == "tap")
                {
                    // The first word is an id name without @id/; a second word N taps the view's
                    // child at index N instead, so "tap my_recycler_view 2" taps the third list
                    // item.
                    var tapped = top.FindViewById<View>(Device.Id("@id/" + arg.Split(' ')[0]));
                    (arg.Contains(' ') ? ((ViewGroup)tapped).Children[int.Parse(arg.Split(' ')[1])] : tapped).PerformClick();
                }
                else if (words[0] == "menu")
                {
                    var bar = Find<ActionMenuView>(top.Content);
                    // A title on an ActionMenuView in the layout wins over the toolbar's options
                    // menu; a title in neither makes Item throw, which ends as an error event.
                    if (bar != null && bar.Menu.Any(i => i.TitleFormatted == arg))
                    {
                        bar.PerformClick(Item(bar.Menu, arg));
                    }
                    else
                    {
                        top.OnOptionsItemSelected(Item(top.OptionsMenu, arg));
                    }
                }
                else if (words[0] == "drawer")
                {
                    // The drawer is opened before an item is chosen, so the screen lists it; a
                    // screen without a drawer fails into the catch below.
                    Find<DrawerLayout>(top.Content).OpenDrawer(GravityCompat.Start);
                    var nav = Find<NavigationView>(top.Content);
                    if (arg != "")
                    {
                        nav.Listener.OnNavigationItemSelected(Item(nav.Menu, arg));
                    }
                }
                else if (words[0] == "back")
                {
                    top.OnBackPressed();
                }
                else if (words[0] == "allow" || words[0] == "deny")
                {
                    Device.Answer(words[0] == "allow");
                }
                else
                {
                    Device.Say("commands: tap ID, tap ID N, menu TITLE, drawer, drawer TITLE, back, allow, deny");
                }
                // Draining the loop here lets activities the command started, and ad callbacks it
                // set off, show before the screen is read.
                Device.Run();
            }
            catch (Exception e)
            {
                // A failure becomes one event line and the session goes on; work queued before it
                // waits for the next Run.
                Device.Say("error: " + e.Message);
            }
            return Screen();
        }

        public static string Screen()
        {
            // Events are taken and cleared, so each report lists only what happened since the last
            // one.
            var lines = Device.Events.Select(e => "* " + e).ToList();
            Device.Events.Clear();
            var top = Device.Top;
            if (top == null)
            {
                lines.Add("(the app is closed)");
            }
            else
            {
                lines.Add($"[{top.GetType().Name}] {top.Title}");
                lines.AddRange(Lines(top.Content).Select(l => "  " + l));
                lines.Add("  options menu: " + Titles(top.OptionsMenu));
            }
            return string.Join("\n", lines) + "\n\n";
        }

        /// <summary>Each view with an id and what it shows; a list's items a line each; the drawer when open.</summary>
        static IEnumerable<string> Lines(View view)
        {
            // A NavigationView is taken to sit directly in a DrawerLayout; while that is closed,
            // it and all under it are left out.
            if (view is NavigationView && !((DrawerLayout)view.Parent).IsDrawerOpen(GravityCompat.Start))
            {
                yield break;
            }
            if (view.Id != 0)
            {
                // TrimEnd drops the separator when Shows gives nothing, so such a view prints as
                // its id name alone.
                yield return (Device.Name(view.Id) + ": " + Shows(view)).TrimEnd(' ', ':');
            }
            var children = (view as ViewGroup)?.Children ?? new List<View>();
            for (int i = 0; i < children.Count; i++)
            {
                if (view is RecyclerView)
                {
                    // Each list item becomes one line, its own lines joined by commas.
                    yield return $"  item {i}: " + string.Join(", ", Lines(children[i]));
                }
                else
                {
                    foreach (var line in Lines(children[i]))
                    {
                        yield return line;
                    }
                }
            }
        }

        /// <summary>
        /// The first matching case wins, so the ViewGroup case must stay after Toolbar,
        /// ActionMenuView and NavigationView, which are ViewGroups too.
        /// </summary>
        static string Shows(View view) => view switch
        {
            TextView text => text.Text,
            ImageView image => image.ImageResource > 0 ? Device.Name(image.ImageResource) : "(no picture)",
            Toolbar toolbar => toolbar.Title,
            ActionMenuView bar => Titles(bar.Menu),
            NavigationView nav => "drawer open: " + Titles(nav.Menu),
            ViewGroup group => group.Children.Any(c => c is AdView) ? "banner ad" : "",
            _ => ""
        };

        static IMenuItem Item(IMenu menu, string title) => menu.FirstOrDefault(i => i.TitleFormatted == title) ?? throw new ArgumentException("no menu item " + title);

        static string Titles(IMenu menu) => string.Join(" | ", menu.Select(i => i.TitleFormatted));

        /// <summary>
        /// Depth-first, the view itself before its children; null when nothing matches.
        /// </summary>
        static T Find<T>(View view) where T : View => view as T ?? (view as ViewGroup)?.Children.Select(Find<T>).FirstOrDefault(v => v != null);
    }
}
