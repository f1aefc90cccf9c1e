using UnityEngine;

public class UI_Handler : MonoBehaviour
{
    public static UI_Handler _instance;

    /// <summary>
    /// The menu's pages: 0 welcome bonus, 1 menu, 2 settings, 3 store, 4 packs, 5 character selection,
    /// 6 free cash, 7 purchase packs, 8 free coins, 9 rate, 10 rate thanks.
    /// </summary>
    public GameObject[] UI_Objs;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // The welcome page shows only while the bonus is unclaimed.
        UI_Objs[0].SetActive(PlayerPrefs.GetInt(MyGameprefs.WelcomeBonus, 0) == 0);
    }

    /// <summary>
    /// Shows page index and hides the others.
    /// </summary>
    public void Enable_UIObj(int index)
    {
        for (int i = 0; i < UI_Objs.Length; i++)
        {
            UI_Objs[i].SetActive(i == index);
        }
    }
}
