/// <summary>
/// Save helpers over UnityEngine.PlayerPrefs; a bool is kept as the int 1 or 0.
/// </summary>
public static class UitlPlayerPrefabs
{
    /// <summary>
    /// Named like Unity's class so callers write UitlPlayerPrefabs.PlayerPrefs; inside it the full
    /// UnityEngine name is required, since plain PlayerPrefs here means this nested class.
    /// </summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            UnityEngine.PlayerPrefs.SetFloat(key, value);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            // A missing key reads as the default; any stored int other than 1 reads false, e.g. 2
            // gives false.
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            // Stored as an int so GetBool can read it back with PlayerPrefs.GetInt.
            UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }
}
