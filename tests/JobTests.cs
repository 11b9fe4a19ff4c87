/*
 * Drives the app end to end through text commands. Each test launches it with Program.Launch,
 * sends commands such as tap, menu, drawer, allow, deny and back through Program.Do, and checks
 * the returned screen and event text. Device and Build.VERSION hold static settings that outlive a
 * test, so the constructor resets them before every launch. Gallery checks compare the bytes of a
 * bundled drawable with the picture the app writes under DCIM/Camera.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Example;
using Xunit;

namespace Tests
{
    // Each test launches the app on a fresh stand-in device and acts as the user through the example.
    public class JobTests
    {
        /// <summary>
        /// Expected events when a photo is opened on an interstitial turn: the interstitial loads,
        /// shows and closes, then the banner loads in MainActivity.
        /// </summary>
        const string Closed = "interstitial YOUR_FACEBOOK_PLACEMENT_ID loaded\n* interstitial shown\n* interstitial closed\n* banner YOUR_PLACEMENT_ID loaded in MainActivity";
        readonly string started;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own launch and its
        /// launch output in started.
        /// </summary>
        public JobTests()
        {
            // The settings must be set before Launch, which decides at start whether to show the
            // storage permission dialog. A test that wants another API level has to launch again.
            Build.VERSION.SdkInt = BuildVersionCodes.P;
            // Both flags are static and some tests set them to true, so they are cleared here.
            Device.NoFill = Device.StoreInstalled = false;
            started = Program.Launch();
        }

        /// <summary>
        /// Runs the commands in order but returns only the output of the last one. With no commands
        /// it returns null.
        /// </summary>
        static string Do(params string[] commands)
        {
            string output = null;
            foreach (var command in commands)
            {
                output = Program.Do(command);
            }
            return output;
        }

        /// <summary>
        /// The saved picture is expected as 1.png, the first file written into DCIM/Camera on the
        /// freshly reset device.
        /// </summary>
        static void AssertInGallery(string picture) => Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", picture + ".png")), File.ReadAllBytes(Path.Combine(Device.Storage, "DCIM", "Camera", "1.png")));

        [Fact]
        public void StartShowsHomeAndAsksForStorage()
        {
            Assert.Contains("permission dialog (request 1): android.permission.WRITE_EXTERNAL_STORAGE", started);
            Assert.Contains("[ThirdActivity] Quotes\n  drawer_layout\n  toolbar: Quotes\n  joelCard\n  michaelCard\n  positiveCard\n  focusCard\n  encouragingCard\n  deepCard", started);
        }

        [Theory]
        [InlineData("joelCard", "Joel Osteen", "joel")]
        [InlineData("michaelCard", "Michael Jordan", "michael")]
        [InlineData("positiveCard", "Positive Quotes", "positive")]
        [InlineData("focusCard", "Focus Quotes", "focus")]
        [InlineData("encouragingCard", "Encouraging Quotes", "encouraging")]
        [InlineData("deepCard", "Deep Meaningful Quotes", "deep")]
        public void CardAndDrawerTitleOpenTheirCategory(string card, string title, string category)
        {
            // Item 2 is the third picture, so its name ends in 3 while its label reads Image#2.
            Assert.Contains($"item 2: imageView: {category}3, numbers_text: Image#2, typetext: {category}", Do("tap " + card));
            // The viewer opens on the tapped index, here 1, which shows picture 2 of the category.
            Assert.Contains($"[MainActivity] Quotes\n  drawer_layout\n  toolbar: Quotes\n  hfval: Image#1\n  photo: {category}2", Do("tap my_recycler_view 1"));
            Assert.Contains($"item 0: imageView: {category}1", Do("drawer " + title));
        }

        [Fact]
        public void PrivacyPolicyOpensOnlyThePage()
        {
            var home = Do("drawer Privacy Policy");
            Assert.Contains("browser: https://quotes-app.example/privacy-policy", home);
            Assert.Contains("[ThirdActivity]", home);
        }

        [Fact]
        public void GridWithUnknownTypeShowsJoel()
        {
            // Opens the grid directly with a type no card uses. Device.Run processes the pending
            // start before the screen is read.
            Application.Context.StartActivity(new Intent(Application.Context, typeof(App2.App.SecondActivity)).PutExtra("type", "nobody"));
            Device.Run();
            Assert.Contains("item 0: imageView: joel1", Program.Screen());
        }

        [Fact]
        public void ForwardAndBackStopAtTheEnds()
        {
            Do("tap deepCard", "tap my_recycler_view 1");
            // Starting at index 1, the first Forward reaches the last picture at index 2 and the
            // second leaves it there.
            Assert.Contains("hfval: 2\n  photo: deep3", Do("menu Forward", "menu Forward"));
            // The three Backs go to 1, then 0, and then stay at 0.
            Assert.Contains("hfval: 0\n  photo: deep1", Do("menu Back", "menu Back", "menu Back"));
        }

        [Fact]
        public void SaveWritesThePictureIntoTheGallery()
        {
            // allow answers the permission dialog raised at launch.
            Assert.Contains("toast: Image is saved successfully. Thank you.", Do("allow", "tap positiveCard", "tap my_recycler_view 1", "menu Save"));
            AssertInGallery("positive2");
        }

        [Fact]
        public void ShareOffersTheGalleryPicture()
        {
            Assert.Contains("chooser \"Share Image using\": android.intent.action.SEND image/* content://media/external/images/media/1", Do("allow", "tap michaelCard", "tap my_recycler_view 2", "menu Share"));
            AssertInGallery("michael3");
        }

        [Theory]
        [InlineData("Save", 2)]
        [InlineData("Share", 1)]
        public void WithoutPermissionAsksAndWritesNothing(string action, int request)
        {
            // deny refuses the launch dialog, so the action asks again using its own request code.
            var output = Do("deny", "tap joelCard", "tap my_recycler_view 0", "menu " + action);
            Assert.Contains($"permission dialog (request {request})", output);
            Assert.DoesNotContain("gallery", output);
        }

        [Theory]
        [InlineData("Save")]
        [InlineData("Share")]
        public void FailedGalleryInsertReportsNoSuccess(string action)
        {
            // A plain file named DCIM blocks creating the gallery folder, so no event lines marked
            // with * may appear.
            File.WriteAllText(Path.Combine(Device.Storage, "DCIM"), "");
            Assert.DoesNotContain("*", Do("allow", "tap joelCard", "tap my_recycler_view 0", "menu " + action));
        }

        [Fact]
        public void BelowApi23SaveAndShareWorkWithoutAsking()
        {
            // API 22 asks for no permission at run time, so the app is launched again under it.
            Build.VERSION.SdkInt = (BuildVersionCodes)22;
            Assert.DoesNotContain("permission", Program.Launch());
            Assert.Contains("toast", Do("tap joelCard", "tap my_recycler_view 0", "menu Save"));
            Assert.Contains("chooser", Do("menu Share"));
        }

        [Fact]
        public void RateOpensTheStoreAppOrElseTheWebPage()
        {
            // With no store app installed, Rate falls back to the web page.
            Assert.Contains("browser: http://play.google.com/store/search?q=pub:Example+Publisher", Do("menu Rate"));
            Device.StoreInstalled = true;
            Assert.Contains("store app: market://search?q=pub:Example+Publisher", Do("tap joelCard", "menu Rate"));
        }

        [Fact]
        public void ExitClosesEveryScreen()
        {
            // Exit from the drawer finishes every open activity.
            Do("tap joelCard", "tap my_recycler_view 0", "drawer Exit");
            Assert.Empty(Device.Activities);
        }

        [Fact]
        public void BackClosesTheDrawerThenTheScreen()
        {
            // With the drawer open, back closes only the drawer.
            Assert.DoesNotContain("drawer open", Do("tap joelCard", "tap my_recycler_view 0", "drawer", "back"));
            Assert.Contains("[SecondActivity]", Do("back"));
            Assert.Contains("[ThirdActivity]", Do("back"));
            Assert.Equal(3, Device.Activities.Count);
            Assert.Contains("(the app is closed)", Do("back"));
        }

        [Fact]
        public void BannersAndAnInterstitialAtStartAndEveryEighthTap()
        {
            Assert.Contains("banner YOUR_PLACEMENT_ID loaded in ThirdActivity", started);
            Assert.Contains("banner YOUR_PLACEMENT_ID loaded in SecondActivity", Do("tap joelCard"));
            Assert.Contains(Closed, Do("tap my_recycler_view 0"));
            // Seven commands after the first opening pass without an interstitial, and the eighth
            // shows one again.
            Assert.DoesNotContain("interstitial", Do("menu Forward", "menu Back", "menu Forward", "menu Back", "menu Forward", "menu Back", "menu Forward"));
            Assert.Contains(Closed, Do("menu Back"));
        }

        [Fact]
        public void FacebookErrorShowsTheStartAppOverlay()
        {
            // The first network reports no fill, so the fallback overlay is shown and the
            // MainActivity banner never loads.
            Device.NoFill = true;
            var viewer = Do("tap joelCard", "tap my_recycler_view 0");
            Assert.Contains("no fill\n* startapp load Overlay\n* startapp ad shown", viewer);
            Assert.DoesNotContain("loaded in MainActivity", viewer);
        }
    }
}
