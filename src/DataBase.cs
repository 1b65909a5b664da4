/*
 * Stores int and string arrays and Vector3 values in PlayerPrefs under keys built from a base
 * name. An array named n keeps its count under n + "length" and each element under n followed by
 * its decimal index, while a Vector3 uses n + "x", "y" and "z". The add and remove helpers read
 * the whole array, build a new one and write it back through the Set methods. Every Get starts
 * from the stored count.
 */
using UnityEngine;

public class DataBase : MonoBehaviour
{

    /// <summary>
    /// Copies the stored array into one a slot longer, puts Value in the last slot and rewrites
    /// every key; a name with no stored count starts from an empty array, so the first add gives
    /// length 1.
    /// </summary>
    public static void AddValueToStringArray(string name, string Value)
    {
        string[] strArr = GetStringArray(name);
        string[] newStrArr = new string[strArr.Length+1];
        for (int i = 0; i < strArr.Length; i++) {
            newStrArr[i] = strArr[i];
        }
        newStrArr[newStrArr.Length - 1] = Value;
        SetStringArray(newStrArr, name);
    }

    /// <summary>
    /// Same steps as the string version: stored [5, 7] plus 9 is written back as [5, 7, 9], with
    /// the count key raised from 2 to 3.
    /// </summary>
    public static void AddValueToIntArray(string name, int Value)
    {
        int[] intArr = GetIntArray(name);
        int[] newIntArr = new int[intArr.Length + 1];
        for (int i = 0; i < intArr.Length; i++)
        {
            newIntArr[i] = intArr[i];
        }
        newIntArr[newIntArr.Length - 1] = Value;
        SetIntArray(newIntArr, name);
    }

    public static int wave=1;
    public static bool logo;
    public static float fx;
    public static float musik;
    /// <summary>
    /// Writes the count first, then one key per element; when the new array is shorter than a
    /// stored one, keys past the new count stay in PlayerPrefs but reads stop at the count.
    /// </summary>
    public static void SetIntArray(int[] arr, string name)
    {
        PlayerPrefs.SetInt(name + "length", arr.Length);
        for (int i = 0; i < arr.Length; i++)
        {
            PlayerPrefs.SetInt(name + i.ToString(), arr[i]);
        }
    }
    public static void SetStringArray(string[] arr, string name)
    {
        PlayerPrefs.SetInt(name + "length", arr.Length);
        for (int i = 0; i < arr.Length; i++)
        {
            PlayerPrefs.SetString(name + i.ToString(), arr[i]);
        }
    }
    public static void SetVector3(Vector3 vec, string name)
    {
        PlayerPrefs.SetFloat(name + "x", vec.x);
        PlayerPrefs.SetFloat(name + "y", vec.y);
        PlayerPrefs.SetFloat(name + "z", vec.z);
    }
    public static Vector3 GetVector3(string name)
    {
        Vector3 vec = new Vector3();
        vec.x= PlayerPrefs.GetFloat(name + "x");
        vec.y = PlayerPrefs.GetFloat(name + "y");
        vec.z = PlayerPrefs.GetFloat(name + "z");
        return vec;
    }
    public static int[] GetIntArray(string name)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a name never written yields an empty
        // array.
        int length = PlayerPrefs.GetInt(name + "length");
        int[] arr = new int[length];
        for (int i = 0; i < length; i++)
        {
            arr[i] = PlayerPrefs.GetInt(name + i.ToString());
        }
        return arr;
    }
    public static string[] GetStringArray(string name)
    {
        int length = PlayerPrefs.GetInt(name + "length");
        string[] arr = new string[length];
        for (int i = 0; i < length; i++)
        {
            arr[i] = PlayerPrefs.GetString(name + i.ToString());
        }
        return arr;
    }

    /// <summary>
    /// Copies every element except position id into an array one shorter, with j tracking the next
    /// free slot; ["a", "b", "c"] with id 1 becomes ["a", "c"] and the count drops from 3 to 2.
    /// </summary>
    public static void RemoveOneElemenStringArray(string ArrayName , int id)
    {
        int length = PlayerPrefs.GetInt(ArrayName + "length");
        string[] oldStrArr = GetStringArray(ArrayName);

        string[] newStrArr = new string[oldStrArr.Length - 1];
        int j = 0;
        for (int i = 0; i < oldStrArr.Length; i++)
        {
            if (i != id)
            {
                newStrArr[j] = oldStrArr[i];
                j++;
            }
            else { }

        }
        SetStringArray(newStrArr, ArrayName);
    }

    /// <summary>
    /// Same skip-and-compact copy as the string version: [4, 8, 6] with id 0 is saved as [8, 6].
    /// </summary>
    public static void RemoveOneElemenIntArray(string ArrayName, int id)
    {
        int length = PlayerPrefs.GetInt(ArrayName + "length");
        int[] oldIntArr = GetIntArray(ArrayName);

        int[] newIntArr = new int[oldIntArr.Length - 1];
        int j = 0;
        for (int i = 0; i < oldIntArr.Length; i++)
        {
            if (i != id)
            {
                newIntArr[j] = oldIntArr[i];
                j++;
            }
            else { }

        }
        SetIntArray(newIntArr, ArrayName);
    }

    /// <summary>
    /// Deletes the indexed keys and the length key, so a later GetIntArray reads an empty array.
    /// </summary>
    public static void RemovArray(string name)
    {
        // The count is read before its key is deleted, because the loop needs it to find the
        // indexed keys.
        int length = PlayerPrefs.GetInt(name + "length");
        for (int i = 0; i < length; i++)
        {
            PlayerPrefs.DeleteKey(name + i.ToString());
        }
        PlayerPrefs.DeleteKey(name + "length");
    }
}
