/*
 * Shared menu handlers for the activities. One opens the publisher's store search for the rate
 * action, trying the market scheme first and falling back to the web store page if starting that
 * throws. The other takes a drawer title, adds a matching "type" extra to the caller's intent, and
 * then opens the privacy page, finishes the app's task activities, or starts the intent. The
 * caller chooses the target activity when it builds the intent; this helper only adds the extra
 * and launches it.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using App;
using ImageViews.Photo;
using System;

namespace App2
{
    class CommonFunctions
    {
        /// <summary>
        /// Returns true for every id, so the calling activity reports any options item as handled,
        /// including ids this method does nothing for.
        /// </summary>
        internal static bool OptionsItemSelected(int id, Context context)
        {
            if (id == Resource.Id.action_rate)
            {
                // Starting the market URI throws if no app on the device handles that scheme; the
                // catch then retries with the web store page.
                try
                {
                    context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://search?q=pub:Example+Publisher")));
                }
                catch
                {
                    context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/search?q=pub:Example+Publisher")));
                }
                return true;
            }

            return true;
        }

        internal static Intent NavigationItemSelected(Context context, Intent intent, string title, Activity activity)
        {
            // Titles are matched by exact text, so a title with no match gets no "type" extra, and
            // its intent is still started unless the title is Exit.
            if (title == "Joel Osteen")
            {
                intent.PutExtra("type", "joel");
            }
            else if (title == "Michael Jordan")
            {
                intent.PutExtra("type", "michael");
            }
            else if (title == "Positive Quotes")
            {
                intent.PutExtra("type", "positive");
            }
            else if (title == "Focus Quotes")
            {
                intent.PutExtra("type", "focus");
            }
            else if (title == "Encouraging Quotes")
            {
                intent.PutExtra("type", "encouraging");
            }
            else if (title == "Deep Meaningful Quotes")
            {
                intent.PutExtra("type", "deep");
            }
            else if (title == "Privacy Policy")
            {
                // Privacy Policy opens the browser only; no category activity is started.
                context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://quotes-app.example/privacy-policy")));
                return intent;
            }
            if (title == "Exit")
            {
                // Exit never starts the intent; FinishAffinity closes this activity and the
                // activities below it in the task that share its affinity.
                activity.FinishAffinity();
            }
            else
            {
                context.StartActivity(intent);
            }
            return intent;
        }
    }
}
