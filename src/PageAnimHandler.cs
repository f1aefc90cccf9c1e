/*
 * Plays or reverses every TweenHandler on this object and its children as one page animation. The
 * list is gathered once in Awake, and null entries are skipped.
 */
using UnityEngine;

public class PageAnimHandler : MonoBehaviour 
{
    bool mb_FstTime = false;
    public TweenHandler[] Tween_Objs;

    void OnEnable()
    {
        if (!mb_FstTime)
        {
            mb_FstTime = true;
            return;
        }
    }

    void Awake()
    {

        // Replaces whatever was set in the Inspector; handlers added after Awake are not included.
        Tween_Objs = gameObject.GetComponentsInChildren<TweenHandler>();
    }
    public void Call_TweenIn()
    {
        for (int i = 0; i < Tween_Objs.Length; i++)
        {
            if (Tween_Objs[i] != null )
            {
                Tween_Objs[i].Call_Anim();
            }
        }
    }
    public void Call_TweenOut()
    {
        for (int i = 0; i < Tween_Objs.Length; i++)
        {
            if (Tween_Objs[i] != null )
            {
                Tween_Objs[i].Reverse_Anim();
            }
        }
    }
}
