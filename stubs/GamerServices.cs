// Stand-in for XNA's Guide dialogs (gone from MonoGame 3.8; its own KeyboardInput and MessageBox
// throw NotImplemented on DesktopGL): the keyboard-input and message-box dialogs print their prompt
// and read the answer from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None = 0, Error = 1, Warning = 2, Alert = 3 }

    public static class Guide
    {
        public static bool IsVisible { get; private set; }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description,
            string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine("[guide] " + title + ": " + description + " [" + defaultText + "]");
            return Show(() => Console.ReadLine(), callback, state);
        }

        /// <summary>The line typed, or null when standard input has ended (the dialog was cancelled).</summary>
        public static string EndShowKeyboardInput(IAsyncResult result) => ((Task<string>)result).Result;

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            var names = buttons.ToList();
            Console.WriteLine("[guide] " + title + ": " + text + " " +
                string.Join(" ", names.Select((b, i) => "[" + i + "] " + b)));
            return Show(() =>
            {
                string line = Console.ReadLine();
                return int.TryParse(line, out int i) && i >= 0 && i < names.Count ? i : (int?)null;
            }, callback, state);
        }

        /// <summary>The index of the button chosen, or null when the dialog was cancelled.</summary>
        public static int? EndShowMessageBox(IAsyncResult result) => ((Task<int?>)result).Result;

        static Task<T> Show<T>(Func<T> answer, AsyncCallback callback, object state)
        {
            IsVisible = true;
            var task = Task.Factory.StartNew(_ => answer(), state);
            task.ContinueWith(t => { IsVisible = false; callback?.Invoke(t); });
            return task;
        }
    }
}
