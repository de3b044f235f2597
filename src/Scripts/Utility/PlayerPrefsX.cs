using UnityEngine;
using System.Text;

[System.Serializable]
public class PlayerPrefsX : MonoBehaviour
{
    public PlayerPrefsX() {}
    ///Set a bool value for the preference with the given name
    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name , value ? 1 : 0);
    }
    ///Retrun the bool value given by the preference with the given name
    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1 ? true : false;
    }
    ///Returns the bool vlaue given by the preference with the given name. 
    ///Also has a default value incase the specified preferenece is not set
    public static bool GetBool(string name , bool defaultValue)
    {
        return !PlayerPrefs.HasKey(name) ? defaultValue : GetBool(name);
    }
    ///Sets a Vector3 to a given preference with the given key
    public static bool SetVector3(string key , Vector3 vector)
    {
        return SetFloatArray(key , new float[] {vector.x ,vector.y ,vector.z});
    }
    ///Returns the Vector3 value given by the preference with the given key
    public static Vector3 GetVector3(string key)
    {
        float[] floatArray = GetFloatArray(key);
        return floatArray.Length >= 3 ? new Vector3(floatArray[0],floatArray[1],floatArray[2]) : Vector3.zero;
    }
    ///Save an array of ints value in preferenes with the given key
    public static bool SetIntArray(string key, int[] intArray)
    {
        if (intArray.Length == 0)
            return false;
        StringBuilder value = new StringBuilder();
        int index;
        for (index = 0; index < intArray.Length  - 1; ++index)
            value.Append(intArray[index]).Append("|");
        value.Append(intArray[index]);
        try
        {
            PlayerPrefs.SetString(key, value.ToString());
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    ///Retruns an array of ints from preferences with the given key
    public static int[] GetIntArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] intValueArray = PlayerPrefs.GetString(key).Split(new char[] { '|' }); ;
            int[] intArray = new int[intValueArray.Length];
            for (int i = 0; i < intValueArray.Length; ++i)
                intArray[i] = int.Parse(intValueArray[i]);
            return intArray;
        }
        else
            return new int[0];
    }
    ///Loads an int array, and sets a default value with a given number of elements
    public static int[] GetIntArray(string key, int defaultValue , int defaultSize)
    {
        if(PlayerPrefs.HasKey(key))
            return GetIntArray(key);
        
        int[] intArray = new int[defaultSize];
        for (int i = 0; i < defaultSize; ++i)
            intArray[i] = defaultValue;
        
        return intArray;
    }
    
    ///Set a float array in key
    public static bool SetFloatArray(string key, float[] floatArray)
    {
        if (floatArray.Length == 0)
            return false;
        StringBuilder value = new StringBuilder();
        int index;
        for (index = 0; index < floatArray.Length - 1; ++index)
            value.Append(floatArray[index]).Append("|");
        value.Append(floatArray[index]);
        try
        {
            PlayerPrefs.SetString(key, value.ToString());
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    ///Load a float array in key
    public static float[] GetFloatArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] floatValueArray = PlayerPrefs.GetString(key).Split(new char[] { '|' }); ;
            float[] floatArray = new float[floatValueArray.Length];
            for (int i = 0; i < floatValueArray.Length; ++i)
                floatArray[i] = float.Parse(floatValueArray[i]);
            return floatArray;
        }
        else
            return new float[0];
    }
    
    ///Load a float array, and if failed... set a default value for each element
    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
            return GetFloatArray(key);

        float[] floatArray = new float[defaultSize];
        for (int i = 0; i < defaultSize; ++i)
            floatArray[i] = defaultValue;

        return floatArray;
    }
    
    ///Save a string array
    public static bool SetStringArray(string key, string[] stringArray , char separator)
    {
        if (stringArray.Length == 0)
            return false;
        try
        {
            PlayerPrefs.SetString(key , string.Join(separator.ToString(), stringArray));
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    ///Save a string array
    public static bool SetStringArray(string key, string[] stringArray)
    {
        return SetStringArray(key, stringArray , '\n');
    }
    ///Returns the string array with a separator
    public static string[] GetStringArray(string key, char separator)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split(separator);
        }
        else
            return new string[0];
    }
    
    ///Loads the string array in key
    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split('\n');
        }
        else
            return new string[0];
    }
    ///Loads a string array with given defautl size, and default value if not in key
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetString(key).Split(separator);

        string[] stringArray = new string[defaultSize];
        for (int i = 0; i < defaultSize; ++i)
            stringArray[i] = defaultValue;

        return stringArray;
    }
    ///Loads a string array with given defautl size, and default value if not in key
    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }
}
