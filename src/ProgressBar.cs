using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    public static ProgressBar Instance;
    /// <summary>
    /// The scene load under way.
    /// </summary>
    public AsyncOperation AsyncOperationObj;

    void Awake()
    {
        Instance = this;
    }
}
