/*
 * Checks that every asset name the game's Resources class builds under the zh-CN UI culture can be
 * loaded through MonoGame's content pipeline. ChineseAssetNames switches the culture, loads a
 * separate collectible copy of the game assembly so its Resources fields take their values under
 * zh-CN, collects the values containing zh_CN, and then restores the culture. The test then runs
 * the game through GameHarness, and its script loads each name either as a font, measuring the
 * text drawn with it, or as a texture.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using MelraRel.Basketball;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static Basketball.Tests.GameHarness;

namespace Basketball.Tests
{
    public class ChineseCultureTests
    {
        /// <summary>
        /// The asset names Resources builds under zh-CN, each with the text the code draws with it,
        /// read from a copy of the game loaded in that culture.
        /// </summary>
        static Dictionary<string, string> ChineseAssetNames()
        {
            var culture = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            try
            {
                // Static fields take their values once per loaded assembly, so a fresh load
                // context yields a copy whose fields are set while zh-CN is current.
                var copy = new AssemblyLoadContext("zh-CN", isCollectible: true).LoadFromAssemblyPath(typeof(Main).Assembly.Location);
                var resources = copy.GetType("MelraRel.Basketball.Resources");
                string Text(string name) => (string)resources.GetProperty(name).GetValue(null);
                // Keyed by an asset name's last path segment; measuring this text with the font
                // makes any character the font lacks fail the test.
                var texts = new Dictionary<string, string>
                {
                    ["Arial_14"] = "Loading" + Text("M_version_prefix") + "1.0.4",
                    ["continuous"] = "0123456789" + Text("M_hits"),
                    ["mode"] = Text("M_classic") + Text("M_challenge50") + Text("M_challenge100"),
                };
                // string.Format fills any placeholders, turning a name with {0} into its Classic
                // form, while names without placeholders pass unchanged. Names not in texts get
                // null and are loaded as textures; a repeated name would make ToDictionary throw.
                return resources.GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Select(f => (string)f.GetValue(null)).Where(name => name.Contains("zh_CN"))
                    .ToDictionary(name => string.Format(name, "Classic", 1), name => texts.GetValueOrDefault(name.Split('\\').Last()));
            }
            finally
            {
                // Restored even when loading fails, so the zh-CN culture does not leak into later
                // tests on this thread.
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void EveryChineseAssetNameLoads()
        {
            var names = ChineseAssetNames();
            Assert.Equal("经典模式挑战50分挑战100分", names[@"Fonts\zh_CN\mode"]);
            Assert.Contains(@"Textures\zh_CN\Classic\homepage\bg_basket_homepage", names.Keys);
            Run(main => Script(main));

            IEnumerable Script(Main main)
            {
                var content = new ContentManager(main.Services, "Content");
                foreach (var (name, text) in names)
                {
                    // A name that has text is a font and is checked by measuring; any other name
                    // is a texture.
                    if (text != null) content.Load<SpriteFont>(name).MeasureString(text);
                    else content.Load<Texture2D>(name);
                }
                yield break;
            }
        }
    }
}
