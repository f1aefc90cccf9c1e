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

    // Walking into a dummy bike's trigger shows that bike in the shop; walking away hides it.
    void OnTriggerEnter(Collider other)
    {
        int bike = System.Array.IndexOf(GameManager.Instance.DummyBikes, other.gameObject) + 1;
        if (bike > 0)
        {
            CarUpgradeManager.myScript.CarIndex = bike;
            CarUpgradeManager.myScript.Check_CurrentCar();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (System.Array.IndexOf(GameManager.Instance.DummyBikes, other.gameObject) >= 0)
            CarUpgradeManager.myScript.Hide_Play();
    }
	
	}
