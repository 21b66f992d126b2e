/*
 * Holds each value as its own JSON text in a dictionary. Set serializes at once, Get deserializes
 * on each read, and Save writes the whole dictionary as one JSON object. Shared is a common
 * instance; a store made for a directory reloads whatever was last saved there.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using MelraRel.WP7.GameFramework;

namespace MelraRel.Android.GameFramework
{
    /// <summary>
    /// A key-value store kept in isolated storage under its own directory. Values are copied when set
    /// and written to storage by Save.
    /// </summary>
    public class StateManager
    {
        /// <summary>
        /// Fields are serialized as well as properties, and NaN or infinite floats are written as
        /// named literals instead of failing.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        public static StateManager Shared { get; } = new StateManager("__AEState");

        private readonly string path;
        private readonly Dictionary<string, string> values;

        public StateManager(string directory)
        {
            path = Path.Combine(directory, "state.json");
            string saved = IsolatedStorageHelper.Get<string>(path);
            // A null read means nothing has been saved yet, so the store starts empty.
            values = saved == null ? new Dictionary<string, string>() : JsonSerializer.Deserialize<Dictionary<string, string>>(saved);
        }

        public void Set<T>(string key, T value) => values[key] = JsonSerializer.Serialize(value, options);

        /// <summary>
        /// A missing key yields default(T); a stored value that doesn't fit T throws from the
        /// deserializer.
        /// </summary>
        public T Get<T>(string key) => values.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json, options) : default(T);

        public bool Contains(string key) => values.ContainsKey(key);

        public void Remove(string key) => values.Remove(key);

        public void Save() => IsolatedStorageHelper.Save(path, JsonSerializer.Serialize(values));
    }
}
