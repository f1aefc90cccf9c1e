/*
 * Tweens the settings page in as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPage : MonoBehaviour {

    public GameObject Settings_UI;

    private void Start()
    {
        Settings_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
    }

    
    
}
