using UnityEngine;

public class MyCharToPlay : MonoBehaviour {
   public static MyCharToPlay Instance;
    public GameObject[] Players;
	// Use this for initialization
	void Awake () {
        Instance = this;
        // my_charactedSelected is 1-based, so 1 activates Players[0]. A value of 0 throws.
        Players[StaticVariables.my_charactedSelected - 1].SetActive(true);
	}
	
	}
