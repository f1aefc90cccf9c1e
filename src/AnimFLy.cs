/*
 * On enable, two local iTween moves carry the object to z 108.6 over 0.75 s, the second starting
 * after 0.5 s and also bringing y to 1.64. Chained Invoke calls then set the Animator's
 * SpiderAction integer to 1 at 2 s, to 2 three seconds later and to 3 five seconds after that.
 */
using UnityEngine;

public class AnimFLy : MonoBehaviour
{
    public Animator MyAnim;

    // Start is called before the first frame update
    void Start()
    {
        MyAnim = GetComponent<Animator>();
    }
    private void OnEnable()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("z", 108.6f, "time", 0.75, "delay", 0, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 1.64f, "z", 108.6f, "time", 0.75, "delay", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        Invoke("StandSpi", 2f);
    }
    void StandSpi()
    {
        MyAnim.SetInteger("SpiderAction", 1);
        Invoke("IdleSpi", 3);
    }
    void IdleSpi()
    {
        Debug.Log("sprider action 2");
        MyAnim.SetInteger("SpiderAction", 2);
        Invoke("DanceSpi", 5);
    }
    void DanceSpi()
    {
        MyAnim.SetInteger("SpiderAction", 3);
        Debug.Log("sprider action dance");
    }
    void GoOff()
    {
        gameObject.transform.localPosition = new Vector3(314.4f, 1.72f, 101.8f);
    }
}
