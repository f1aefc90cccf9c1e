using UnityEngine;

/// <summary>
/// On each rideable vehicle: turns its trigger contacts into camera changes, stunts and failure.
/// </summary>
public class BikeControl : MonoBehaviour
{
    /// <summary>
    /// The stunts of this level; GameManager pays for them when the level ends.
    /// </summary>
    public static int count;

    void Start()
    {
        count = 0;
    }

    void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            case "Ramp":
                GameManager.Instance.ChangeCamAtRamp();
                break;
            case "Stunt":
                count++;
                GameManager.Instance.ChangeCamAfterAtStunt();
                break;
            case "Fail":
                StaticVariables.Is_LevelFailed = true;
                GameManager.Instance.LevelFail_Page();
                break;
        }
    }
}
