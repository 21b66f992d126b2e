// The resource ids of Resources/ (layout, ids, strings, drawables, styles), as Xamarin.Android's
// build generates them.
namespace Basketball
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int icon = 0x7f020000;
        }

        public partial class Id
        {
            public const int container = 0x7f050000;
            public const int adparent = 0x7f050001;
            public const int listener = 0x7f050002;
        }

        public partial class Layout
        {
            public const int Main = 0x7f030000;
        }

        public partial class String
        {
            public const int ApplicationName = 0x7f040000;
        }

        public partial class Style
        {
            public const int Theme_Splash = 0x7f060000;
        }
    }
}
