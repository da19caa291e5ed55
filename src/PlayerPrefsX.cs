/*
 * Stores arrays and vectors in PlayerPrefs by joining their elements into one string with a
 * separator, and splits the string again when reading. Numbers and bools use '|'; strings use a
 * newline unless a separator character is passed. Setters return false for an empty array or when
 * PlayerPrefs.SetString throws. Getters return an empty array, or a filled default array, when the
 * key is absent. Numbers are turned into text and parsed back with the current culture's
 * formatting.
 */
using UnityEngine;
using System.Text;
using System;

public static class PlayerPrefsX
{
    #region Vector
    /// <summary>
    /// Saved as a three-element float array, so (1, 2.5, 0) becomes "1|2.5|0".
    /// </summary>
    public static bool SetVector3(string key, Vector3 vector)
    {
        return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
    }

    public static Vector3 GetVector3(string key)
    {
        float[] floatArray = GetFloatArray(key);
        // A missing key gives an empty array and so Vector3.zero. A stored array longer than three
        // uses only its first three values.
        if (floatArray.Length < 3)
        {
            return Vector3.zero;
        }
        return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
    }
    #endregion
    #region Bool
    public static bool SetBoolArray(string key, params bool[] boolArray)
    {
        // An empty array writes nothing, so a later get returns the missing-key result.
        if (boolArray.Length == 0)
        {
            return false;
        }
        StringBuilder stringBuilder = new StringBuilder();
        // A separator is added after every element except the last, so {true, false} becomes
        // "True|False".
        for (int i = 0; i < boolArray.Length - 1; i++)
        {
            stringBuilder.Append(boolArray[i]).Append("|");
        }
        stringBuilder.Append(boolArray[boolArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static bool[] GetBoolArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
            bool[] boolArray = new bool[stringArray.Length];
            for (int i = 0; i < stringArray.Length; i++)
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case and throws on any
                // other text.
                boolArray[i] = Convert.ToBoolean(stringArray[i]);
            }
            return boolArray;
        }
        return new bool[0];
    }

    /// <summary>
    /// When the key exists, the stored array is returned whatever its length. Only a missing key
    /// gives defaultSize copies of defaultValue.
    /// </summary>
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetBoolArray(key);
        }
        bool[] array = new bool[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            array[i] = defaultValue;
        }
        return array;
    }
    #endregion
    #region Int
    public static bool SetIntArray(string key, params int[] intArray)
    {
        if (intArray.Length == 0)
        {
            return false;
        }
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < intArray.Length - 1; i++)
        {
            stringBuilder.Append(intArray[i]).Append("|");
        }
        stringBuilder.Append(intArray[intArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static int[] GetIntArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
            int[] intArray = new int[stringArray.Length];
            for (int i = 0; i < stringArray.Length; i++)
            {
                // Convert.ToInt32 throws if a key holds text that is not a whole number.
                intArray[i] = Convert.ToInt32(stringArray[i]);
            }
            return intArray;
        }
        return new int[0];
    }

    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetIntArray(key);
        }
        int[] array = new int[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            array[i] = defaultValue;
        }
        return array;
    }
    #endregion
    #region Float

    public static bool SetFloatArray(string key, params float[] floatArray)
    {
        if (floatArray.Length == 0)
        {
            return false;
        }
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < floatArray.Length - 1; i++)
        {
            // Each float is written with its default ToString formatting, so {1.5, 2} becomes
            // "1.5|2" in a culture that uses a dot for decimals.
            stringBuilder.Append(floatArray[i]).Append("|");
        }
        stringBuilder.Append(floatArray[floatArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static float[] GetFloatArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
            float[] floatArray = new float[stringArray.Length];
            for (int i = 0; i < stringArray.Length; i++)
            {
                // Convert.ToSingle parses with the current culture, so the stored text must use
                // the same decimal mark that was used when writing.
                floatArray[i] = Convert.ToSingle(stringArray[i]);
            }
            return floatArray;
        }
        return new float[0];
    }

    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetFloatArray(key);
        }
        float[] array = new float[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            array[i] = defaultValue;
        }
        return array;
    }
    #endregion
    #region String
    public static bool SetStringArray(string key, char separator, params string[] stringArray)
    {
        if (stringArray.Length == 0)
        {
            return false;
        }
        try
        {
            // String.Join puts the separator only between elements. An element that itself
            // contains the separator splits into extra elements when it is read back.
            PlayerPrefs.SetString(key, String.Join(separator.ToString(), stringArray));
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static bool SetStringArray(string key, params string[] stringArray)
    {
        // Uses a newline as the separator and returns the char overload's result unchanged.
        if (!SetStringArray(key, "\n"[0], stringArray))
        {
            return false;
        }
        return true;
    }

    public static string[] GetStringArray(string key, char separator)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // An empty stored string splits into one empty element, not into an empty array.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        return new string[0];
    }

    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split("\n"[0]);
        }
        return new string[0];
    }

    /// <summary>
    /// Works like the two-argument get, except that a missing key gives defaultSize copies of
    /// defaultValue instead of an empty array.
    /// </summary>
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split(separator);
        }
        string[] array = new string[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            array[i] = defaultValue;
        }
        return array;
    }

    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        return GetStringArray(key, "\n"[0], defaultValue, defaultSize);
    }
    #endregion

}
