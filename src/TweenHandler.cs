using UnityEngine;

/// <summary>
/// A piece of a page that PageAnimHandler shows and hides.
/// </summary>
public class TweenHandler : MonoBehaviour
{
    public void Call_Anim()
    {
        gameObject.SetActive(true);
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.spring));
    }

    public void Reverse_Anim()
    {
        gameObject.SetActive(false);
    }
}
