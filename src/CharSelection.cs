/*
 * Runs the menu's hero picker. The static HeroNumber, kept between 1 and 3 by the next and
 * previous buttons, chooses which Heros entry is shown and where the camera slides. ShowCharOne
 * and HideCharOne move and turn the camera into and out of the picker. FinalCharSelected copies
 * HeroNumber to StaticVariables and starts loading the game through MenuHandler.
 */
using UnityEngine;

public class CharSelection : MonoBehaviour
{
    public static CharSelection Instance;
    public GameObject[] Heros;
    public Animator SpidermanAnim;
    public static int HeroNumber;
    public Camera MainCamera;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        HideCharOne();//MenuCamera Animation
        // Resets the choice to the first hero whenever this component starts.
        HeroNumber = 1;
    }

    public void ShowCharOne()
    {
        MainCamera.transform.position = new Vector3(314f, 3.2f, 113f);
        CheckToPresentHeroChar(HeroNumber);
        iTween.RotateTo(MainCamera.gameObject, iTween.Hash("y", -180, "easetype", iTween.EaseType.linear));

        for (int i = 0; i < Heros.Length; i++)
        {
            // Only the hero at HeroNumber - 1 stays active; for example, HeroNumber 2 shows
            // Heros[1].
            Heros[i].SetActive(i == HeroNumber - 1);
        }
    }

    public void HideCharOne()
    {
        MainCamera.transform.position = new Vector3(325.7f, 4.4f, 108.8f);
        iTween.RotateTo(MainCamera.gameObject, iTween.Hash("y", -90, "easetype", iTween.EaseType.linear));

        for (int i = 0; i < Heros.Length; i++)
        {
            Heros[i].SetActive(false);
        }
    }

    public void NextChar_Pressed()
    {
        if (HeroNumber < 3)
        {
          HeroNumber++;
            CheckToPresentHeroChar(HeroNumber);
        }
    }

    public void PrevChar_Pressed()
    {
        if (HeroNumber > 1)
        {
		HeroNumber--;
            CheckToPresentHeroChar(HeroNumber);
        }
    }

    /// <summary>
    /// The parameter hides the static field of the same name. Each hero has its own camera x
    /// (314.4, 307.6 or 301.3), reached by a 0.5 s spring tween. Inside each loop every hero is
    /// switched off and the chosen one switched on again, so only that one ends active. Numbers
    /// outside 1 to 3 change nothing.
    /// </summary>
    void CheckToPresentHeroChar(int HeroNumber)
    {
        if (HeroNumber == 1)
        {
            iTween.MoveTo(MainCamera.gameObject, iTween.Hash("x", 314.4f, "y", 3.2f, "z", 113f, "delay", 0f, "time", 0.5f, "islocal", true, "easeType", iTween.EaseType.spring));
            for (int i = 0; i < Heros.Length; i++)
            {
                Heros[i].SetActive(false);
                Heros[0].SetActive(true);
            }
        }
        else
            if (HeroNumber == 2)
        {
            iTween.MoveTo(MainCamera.gameObject, iTween.Hash("x", 307.6f, "y", 3.2f, "z", 113f, "delay", 0f, "time", 0.5f, "islocal", true, "easeType", iTween.EaseType.spring));
            for (int i = 0; i < Heros.Length; i++)
            {
                Heros[i].SetActive(false);
                Heros[1].SetActive(true);
            }
        }
        else
            if (HeroNumber == 3)
        {
            iTween.MoveTo(MainCamera.gameObject, iTween.Hash("x", 301.3f, "y", 3.2f, "z", 113f, "delay", 0f, "time", 0.5f, "islocal", true, "easeType", iTween.EaseType.spring));
            for (int i = 0; i < Heros.Length; i++)
            {
                Heros[i].SetActive(false);
                Heros[2].SetActive(true);
            }
        }
    }

    public void FinalCharSelected()
    {
        StaticVariables.my_charactedSelected = HeroNumber;
        // Heros must hold at least HeroNumber entries, or this lookup throws.
        Debug.Log("You Selected " + Heros[HeroNumber - 1].name + "::HeroNumber: " + StaticVariables.my_charactedSelected);
        MenuHandler.Instance.LoadLoadingPageTo_Game();
        StaticVariables.Is_LoadedFromMenu = true;
    }

    void LoadScene()
    {
        Application.LoadLevel("CharcterMovement");
    }
    void ShowOtherAnim()
    {
        SpidermanAnim.SetInteger("Action", 2);
    }
}
