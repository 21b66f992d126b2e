/*
 * Runs the app to check the sound toggle on the settings panel, the quit prompt on Back, the
 * rating prompt on the fifth start, and the start count saved when the game is left through the
 * quit dialog. Each run count is seeded in shared state before Run, so the menu sees a known
 * count.
 */
using System.Collections;
using MelraRel.Android.GameFramework;
using MelraRel.Basketball;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Basketball.Tests.GameHarness;

namespace Basketball.Tests
{
    public class MainMenuTests
    {
        [Fact]
        public void SoundIsToggledAndSavedFromTheSettingsPanelAndBackAsksToQuit()
        {
            Run(main => Script());

            IEnumerable Script()
            {
                foreach (var _ in UntilFocus<MainMenuScreen>(Main.Current)) yield return _;
                // Sound is set on both in saved state and in the bank, so the first toggle turns
                // it off.
                StateManager.Shared.Set("IsPlaySound", true);
                Main.Current.variableBank.IsPlaySound = true;
                foreach (var _ in Tap(300, 628)) yield return _;
                foreach (var _ in Frames(15)) yield return _;
                foreach (var _ in Tap(386, 644)) yield return _;
                Assert.False(AudioManager.Current.IsPlaySounds);
                // The toggle is read back through a separately made StateManager, not through the
                // bank.
                Assert.False(new StateManager("__AEState").Get<bool>("IsPlaySound"));
                foreach (var _ in Tap(386, 644)) yield return _;
                Assert.True(AudioManager.Current.IsPlaySounds);
                Assert.True(new StateManager("__AEState").Get<bool>("IsPlaySound"));

                foreach (var _ in PressKey(Keys.Escape)) yield return _;
                Assert.IsType<QuitConfirmScreen>(Main.Current.Screens.FocusScreen);
                Assert.NotNull(Main.Current.Screens.GetScreen("MainMenuScreen"));
            }
        }

        [Fact]
        public void TheRatingPromptShowsOnTheFifthRunOnly()
        {
            // A stored count of 4 makes this the fifth start, and ForgetRatingPrompt removes the
            // answered flag that the harness sets, so the prompt shows.
            StateManager.Shared.Set("runCount", 4);
            ForgetRatingPrompt();
            Run(main => UntilFocus<RatingConfirmScreen>(main));

            // Same count again, but the prompt was already shown once, so it must not come back
            // within 10 frames of the menu.
            StateManager.Shared.Set("runCount", 4);
            bool prompted = false;
            Run(main => Script(main));

            IEnumerable Script(Main main)
            {
                foreach (var _ in UntilFocus<MainMenuScreen>(main)) yield return _;
                foreach (var _ in Frames(10)) yield return _;
                prompted = main.Screens.GetScreen("RatingConfirmScreen") != null;
            }

            Assert.False(prompted);
        }

        [Fact]
        public void LeavingByTheQuitDialogsExitSavesTheStartCount()
        {
            // Starting from 40, the saved count must be 41 after the dialog's exit.
            StateManager.Shared.Set("runCount", 40);
            Run(main => Script());

            // Not ended by the script: only the dialog's Exit ends this game.
            IEnumerable Script()
            {
                foreach (var _ in UntilFocus<MainMenuScreen>(Main.Current)) yield return _;
                foreach (var _ in PressKey(Keys.Escape)) yield return _;
                // (243, 549) is the dialog's exit; if 30 frames pass without the game ending, the
                // script throws and Run reports a failure.
                foreach (var _ in Tap(243, 549)) yield return _;
                foreach (var _ in Frames(30)) yield return _;
                throw new System.Exception("Exit did not end the game");
            }

            Assert.Equal(41, new StateManager("__AEState").Get<int>("runCount"));
        }
    }
}
