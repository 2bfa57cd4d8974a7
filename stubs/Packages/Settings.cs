// Stand-in for the Xam.Plugins.Settings package (not served here): string values kept by key for
// the life of the process.
using System.Collections.Concurrent;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static SettingsStore Current { get; } = new SettingsStore();
    }

    public class SettingsStore
    {
        readonly ConcurrentDictionary<string, string> values = new ConcurrentDictionary<string, string>();

        public string GetValueOrDefault(string key, string defaultValue)
        {
            return values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            values[key] = value;
            return true;
        }
    }
}
