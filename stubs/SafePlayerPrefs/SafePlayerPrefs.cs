// Small replacement for the SafePlayerPrefs asset (not served by a registry): strings kept in PlayerPrefs
// beside a checksum, so that a value edited by hand reads as missing.
using UnityEngine;

namespace SafePlayerPrefs
{
    public static class SafePlayerPrefs
    {
        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.SetString(key + "_checksum", StableChecksum(key, value));
        }

        public static string GetString(string key, string defaultValue)
        {
            var value = PlayerPrefs.GetString(key, null);
            return value != null && PlayerPrefs.GetString(key + "_checksum", null) == StableChecksum(key, value) ? value : defaultValue;
        }

        private static string StableChecksum(string key, string value)
        {
            uint hash = 2166136261;
            foreach (var c in key + "|" + value) hash = (hash ^ c) * 16777619;
            return hash.ToString("X8");
        }
    }
}
