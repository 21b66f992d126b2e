/*
 * Builds three layers in LoadContent: a flat background, a row of invisible tab buttons plus a
 * Local button, and the score rows. A tab's Released event calls ShowMode, which records modeIndex
 * and rebuilds the rows from Leaderboard.Current for that mode. Draw then writes the tab titles
 * over the layers, with the title at modeIndex in gold. Context.GameModes must be set and
 * non-empty, and HSModeFont must be set, before the screen loads.
 */
using System;
using System.Linq;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.UI.Control;
using MelraRel.Android.GameFramework.XNA.AEHighScore;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Android.GameFramework.XNA.UI
{
    /// <summary>Which mode the online board opens on: the last one submitted to, or mode 0.</summary>
    public enum HighScoreListType { Local, ModeIndex }

    /// <summary>
    /// The online leaderboard: a tab per game mode, written in HSModeFont, over the mode's entries,
    /// best first, each score shown by the mode's ScoreFormat. "Local" goes to LocalBackScreen.
    /// </summary>
    public class HighScoreScreen : GameScreen
    {
        private const int RowCount = 10;
        private Layer rows;
        private int modeIndex;

        public SpriteFont HSModeFont { get; set; }
        public GameScreen LocalBackScreen { get; set; }
        public HighScoreListType highScoreListType { get; set; }

        protected override void LoadContent()
        {
            var modes = Context.GameModes;
            var background = CreateLayer();
            background.AddChild(new Label { Background = new Color(20, 24, 48).ToTexture2D(Context.GraphicsDevice, 1, 1), Width = 480, Height = 800 });
            var tabs = CreateLayer();
            tabs.ZIndex = 1;
            // Integer division: three modes give tabs 160 wide at x 0, 160 and 320; with no modes
            // this divides by zero.
            int tabWidth = 480 / modes.Length;
            for (int i = 0; i < modes.Length; i++)
            {
                // The copy gives each tab's handler its own index, not the loop's final value.
                int index = i;
                var tab = new Button { ClickBounds = new Rectangle(i * tabWidth, 20, tabWidth, 60) };
                tab.Released += (s, e) => ShowMode(index);
                tabs.AddChild(tab);
            }
            var local = new Button { Text = "Local", Position = new Vector2(200, 730), ClickBounds = new Rectangle(160, 710, 160, 70) };
            // Navigate replaces this screen with LocalBackScreen; with none set, the button does
            // nothing.
            local.Released += (s, e) => { if (LocalBackScreen != null) Navigate(LocalBackScreen); };
            tabs.AddChild(local);
            rows = CreateLayer();
            rows.ZIndex = 2;
            // FindIndex returns -1 when no mode's name matches the last submitted mode, and the
            // board then opens on mode 0.
            int submitted = Array.FindIndex(modes, m => m.ModeName == Leaderboard.Current.LastSubmittedMode);
            ShowMode(highScoreListType == HighScoreListType.Local && submitted >= 0 ? submitted : 0);
            base.LoadContent();
        }

        private void ShowMode(int index)
        {
            modeIndex = index;
            var mode = Context.GameModes[index];
            rows.Clear();
            foreach (var data in Leaderboard.Current.GetScores(mode).Take(RowCount))
            {
                // Rank 1 sits at y 120 and rank 10 at y 615, each row 55 lower than the one
                // before.
                float y = 120 + (data.Rank - 1) * 55;
                rows.AddChild(new Label { Text = data.Rank + ". " + data.Nickname, Position = new Vector2(30, y) });
                rows.AddChild(new Label { Text = FormatScore(mode, data.Score), Position = new Vector2(340, y) });
            }
        }

        private static string FormatScore(GameMode mode, int score) =>
            mode.ScoreFormat == ScoreFormat.UseStopwatch ? TimeSpan.FromSeconds(score).ToString(@"mm\:ss") : score.ToString();

        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            base.Draw(spriteBatch, elapsedTime, totalTime);
            var modes = Context.GameModes;
            int tabWidth = 480 / modes.Length;
            spriteBatch.Begin();
            for (int i = 0; i < modes.Length; i++)
            {
                var size = HSModeFont.MeasureString(modes[i].DisplayName);
                // Centres each title in its tab horizontally and on y 50, the middle of the tab's
                // span from 20 to 80.
                spriteBatch.DrawString(HSModeFont, modes[i].DisplayName, new Vector2(i * tabWidth + (tabWidth - size.X) / 2, 50 - size.Y / 2),
                    i == modeIndex ? Color.Gold : Color.Gray);
            }
            spriteBatch.End();
        }
    }
}
