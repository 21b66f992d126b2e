/*
 * Shows a portrait quit dialog over a mask, with exit, cancel and try buttons and a recommendation
 * banner. LoadContent builds everything through a private ContentManager. UnloadContent unloads
 * that manager, which disposes every texture loaded through it, including the pressed-state
 * textures the Pressed handlers load on demand. Each button swaps to its pressed texture on
 * Pressed and acts on Released. The try button and the banner both start the current
 * recommendation's download or, when there is none, open a store page; exit stops music and ends
 * the game; cancel and the back key only close the screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.Android.GameFramework;
using Android.Content;
using MelraRel.Android.GameFramework.UI.Control;
using System.ComponentModel;
using Basketball;

namespace MelraRel.Basketball
{
    public class QuitConfirmScreen : GameScreen
    {
        /// <summary>
        /// The try button; its release handler is also used by the banner, so both buttons trigger
        /// the same download-or-store action.
        /// </summary>
        private Button downloadMenuEntry;
        private Button okMenuEntry;
        private Button cancelMenuEntry;
        private Button recommendMenuEntry;
        private bool isRecommend;//是否含有推荐
        private bool isRecommendRefreshed;//获取推荐是否完成
        /// <summary>
        /// Top-left corner of the recommendation banner, placed above the row of three buttons at y
        /// = 524.
        /// </summary>
        private Vector2 recommendPosition = new Vector2(67, 305);
        /// <summary>
        /// Owned by this screen alone; everything loaded through it is released together in
        /// UnloadContent, so its textures must not be used after the screen unloads.
        /// </summary>
        private ContentManager contentManager;

        public QuitConfirmScreen()
        {
            this.Orientation = DisplayOrientation.Portrait;
            Name = "QuitConfirmScreen";
        }

        protected override void LoadContent()
        {
            // A new manager per screen shares the game's services but not a content cache, so
            // unloading it here leaves assets loaded by other screens alone.
            contentManager = new ContentManager(Main.Current.Services, "Content");

            // The background layer at ZIndex 1 sits beneath the menu layer at ZIndex 2, so the
            // buttons draw over the dialog art.
            Layer backgroundLayer = this.CreateLayer();
            backgroundLayer.ZIndex = 1;
            Layer MenuLayer = CreateLayer();
            MenuLayer.ZIndex = 2;
            // Moves the ad to the bottom using the back-buffer height; UnloadContent makes the
            // same call when leaving.
            BasketballActivity.setAdPositionBottom(Context.Graphics.PreferredBackBufferHeight);
            this.BackKeyPressed += new EventHandler<CancelEventArgs>(Screen_BackKeyPressed);
            // Each texture name is a format string whose placeholder is filled with the theme
            // name, fixed to Classic throughout this screen.
            backgroundLayer.AddChild(new Background
            {
                Image = contentManager.Load<Texture2D>(string.Format(Resources.T_bg_quite_mask, "Classic"))
            });
            backgroundLayer.AddChild(new Label()
            {
                Background = contentManager.Load<Texture2D>(string.Format(Resources.T_bg_quit, "Classic")),
                Position = new Vector2(32, 125),
            });

            Texture2D downloadMenuEntryNormalTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_button_try, "Classic"));
            downloadMenuEntry = new Button();
            downloadMenuEntry.Background = downloadMenuEntryNormalTexture;
            downloadMenuEntry.Position = new Vector2(60, 524);
            // The click area is set explicitly to the texture's size at the button position, from
            // (60,524) across the texture width and height; the other buttons here set no
            // ClickBounds.
            downloadMenuEntry.ClickBounds = new Rectangle(60, 524, downloadMenuEntryNormalTexture.Width, downloadMenuEntryNormalTexture.Height);
            downloadMenuEntry.Pressed += new EventHandler<TouchEventArgs>(downloadMenuEntrySelected);
            downloadMenuEntry.Released += new EventHandler<TouchEventArgs>(downloadMenuEntryReleased);
            MenuLayer.AddChild(downloadMenuEntry);

            Texture2D recommendMenuEntryTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_quit_recommand, "Classic"));
            recommendMenuEntry = new Button();
            recommendMenuEntry.Background = recommendMenuEntryTexture;
            recommendMenuEntry.Position = recommendPosition;
            // The banner has no Pressed handler and reuses the try button's release handler, so
            // releasing it also resets the try button's texture before the download or store
            // action.
            recommendMenuEntry.Released += new EventHandler<TouchEventArgs>(downloadMenuEntryReleased);
            MenuLayer.AddChild(recommendMenuEntry);
            

            Texture2D okMenuEntryNormalTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_button_exit, "Classic"));
            okMenuEntry = new Button();
            okMenuEntry.Background = okMenuEntryNormalTexture;
            okMenuEntry.Position = new Vector2(188, 524);
            okMenuEntry.Pressed += new EventHandler<TouchEventArgs>(OkMenuEntrySelected);
            okMenuEntry.Released += new EventHandler<TouchEventArgs>(okMenuEntry_Released);
            MenuLayer.AddChild(okMenuEntry);

            Texture2D cancelMenuEntryNormalTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_quit_button_cancel, "Classic"));
            cancelMenuEntry = new Button();
            cancelMenuEntry.Background = cancelMenuEntryNormalTexture;
            cancelMenuEntry.Position = new Vector2(324, 524);
            cancelMenuEntry.Pressed += new EventHandler<TouchEventArgs>(CancelMenuEntrySelected);
            cancelMenuEntry.Released += new EventHandler<TouchEventArgs>(cancelMenuEntry_Released);
            MenuLayer.AddChild(cancelMenuEntry);

            // If a recommendation is already available, its 346x200 icon replaces the bundled
            // banner art; otherwise the bundled texture stays.
            if (RecommendGameManager.Current.Recommend != null)
            {
                recommendMenuEntry.Background = RecommendGameManager.Current.Recommend.Icon346x200Texture;
            }
            base.LoadContent();
        }
        /// <summary>
        /// Back closes only this dialog, the same as the cancel button.
        /// </summary>
        private void Screen_BackKeyPressed(object sender, CancelEventArgs e)
        {
            ExitScreen();
        }
        //获取数据执行更新推荐图片
        private void Current_Refreshed(RecommendApp recommend)
        {
            // Replaces the banner art with the refreshed recommendation's 346x200 icon.
            recommendMenuEntry.Background = recommend.Icon346x200Texture;
        }
        public override void UnloadContent()
        {
            // Detaches the refresh handler before the content manager is unloaded, so a later
            // refresh does not assign a texture to a button on a screen that is gone.
            RecommendGameManager.Current.Refreshed -= Current_Refreshed;
            // Restores the same bottom ad placement that LoadContent set.
            BasketballActivity.setAdPositionBottom(Context.Graphics.PreferredBackBufferHeight);

            // Disposes every texture this screen loaded, normal and pressed states alike.
            contentManager.Unload();
            base.UnloadContent();
        }
        private void OkMenuEntrySelected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            // Loading the pressed texture on every press costs little after the first time,
            // because ContentManager returns its cached instance for an asset name it has already
            // loaded.
            Texture2D okMenuEntryOnTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_button_exit_on, "Classic"));
            okMenuEntry.Background = okMenuEntryOnTexture;
        }
        private void CancelMenuEntrySelected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            Texture2D cancelMenuEntryOnTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_quit_button_cancel_on, "Classic"));
            cancelMenuEntry.Background = cancelMenuEntryOnTexture;
            
            // Pressing cancel already detaches the refresh handler, before the release closes the
            // screen.
            RecommendGameManager.Current.Refreshed -= Current_Refreshed;//取消刷新事件
        }
        //推荐banner事件
        private void recommendMenuEntry_Released(object sender, TouchEventArgs e)
        {
            // Same choice as downloadMenuEntryReleased: a known recommendation handles its own
            // download, and otherwise a store-details URI is opened.
            if(RecommendGameManager.Current.Recommend!=null)
            {
                RecommendGameManager.Current.Recommend.AppDownload(null, null);//点击推荐图片执行推荐事件,为空则下载推荐
            }else
            {
                Intent mkt = Intent.ParseUri("market://details?id=com.example.games.coinmania", IntentUriType.None);
                Microsoft.Xna.Framework.Game.Activity.StartActivity(mkt);
            }
            
        }
        //下载banner 事件
        private void downloadMenuEntrySelected(object sender, TouchEventArgs e)
        {
            // The press only shows the highlighted try texture; the action waits for the release.
            Texture2D downloadMenuEntryOnTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_button_try_on, "Classic"));
            downloadMenuEntry.Background = downloadMenuEntryOnTexture;
        }
        private void downloadMenuEntryReleased(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            // The release first restores the normal try texture, undoing the press highlight.
            Texture2D downloadMenuEntryOnTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_button_try, "Classic"));
            downloadMenuEntry.Background = downloadMenuEntryOnTexture;

            // The recommendation is read once into a local, so the null check and the call act on
            // the same object.
            RecommendApp recommend = RecommendGameManager.Current.Recommend;
            if (recommend != null)
            {
                recommend.AppDownload(null, null);//点击推荐图片执行推荐事件,为空则下载推荐
            }
            else//没有获取到推荐数据默认推荐coinmania
            {
                // Without a recommendation, a store-details URI is parsed into an Intent and
                // started from the game's Android Activity.
                Intent mkt = Intent.ParseUri("market://details?id=com.example.games.coinmania", IntentUriType.None);
                Microsoft.Xna.Framework.Game.Activity.StartActivity(mkt);
            }
        
        }
        //取消banner事件
        private void cancelMenuEntry_Released(object sender, TouchEventArgs e)
        {
            // A cancel release closes only this dialog; the pressed texture set earlier is
            // disposed with the rest on unload.
            ExitScreen();
        }
        private void okMenuEntry_Released(object sender, TouchEventArgs e)
        {
            // Music is stopped before Exit only when it is currently playing.
            if (MediaPlayer.State == MediaState.Playing)
            {
                MediaPlayer.Stop();
            }
            Main.Current.Exit();
        }
        /// <summary>
        /// Update and Draw add nothing beyond the base screen's behaviour.
        /// </summary>
        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            base.Update(elapsedTime, totalTime);
        }
        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            base.Draw(spriteBatch, elapsedTime, totalTime);
        }
    }
}
