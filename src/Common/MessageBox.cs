/*
 * A polling wrapper around the asynchronous Guide message box. Callers call ShowMessageBox
 * repeatedly; it returns null until the user answers, then returns the chosen button index once
 * and resets. The Showing flag stops later calls from opening a second box meanwhile.
 */
using Microsoft.Xna.Framework.GamerServices;

namespace MelraRel.Common
{
    class MessageBox
    {
        private static int? dialogResult = null;

        public static bool Showing { get; set; }

        public static int? ShowMessageBox(string title, string text, System.Collections.Generic.IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon)
        {
            // While the Guide is visible, nothing is read or started.
            if (Guide.IsVisible) return null;

            if (dialogResult != null)
            {
                int? value = dialogResult;
                dialogResult = null;
                Showing = false;
                return value;
            }
            else
            {
                if (Showing) return null;

                Showing = true;
                Guide.BeginShowMessageBox(title, text, buttons, focusButton, icon, MessageBoxEnd, null);
                return null;
            }
        }

        private static void MessageBoxEnd(System.IAsyncResult result)
        {
            // Runs in the Guide callback; the stored value is handed out by the next
            // ShowMessageBox call.
            dialogResult = Guide.EndShowMessageBox(result);
            //workaround for when the Enter key is pressed while emulating the Guide on windows
            if (!dialogResult.HasValue) dialogResult = -1;
        }
    }
}
