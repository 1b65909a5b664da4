/*
 * Checks the PlayerPrefs helpers in DataBase and BaseProfile. An array is stored as key + "length"
 * holding the count and key + index holding each element, and the Add, Remove and RemovArray
 * helpers rewrite that layout. Keys that were never saved come back as an empty array, a zero
 * vector or the default passed in.
 */
using UnityEngine;
using Xunit;

public class Job24_SavedData : SceneTest
{
    [Fact]
    public void ArraysVectorsAndProfileValuesKeepInPlayerPrefs()
    {
        DataBase.SetIntArray(new[] { 3, 0, 7 }, "plaser");
        Assert.Equal(new[] { 3, 0, 7 }, DataBase.GetIntArray("plaser"));
        // Saving three values under "plaser" writes "plaserlength" as 3 and the last element under
        // "plaser2".
        Assert.Equal(3, PlayerPrefs.GetInt("plaserlength"));
        Assert.Equal(7, PlayerPrefs.GetInt("plaser2"));
        DataBase.SetStringArray(new[] { "a", "b" }, "names");
        Assert.Equal(new[] { "a", "b" }, DataBase.GetStringArray("names"));
        DataBase.SetVector3(new Vector3(1.5f, -2f, 4f), "pos");
        Assert.Equal(new Vector3(1.5f, -2f, 4f), DataBase.GetVector3("pos"));
        Assert.Equal(Vector3.zero, DataBase.GetVector3("never"));

        // Both volumes read 1 before anything is stored, and ResolveValue returns its default for
        // a missing key.
        Assert.Equal(1f, BaseProfile.SoundVolume);
        Assert.Equal(1f, BaseProfile.MusicVolume);
        Assert.True(BaseProfile.ResolveValue("AdsEnabled", true));
        BaseProfile.SoundVolume = 0.25f;
        BaseProfile.MusicVolume = 0.6f;
        BaseProfile.StoreValue(false, "AdsEnabled");
        BaseProfile.StoreValue("x", "name");
        Assert.Equal(0.25f, BaseProfile.SoundVolume);
        Assert.Equal(0.6f, BaseProfile.MusicVolume);
        // AdsProfiler.AdsEnabled reads the "AdsEnabled" value stored through BaseProfile.
        Assert.False(AdsProfiler.AdsEnabled);
        Assert.Equal("x", BaseProfile.ResolveValue("name", ""));
        // A volume of 0 is kept as 0 and not replaced by the default of 1.
        BaseProfile.MusicVolume = 0f;
        Assert.Equal(0f, BaseProfile.MusicVolume);
    }

    [Fact]
    public void AddAppendsToMissingOrSavedArrayAndRemoveDropsOneKeepingOrder()
    {
        Assert.Empty(DataBase.GetIntArray("ints"));
        // Adding to a key that holds no array starts a new one.
        DataBase.AddValueToIntArray("ints", 5);
        DataBase.AddValueToIntArray("ints", 6);
        DataBase.AddValueToIntArray("ints", 8);
        Assert.Equal(new[] { 5, 6, 8 }, DataBase.GetIntArray("ints"));
        // Removing index 1 from 5, 6, 8 keeps the others in order.
        DataBase.RemoveOneElemenIntArray("ints", 1);
        Assert.Equal(new[] { 5, 8 }, DataBase.GetIntArray("ints"));
        // SetIntArray overwrites the saved array even when the new one is shorter.
        DataBase.SetIntArray(new[] { 9 }, "ints");
        Assert.Equal(new[] { 9 }, DataBase.GetIntArray("ints"));
        DataBase.RemovArray("ints");
        Assert.Empty(DataBase.GetIntArray("ints"));

        Assert.Empty(DataBase.GetStringArray("strs"));
        DataBase.AddValueToStringArray("strs", "a");
        DataBase.AddValueToStringArray("strs", "b");
        DataBase.AddValueToStringArray("strs", "c");
        // Index 0 drops "a", then index 1 drops "c", leaving "b".
        DataBase.RemoveOneElemenStringArray("strs", 0);
        Assert.Equal(new[] { "b", "c" }, DataBase.GetStringArray("strs"));
        DataBase.RemoveOneElemenStringArray("strs", 1);
        Assert.Equal(new[] { "b" }, DataBase.GetStringArray("strs"));
    }
}
