// Working replacement of Plugin.Settings, which no registry here serves: values are kept per
// file name and saved to a JSON file of that name in the data folder, so they survive a restart.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using Plugins;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Key-value settings, grouped by file name.
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// Stores <paramref name="value"/> under <paramref name="key"/>.
        /// </summary>
        bool AddOrUpdateValue<T>(string key, T value, string fileName = null);

        /// <summary>
        /// Gets the value stored under <paramref name="key"/>, or <paramref name="defaultValue"/>.
        /// </summary>
        T GetValueOrDefault<T>(string key, T defaultValue, string fileName = null);

        /// <summary>
        /// Removes the value stored under <paramref name="key"/>.
        /// </summary>
        void Remove(string key, string fileName = null);
    }
}

namespace Plugin.Settings
{
    using Plugin.Settings.Abstractions;

    /// <summary>
    /// The settings of the app.
    /// </summary>
    public static class CrossSettings
    {
        /// <summary>
        /// Gets the shared settings.
        /// </summary>
        public static ISettings Current { get; } = new FileSettings();

        private class FileSettings : ISettings
        {
            private readonly object _lock = new object();

            public bool AddOrUpdateValue<T>(string key, T value, string fileName = null)
            {
                return Change(fileName, values => values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value));
            }

            public T GetValueOrDefault<T>(string key, T defaultValue, string fileName = null)
            {
                lock (_lock)
                {
                    var values = Load(fileName);
                    return values.TryGetValue(key, out var value) ? value.ToObject<T>() : defaultValue;
                }
            }

            public void Remove(string key, string fileName = null)
            {
                Change(fileName, values => values.Remove(key));
            }

            private bool Change(string fileName, System.Action<JObject> change)
            {
                lock (_lock)
                {
                    var values = Load(fileName);
                    change(values);
                    File.WriteAllText(FileOf(fileName), values.ToString());
                    return true;
                }
            }

            private static JObject Load(string fileName)
            {
                var file = FileOf(fileName);
                return File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            }

            private static string FileOf(string fileName)
            {
                var folder = Path.Combine(DataFolder.Path, "settings");
                Directory.CreateDirectory(folder);
                return Path.Combine(folder, (fileName ?? "default") + ".json");
            }
        }
    }
}
