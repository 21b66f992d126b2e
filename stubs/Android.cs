// Stand-in for the Android API (Xamarin.Android), which can't be had on Linux: only the members the
// game calls. Asking the system to do something (start an activity, vibrate, load a page) prints what
// was asked on standard output. The activity lifecycle is driven by ActivityDriver.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        readonly Dictionary<int, View> views = new Dictionary<int, View>();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }

        /// <summary>
        /// Android inflates the layout here; this stub only empties its cache of looked-up views.
        /// </summary>
        public void SetContentView(int layoutResID) => views.Clear();

        // The layout's views are made on first look-up, each of the type the caller asks for.
        public T FindViewById<T>(int id) where T : View, new()
        {
            // Android returns null for an id that is not in the content view; this stub instead
            // creates and caches a new view of the requested type for any id.
            if (!views.TryGetValue(id, out var view))
                views[id] = view = new T { Id = id };
            return (T)view;
        }

        internal void Create(Bundle bundle) => OnCreate(bundle);
        internal void Resume() => OnResume();
        internal void Pause() => OnPause();
    }

    /// <summary>
    /// Plays Android starting the MainLauncher activity: OnCreate, then OnResume. DesktopGL's Run()
    /// blocks, so OnCreate returns when the game loop ends; when it ended because the user pressed
    /// Home, the activity is paused and resumed, as Android does on the way back.
    /// </summary>
    public static class ActivityDriver
    {
        /// <summary>Called once a frame with the running game (used by tests to watch and stop it).</summary>
        public static Action<Game> Frame;
        internal static bool LeftByHome;

        public static Type FindMainLauncher(System.Reflection.Assembly assembly) =>
            assembly.GetTypes().First(t => t.GetCustomAttributes(typeof(ActivityAttribute), false)
                .Cast<ActivityAttribute>().Any(a => a.MainLauncher));

        public static Activity Start(Type activityType)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            LeftByHome = false;
            activity.Create(null);
            activity.Resume();
            while (LeftByHome)
            {
                LeftByHome = false;
                activity.Pause();
                activity.Resume();
            }
            return activity;
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public const string AudioService = "audio";
        public const string VibratorService = "vibrator";

        public object GetSystemService(string name) => name switch
        {
            AudioService => new Android.Media.AudioManager(),
            VibratorService => new Vibrator(),
            _ => null,
        };

        public void StartActivity(Intent intent) => Console.WriteLine("[android] start activity: " + intent);
    }

    public enum IntentUriType { None = 0 }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";

        readonly List<string> extras = new List<string>();
        string type, data;
        readonly string action;

        public Intent(string action) { this.action = action; }

        public static Intent ParseUri(string uri, IntentUriType flags) => new Intent(ActionView) { data = uri };

        public Intent SetType(string type) { this.type = type; return this; }
        public Intent PutExtra(string name, string value) { extras.Add(name + "=" + value); return this; }
        /// <summary>
        /// Android keeps a string array extra as an array; this stub stores it as one comma-joined
        /// string, so ["a","b"] prints as name=a,b.
        /// </summary>
        public Intent PutExtra(string name, string[] value) => PutExtra(name, string.Join(",", value));

        public override string ToString() =>
            action + (data != null ? " " + data : "") + (type != null ? " type=" + type : "") +
            string.Concat(extras.Select(e => " " + e));
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenLayout = 0x100,
        UiMode = 0x200, ScreenSize = 0x400, SmallestScreenSize = 0x800,
    }

    public class ApplicationInfo { }
    public class PackageManager { }
}

namespace Android.OS
{
    public class Bundle { }

    public class Vibrator
    {
        public void Vibrate(long milliseconds) => Console.WriteLine("[android] vibrate " + milliseconds + " ms");
    }
}

namespace Android.Media
{
    public class AudioManager
    {
        /// <summary>No other app plays music here.</summary>
        public bool IsMusicActive => false;
    }
}

namespace Android.Views
{
    public enum ScrollbarStyles { InsideOverlay = 0, OutsideOverlay = 0x2000000 }

    public class View
    {
        public View() { }
        public View(Context context) { }
        public int Id { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
    }

    public class ViewGroup : View
    {
        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; }
            public int Height { get; }
        }

        readonly List<object> children = new List<object>();

        public void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            children.Add(child);
        }

        /// <summary>The game's window joins the layout: from here on the host feeds it input.</summary>
        public void AddView(GameWindow window, int index)
        {
            children.Insert(index, window);
            HostInput.Attach();
        }

        public void RemoveViewAt(int index) => children.RemoveAt(index);

        public void UpdateViewLayout(View view, LayoutParams layoutParams)
        {
            view.LayoutParameters = layoutParams;
            // Nothing moves on screen here: only an AbsoluteLayout position is printed, and other
            // layout params are only stored.
            if (layoutParams is Android.Widget.AbsoluteLayout.LayoutParams p)
                Console.WriteLine("[android] view " + view.Id + " moved to y=" + p.Y);
        }
    }
}

namespace Android.Widget
{
    public class AbsoluteLayout : ViewGroup
    {
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height, int x, int y) : base(width, height) { X = x; Y = y; }
            public int X { get; }
            public int Y { get; }
        }
    }

    public class RelativeLayout : ViewGroup { }
}

namespace Android.Webkit
{
    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        /// <summary>
        /// Empty in this stub, unlike Android, where it sets whether the web view supports zoom.
        /// </summary>
        public void SetSupportZoom(bool support) { }
    }

    public class WebView : View
    {
        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        public ScrollbarStyles ScrollBarStyle { get; set; }
        public bool ScrollbarFadingEnabled { get; set; }
        public bool VerticalScrollBarEnabled { get; set; }
        public bool HorizontalScrollBarEnabled { get; set; }
        public void LoadUrl(string url) => Console.WriteLine("[android] web view loads " + url);
    }
}
