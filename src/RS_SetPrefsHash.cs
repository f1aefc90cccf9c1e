using UnityEngine;

public class RS_SetPrefsHash : MonoBehaviour
{
    public static RS_SetPrefsHash myScript;

    void Awake()
    {
        myScript = this;
    }

    /// <summary>
    /// Stores a first-run default: a key already set keeps its value, so progress is never overwritten.
    /// </summary>
    public void SetHashPrefs_String(string key, string value)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetString(key, value);
        }
    }
}
