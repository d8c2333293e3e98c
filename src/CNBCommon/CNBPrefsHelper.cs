/*
 * Keeps typed values in Unity's PlayerPrefs. SaveValue stores ints and bools as ints, and anything
 * else as its ToString text. GetValue reads a key back by the requested type, or returns the
 * default when the key was never saved.
 */
using UnityEngine;

namespace CNBCommon
{
    /// <summary>
    /// Typed values on PlayerPrefs: int, bool (saved as 0 or 1) and string.
    /// </summary>
    public class CNBPrefsHelper : Singleton<CNBPrefsHelper>
    {
        public void SaveValue<T>(string key, T value)
        {
            if (value is int || value is bool)
            {
                // Convert.ToInt32 stores true as 1 and false as 0. On reading, ChangeType turns
                // any non-zero int back into true.
                PlayerPrefs.SetInt(key, System.Convert.ToInt32(value));
            }
            else
            {
                PlayerPrefs.SetString(key, value.ToString());
            }
        }

        public T GetValue<T>(string key, T defaultValue)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultValue;
            }
            if (typeof(T) == typeof(int) || typeof(T) == typeof(bool))
            {
                return (T)System.Convert.ChangeType(PlayerPrefs.GetInt(key), typeof(T));
            }
            // Only string works here: any other T throws InvalidCastException once its key exists.
            return (T)(object)PlayerPrefs.GetString(key);
        }
    }
}
