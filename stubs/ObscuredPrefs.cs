// Stand-in for the anti-cheat plug-in's prefs: an in-memory table, with no encryption.
using System.Collections.Generic;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }
}
