/*
 * Drives a vehicle shop screen. Unlock state is a PlayerPrefs string with one character per
 * vehicle, where '1' means unlocked, and remaining ad views per vehicle are a second string of
 * numbers joined by '_'. Both are indexed with CarIndex - 1, so CarIndex is 1-based.
 * Check_CurrentCar reads both strings and shows Buy, Share or Play; buying, video rewards and
 * sharing write the strings and then call it again. Coin changes go through SetCoins, which
 * animates the balance text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CarUpgradeManager : MonoBehaviour
{
    public static CarUpgradeManager myScript;
    public GameObject Btn_Buy;
    public GameObject Btn_WatchVideo;
    public GameObject Btn_Play;
    public GameObject Btn_UnLockAll;
    public GameObject ShareButton;

    public Text Text_Price;
    public Text Text_VideoCount;
    public int CarIndex;
    public int[] CarPrices;
    public string CarVideoCount;

    public static string CarVideoCountPref = "CarVideoCountPrefA";
    public Text AvailCash_Text;
    public GameObject Packs;

    public Text[] Text_InApBtn;

    //Coins Apperance AfterVideo Start
    private int previousCoins;

    void Awake()
    {
        myScript = this;
    }

    void Start()
    {
        // Passes the starting unlock string, with only the first of ten characters set, and the
        // inspector's video counts to RS_SetPrefsHash under their keys.
        RS_SetPrefsHash.myScript.SetHashPrefs_String(StaticVariables.TotalUnlocked_Bike, "1000000000");
        RS_SetPrefsHash.myScript.SetHashPrefs_String(CarVideoCountPref, CarVideoCount);
        SetCoinsText();
        AvailCash_Text.text = string.Empty + PlayerPrefs.GetInt(StaticVariables.TotalCoins);
        Packs.SetActive(false);

    }

    public void Check_CurrentCar()
    {
        Debug.Log("CarIndex: " + CarIndex);
        char[] arr = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Bike).ToCharArray();
        var carsCount = PlayerPrefs.GetString(CarVideoCountPref).Split('_');
        // Example: with unlocks "1000000000" and CarIndex 3, arr[2] is '0', so the price
        // CarPrices[2] and the third video count are shown.
        if (arr[CarIndex - 1] != '1')
        {
            // Vehicle 2 is unlocked by sharing instead of buying; once the share flag is set, Play
            // shows even before its character becomes '1'.
            if (CarIndex == 2)
            {
                if (!GameDataHandler.Instance.GameData.isShared)
                {
                    Btn_Buy.SetActive(false);
                    ShareButton.SetActive(true);
                }
                else
                {
                    Btn_Buy.SetActive(false);
                    ShareButton.SetActive(false);
                    Btn_Play.SetActive(true);
                }
            }
            else
            {
                ShareButton.SetActive(false);
                Btn_Buy.SetActive(true);
                Btn_Play.SetActive(false);
                Text_Price.text = string.Empty + CarPrices[CarIndex - 1];
                Text_VideoCount.text = "Watch " + Int32.Parse(carsCount[CarIndex - 1]) + " Video(s) to Unlock";
            }
        }
        else
        {
            Btn_Buy.SetActive(false);
            ShareButton.SetActive(false);
            Btn_Play.SetActive(true);
        }
    }

    public void ShareToUnlock_FB()
    {
        FacebookHandler_CaltaVo.Instance.Login(FacebookHandler_CaltaVo.SignIn.SHARE);
    }

    public void UnlockBike_FB()
    {
        char[] arr = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Bike).ToCharArray();

        if (GameDataHandler.Instance.GameData.isShared)
        {
            // Index 1 is vehicle 2, the share-unlocked one.
            arr[1] = '1';
            PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Bike, new string(arr));
        }

        Check_CurrentCar();
    }

    public void Hide_Play()
    {
        // Resets the selection to 0 and hides all three action buttons.
        CarIndex = 0;
        Btn_Buy.SetActive(false);
        Btn_Play.SetActive(false);
        ShareButton.SetActive(false);
    }

    //for Video
    //Coins Starts

    public void SetCoinsText()
    {
        // The text counts up from the balance before the last change, previousCoins, to the
        // current balance over 1 s.
        iTween.ValueTo(gameObject, iTween.Hash("from", previousCoins, "to", GetCoins(),
"time", 1, "delay", 0, "easetype", iTween.EaseType.linear,
"onupdate", "SetCashValue", "oncomplete", "OnTextFadeComplete", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Called by the iTween in SetCoinsText on each update with the value counted so far.
    /// </summary>
    public void SetCashValue(int _val)
    {
        AvailCash_Text.text = string.Empty + _val;
    }

    //************************* Changiing the values
    public int GetCoins()
    {
        return PlayerPrefs.GetInt(StaticVariables.TotalCoins);
    }

    public void SetCoins(int _Cash)
    {
        int currentCount = PlayerPrefs.GetInt(StaticVariables.TotalCoins);
        // Kept so SetCoinsText can count up or down from the old balance.
        previousCoins = currentCount;
        // _Cash is a delta: Check_Buy passes a negative price to spend.
        int _value = currentCount + _Cash;
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, _value);
        SetCoinsText();
    }

    public void Check_Buy()
    {
        char[] arr = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Bike).ToCharArray();
        // Buys only a locked vehicle whose price the balance covers; otherwise nothing changes.
        if (arr[CarIndex - 1] != '1' && PlayerPrefs.GetInt(StaticVariables.TotalCoins) >= CarPrices[CarIndex - 1])
        {
            SetCoins(-CarPrices[CarIndex - 1]);
            arr[CarIndex - 1] = '1';
            PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Bike, new string(arr));
            Check_CurrentCar();
            SetCoinsText();
        }
    }

    public void VideoSucces_UnlockCar()
    {
        var carsCount = PlayerPrefs.GetString(CarVideoCountPref).Split('_');
        // Example: stored "0_2_3" with CarIndex 3 becomes "0_2_2". When the count reaches 0 or
        // below, the vehicle's unlock character is set and the buttons refresh.
        int count = Int32.Parse(carsCount[CarIndex - 1]);
        count--;
        carsCount[CarIndex - 1] = count.ToString();
        PlayerPrefs.SetString(CarVideoCountPref, String.Join("_", carsCount));
        Text_VideoCount.text = "Watch   " + carsCount[CarIndex - 1] + "   Video(s)  To   Unlock";
        if (Int32.Parse(carsCount[CarIndex - 1]) <= 0)
        {
            //Unlock
            char[] unlockedsToSet = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Bike).ToCharArray();
            unlockedsToSet[CarIndex - 1] = '1';
            PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Bike, new string(unlockedsToSet));
            Check_CurrentCar();
        }
    }

    //from bike Scene//LoadsWithPrefab
    public void LoadGame()
    {
        // The 1-based CarIndex becomes the selected vehicle for the game scene.
        StaticVariables.my_bikeSelected = CarIndex;
        Debug.Log("which vehicle::" + StaticVariables.my_bikeSelected);
    }

    public void ShowPacks()
    {
        Packs.SetActive(true);
    }
    public void HidePacks()
    {
        Packs.SetActive(false);
    }
}
