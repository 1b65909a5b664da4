/*
 * Persists small values in PlayerPrefs as JSON strings and reads them back with type conversion.
 * StoreValue serializes the value and saves at once. ResolveValue returns the default for a
 * missing or empty key. Otherwise it deserializes, and results that implement IConvertible are
 * converted through To, so a number read back as double still comes out as float.
 */
using System;
using MiniJSON;
using UnityEngine;

public class BaseProfile
{
    public static void StoreValue<T>(T value, string key)
    {
        var stringValue = Json.Serialize(value);
        PlayerPrefs.SetString(key, stringValue);
        PlayerPrefs.Save();
    }

    public static T ResolveValue<T>(string key, T defaultValue)
    {
        var stringValue = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(stringValue)) return defaultValue;

        var value = Json.Deserialize(stringValue);
        var convertValue = value as IConvertible;
        if (convertValue != null)
            return To<T>(convertValue);
        // Results that are not IConvertible, such as lists or dictionaries, are cast directly, and
        // the cast throws if T does not match.
        return (T) value;
    }

    #region Profile

    public static float SoundVolume
    {
        // Stored as double while MusicVolume is stored as float; both become JSON numbers, and To
        // converts them back on read.
        get { return (float) ResolveValue<double>("SoundVolume", 1.0f); }
        set { StoreValue((double) value, "SoundVolume"); }
    }

    public static float MusicVolume
    {
        get { return ResolveValue<float>("MusicVolume", 1.0f); }
        set { StoreValue(value, "MusicVolume"); }
    }

    #endregion

    #region Common

    public static T To<T>(IConvertible obj)
    {
        var t = typeof (T);
        var u = Nullable.GetUnderlyingType(t);

        // For a nullable target the value is converted to the underlying type, e.g. a stored 3
        // requested as int? becomes 3.
        if (u != null)
        {
            if (obj == null)
                return default(T);

            return (T) Convert.ChangeType(obj, u);
        }
        return (T) Convert.ChangeType(obj, t);
    }

    #endregion
}
