/*
 * Opens the help screen from the main menu and pages forward with the right arrow, checking which
 * arrows are shown. It then taps contact, and the mail intent that is written to the console is
 * captured. Console output is redirected around Run and restored in finally, so a failing script
 * does not leave later tests writing into the captured writer.
 */
using System;
using System.Collections;
using System.IO;
using MelraRel.Android.GameFramework.UI.Control;
using MelraRel.Basketball;
using Xunit;
using static Basketball.Tests.GameHarness;

namespace Basketball.Tests
{
    public class HelpTests
    {
        [Fact]
        public void TheArrowsPageThroughAndContactUsSendsAMail()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try { Run(main => Script()); }
            finally { Console.SetOut(console); }
            Assert.Contains("android.intent.action.SEND type=plain/text android.intent.extra.EMAIL=support@studio.example", output.ToString());
            Assert.Contains("support-", output.ToString());

            IEnumerable Script()
            {
                foreach (var _ in UntilFocus<MainMenuScreen>(Main.Current)) yield return _;
                foreach (var _ in Tap(75, 535)) yield return _;
                var help = (HelpScreen)Main.Current.Screens.FocusScreen;
                Assert.False(Field<Button>(help, "gobackMenuEntry").Visible);
                // Six taps go from page 0 to page 6; on the last page the next arrow is hidden and
                // the back arrow is shown.
                for (int page = 1; page < 7; page++)
                {
                    foreach (var _ in Tap(430, 465)) yield return _;
                    help = (HelpScreen)Main.Current.Screens.FocusScreen;
                    Assert.Equal(page, Field<int>(help, "page"));
                }
                Assert.False(Field<Button>(help, "nextMenuEntry").Visible);
                Assert.True(Field<Button>(help, "gobackMenuEntry").Visible);
                foreach (var _ in Tap(435, 28)) yield return _;
            }
        }
    }
}
