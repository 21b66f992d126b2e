using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;

namespace MelraRel.Android.GameFramework
{
    /// <summary>Named groups of content, loaded once by key and shared by every screen.</summary>
    public class BackgroundContentManager
    {
        private readonly IServiceProvider services;
        private readonly Dictionary<string, ContentManager> groups = new Dictionary<string, ContentManager>();
        private readonly Dictionary<string, object> assets = new Dictionary<string, object>();

        public BackgroundContentManager(IServiceProvider services)
        {
            this.services = services;
        }

        /// <summary>Loads are synchronous, so nothing is ever left pending.</summary>
        public bool IsLoaded => true;

        public void Load<T>(string group, string key, string assetName)
        {
            if (!groups.TryGetValue(group, out var content))
                groups[group] = content = new ContentManager(services, "Content");
            assets[group + "/" + key] = content.Load<T>(assetName);
        }

        public T Get<T>(string group, string key) => (T)assets[group + "/" + key];
    }
}
