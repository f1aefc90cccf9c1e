using UnityEngine;

/// <summary>
/// A piece of the loading page that slides into view at TargetPosition.
/// </summary>
public class MoveUIBase : MonoBehaviour
{
    public Vector3 TargetPosition;

    public void CallStart()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", TargetPosition.x, "y", TargetPosition.y, "z", TargetPosition.z, "time", 0.5f, "islocal", true));
    }
}
