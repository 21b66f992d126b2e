/*
 * Hosts the game in an Android activity: OnCreate inflates the layout, registers itself as the
 * game's activity and puts a new Main's window at index 0 of the absolute container, beneath the
 * ad host. Static helpers let game code move, show or hide the ad view, request an interstitial,
 * lay a web page over the game and ask whether other music is playing. OnPause only sets isPaused.
 * The next OnResume then drops the game window and runs a fresh Main, whose launch logic reads
 * that flag and clears it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using MelraRel.Android.GameFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MelraRel.Android.GameFramework.XNA.Ad.Helpers;
using MelraRel.Basketball;

using ApplicationInfo = Android.Content.PM.ApplicationInfo;
using PackageManager = Android.Content.PM.PackageManager;


using Android.Media;
using Android.Webkit;

namespace Basketball
{
    [Activity (Label = "@string/ApplicationName", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/Theme.Splash", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.UiMode | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize)]
    public class BasketballActivity : Microsoft.Xna.Framework.AndroidGameActivity
    {
        /// <summary>
        /// Static so the static helpers below can reach the views that the most recent OnCreate
        /// looked up.
        /// </summary>
        private static View adView;
        private static AbsoluteLayout mainView;
        private static RelativeLayout adParentView;
        private Main g;
        public bool isPaused = false;
        public bool isIsAdShowd=false;
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            SetContentView(Resource.Layout.Main);
            mainView=FindViewById<AbsoluteLayout>(Resource.Id.container);
            adParentView=FindViewById<RelativeLayout>(Resource.Id.adparent);
            adView=FindViewById<View>(Resource.Id.listener);
            // Must be set before Main is created and run, because Main casts Game.Activity to
            // BasketballActivity to read and clear isPaused.
            Game.Activity = this;
            
            // Create our Xna Framework and make it global
            g = new Main ();
            // Index 0 puts the game surface first among the container's children, so the ad host
            // and any view added later draw over it.
            mainView.AddView (g.Window, 0);
            // Start the game loop and connect to our view
            g.Run ();
        }

        public static void setAdPosition(int y)
        {
            mainView.UpdateViewLayout (adParentView, new AbsoluteLayout.LayoutParams (AbsoluteLayout.LayoutParams.MatchParent, AbsoluteLayout.LayoutParams.WrapContent, 0, y));
            AdmobHelper.Refresh (adView);
        }

        /// <summary>
        /// Aligns the ad's bottom edge with the screen bottom: for a screenHeight of 800 and an ad
        /// height of 50, y is 750.
        /// </summary>
        public static void setAdPositionBottom(int screenHeight)
        {
            int y = screenHeight-AdmobHelper.GetAdHeight(adView);
            mainView.UpdateViewLayout (adParentView, new AbsoluteLayout.LayoutParams (AbsoluteLayout.LayoutParams.MatchParent, AbsoluteLayout.LayoutParams.WrapContent, 0, y));
            AdmobHelper.Refresh (adView);
        }

        public static void hide()
        {
            AdmobHelper.hide (adView);
        }

        public static void show()
        {
            AdmobHelper.show (adView);
        }

        public static void createInterstitialAd ()
        {
           AdmobHelper.createIsAd (Microsoft.Xna.Framework.Game.Activity, "YOUR_ADMOB_PUBLISHER_ID");
        }

        /// <summary>
        /// The page fills the container and is appended after the game window, so it covers the
        /// game.
        /// </summary>
        public static void addWebView( string url)
        {
            WebView webView = new WebView (Microsoft.Xna.Framework.Game.Activity);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.SetSupportZoom (true);
            webView.Settings.BuiltInZoomControls = true;
            webView.Settings.LoadWithOverviewMode = true;
            
            webView.ScrollBarStyle =Android.Views.ScrollbarStyles.OutsideOverlay;
            webView.ScrollbarFadingEnabled = true;
            webView.VerticalScrollBarEnabled = true;
            webView.HorizontalScrollBarEnabled = true;
            
            mainView.AddView (webView, new ViewGroup.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            webView.LoadUrl (url);
        }

        protected override void OnResume ()
        {
           
            // Only a resume that follows a pause rebuilds the game: the old window at index 0 is
            // removed and a new Main is run. Game.Activity is pointed back at this activity before
            // that Main starts.
            if (g != null && isPaused) {
                
                mainView.RemoveViewAt (0);
                g = null;
                g = new Main ();
                Microsoft.Xna.Framework.Game.Activity = this;
                mainView.AddView (g.Window, 0);
                g.Run ();
            }
            base.OnResume ();
        }

        protected override void OnPause ()
        {
            
            base.OnPause ();
            // Main reads this on launch to pick a back-loading screen and to keep the saved focus
            // screen, then sets it back to false.
            isPaused = true;
            


        }

        /// <summary>
        /// Main uses this to avoid starting its background song while other audio is already
        /// playing music.
        /// </summary>
        public static bool isMusicActive()
        {
            Android.Media.AudioManager manager = (Android.Media.AudioManager)Microsoft.Xna.Framework.Game.Activity.GetSystemService (Context.AudioService);
            return manager.IsMusicActive;
        }
    }
}
