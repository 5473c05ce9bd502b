// Stand-in for the Gamelogic Extensions library: scoped player prefs kept in PlayerPrefs, the
// generator interfaces, the version attribute and GLMathf.Sign.
using System;
using System.Linq;
using UnityEngine;

namespace Gamelogic.Extensions
{
    public static class GLPlayerPrefs
    {
        static string Key(string scope, string key) => scope + "." + key;

        public static bool HasKey(string scope, string key) => PlayerPrefs.HasKey(Key(scope, key));
        public static int GetInt(string scope, string key, int defaultValue) => PlayerPrefs.GetInt(Key(scope, key), defaultValue);
        public static void SetInt(string scope, string key, int value) => PlayerPrefs.SetInt(Key(scope, key), value);
        public static bool GetBool(string scope, string key, bool defaultValue) => GetInt(scope, key, defaultValue ? 1 : 0) != 0;
        public static void SetBool(string scope, string key, bool value) => SetInt(scope, key, value ? 1 : 0);

        public static int[] GetIntArray(string scope, string key) =>
            PlayerPrefs.GetString(Key(scope, key)).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();

        public static void SetIntArray(string scope, string key, int[] values) =>
            PlayerPrefs.SetString(Key(scope, key), string.Join(",", values));

        public static void Save() => PlayerPrefs.Save();
    }

    public interface IGenerator
    {
        object Next();
    }

    public interface IGenerator<out T>
    {
        T Next();
    }

    [AttributeUsage(AttributeTargets.All)]
    public class VersionAttribute : Attribute
    {
        public VersionAttribute(int major, int minor, int build) { }
    }

    public static class GLMathf
    {
        public static int Sign(float x) => x > 0 ? 1 : x < 0 ? -1 : 0;
        public static int Sign(int x) => x > 0 ? 1 : x < 0 ? -1 : 0;
    }
}
