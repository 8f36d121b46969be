// Stand-ins for Xam.Plugins.Settings (Plugin.Settings) and Plugin.SecureStorage, which no registry
// here serves: key-value stores for strings that keep what was stored for the life of the process.
using System.Collections.Generic;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);

        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static Abstractions.ISettings Current { get; } = new SecureStorage.KeyValueStore();
    }
}

namespace Plugin.SecureStorage
{
    public interface ISecureStorage
    {
        string GetValue(string key, string defaultValue = null);

        bool SetValue(string key, string value);

        bool HasKey(string key);

        bool DeleteKey(string key);
    }

    public static class CrossSecureStorage
    {
        public static ISecureStorage Current { get; } = new KeyValueStore();
    }

    internal class KeyValueStore : ISecureStorage, Settings.Abstractions.ISettings
    {
        /// <summary>
        /// Held unencrypted in memory, whereas Plugin.SecureStorage encrypts what it saves on the
        /// device.
        /// </summary>
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public string GetValue(string key, string defaultValue = null)
        {
            lock (_values)
                return _values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public bool SetValue(string key, string value)
        {
            lock (_values)
                _values[key] = value;
            return true;
        }

        public bool HasKey(string key)
        {
            lock (_values)
                return _values.ContainsKey(key);
        }

        public bool DeleteKey(string key)
        {
            lock (_values)
                return _values.Remove(key);
        }

        public string GetValueOrDefault(string key, string defaultValue) => GetValue(key, defaultValue);

        public bool AddOrUpdateValue(string key, string value) => SetValue(key, value);
    }
}
