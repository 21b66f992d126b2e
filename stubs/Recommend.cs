// Stand-in for the cross-promotion service: it has no fill here, so Recommend stays null and
// Refreshed never fires; the game's own fallback (a fixed store address) runs instead.
using System;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Android.GameFramework
{
    public class RecommendApp
    {
        public Texture2D IconTexture { get; }
        public Texture2D Icon346x200Texture { get; }
        public void AppDownload(object sender, EventArgs e) { }
    }

    public class RecommendGameManager
    {
        public static RecommendGameManager Current { get; private set; }

        public static void Initialize(GraphicsDevice device, int id) => Current = new RecommendGameManager();

        public RecommendApp Recommend => null;
        public event Action<RecommendApp> Refreshed;
        public void NextRecommend() { }
        public void OnDeactivated() { }
    }
}
