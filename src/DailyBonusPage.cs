/*
 * Shows a seven-slot daily reward panel. The time of the last claim and the next slot index,
 * DayKey, are kept in PlayerPrefs. CheckDailyBonus runs at Start and compares the elapsed time
 * with one day; it either opens the panel with one claim button enabled or closes it. Claiming
 * saves the time, advances DayKey, adds that slot's coins and closes the panel, which returns to
 * the menu.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusPage : MonoBehaviour
{
    private static DailyBonusPage _instance;
    public GameObject daiyobj;
    public Text[] DailyBonusPriceText;
    public Button[] ClaimButtons;
    public Text[] TodayText;
    public Text[] OverText1;
    public Text[] TomorrowText2;

    /// <summary>
    /// Coins per slot; ClaimButtonClick indexes this with the button index.
    /// </summary>
    private int[] DailyCashAmount = new int[] { 500, 1000, 1500, 2000, 2500, 3000, 3500 };
    private DateTime lasttime;
    public GameObject[] Today_Pic;
    public GameObject[] Over_Pic;
    public GameObject[] Tomorrow_Pic;
    static string Key = "DailyCoins";
    public bool openThis;

    public static DailyBonusPage Instance
    {
        get
        {
            // Falls back to a scene search when read before Start has run.
            if (_instance == null)
            {
                _instance = FindObjectOfType<DailyBonusPage>();
            }
            return _instance;
        }
    }

    void Start()
    {
        // Start makes this object the instance even if the getter had found another.
        _instance = this;
        daiyobj.SetActive(false);
        CheckDailyBonus();
    }

    /// <summary>
    /// Only opens when the last CheckDailyBonus decided a claim is due.
    /// </summary>
    public void Open()
    {
        if (openThis)
        {
            daiyobj.SetActive(true);
            daiyobj.GetComponent<PageAnimHandler>().Call_TweenIn();
        }
    }

    public void Close()
    {
        // Closing always hands control back to MenuHandler's menu, including when CheckDailyBonus
        // finds nothing to claim.
        daiyobj.SetActive(false);
        MenuHandler.Instance.ShowMenu();
    }

    private void OnEnable()
    {
        AnimateButtons();
    }

    void AnimateButtons()
    {
        for (int i = 0; i < ClaimButtons.Length; i++)
        {
            // Each claim button grows from zero scale over 0.5 s whenever the object is enabled.
            iTween.ScaleFrom(ClaimButtons[i].gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.spring));
        }
    }

    void SetDetails()
    {
        for (int i = 0; i < DailyBonusPriceText.Length; i++)
        {
            DailyBonusPriceText[i].text = DailyCashAmount[i].ToString();
        }
        for (int i = 0; i < TodayText.Length; i++)
        {
            if (i >= TodayText.Length - 1)
            {
                TodayText[i].text = "TODAY";
            }
            else
            {
                TodayText[i].text = "TODAY";
            }
        }
    }

    void SetDetailsOne()
    {
        for (int i = 0; i < OverText1.Length; i++)
        {
            if (i >= OverText1.Length - 1)
            {
                OverText1[i].text = "DAY " + (i + 1);
            }
            else
            {
                OverText1[i].text = "DAY " + (i + 1);
            }
        }
    }

    void SetDetailsTwo()
    {
        for (int i = 0; i < TomorrowText2.Length; i++)
        {
            if (i >= TomorrowText2.Length - 1)
            {
                TomorrowText2[i].text = "DAY " + (i + 1);
            }
            else
            {
                TomorrowText2[i].text = "DAY " + (i + 1);
            }
        }
    }

    void SetCliamButton(int index)
    {
        for (int i = 0; i < ClaimButtons.Length; i++)
        {
            ClaimButtons[i].interactable = false;
            ClaimButtons[i].gameObject.SetActive(false);
        }
        // Example: index 2 enables only button 2 and shows Today_Pic[2], Over_Pic 0 and 1, and
        // Tomorrow_Pic 3 onward.
        ClaimButtons[index].interactable = true;
        ClaimButtons[index].gameObject.SetActive(true);
        for (int i = 0; i < Today_Pic.Length; i++)
        {
            Today_Pic[i].SetActive(false);
        }
        Today_Pic[index].SetActive(true);
        for (int i = 0; i < Over_Pic.Length; i++)
        {
            if (i < index)
            {
                Over_Pic[i].SetActive(true);
            }
            else
            {
                Over_Pic[i].SetActive(false);
            }
        }
        for (int i = 0; i < Tomorrow_Pic.Length; i++)
        {
            if (i > index)
            {
                Tomorrow_Pic[i].SetActive(true);
            }
            else
            {
                Tomorrow_Pic[i].SetActive(false);
            }
        }
        SetDetails();
        SetDetailsOne();
        SetDetailsTwo();
    }

    /// <summary>
    /// The claim time is saved as a local time in the invariant culture's format, and
    /// GetFromLastTimer parses it back the same way, so a change of locale does not break it.
    /// </summary>
    public void StartTimer()
    {
        lasttime = DateTime.Now;
        PlayerPrefs.SetString(Key, lasttime.ToString(CultureInfo.InvariantCulture));
    }

    //Storing and gosetting in play prefs with keys

    public TimeSpan GetFromLastTimer()
    {
        // Stays zero when no claim time has been saved, which CheckDailyBonus reads as a first
        // visit.
        TimeSpan tme = new TimeSpan();
        if (PlayerPrefs.HasKey(Key))
        {
            DateTime olddate = DateTime.Parse(PlayerPrefs.GetString(Key), CultureInfo.InvariantCulture);
            tme = DateTime.Now.Subtract(olddate);
        }
        return tme;
    }

    public void CheckDailyBonus()
    {
        TimeSpan timespanvalues = GetFromLastTimer();
        Debug.Log("Get The Day " + PlayerPrefs.GetInt("DayKey", 0));
        // Days counts whole 24-hour spans, so 23 h 59 min since the claim still gives 0. Once
        // DayKey reaches 6, the panel offers button 5 again every later day, and claiming it
        // stores 6 again.
        if (PlayerPrefs.GetInt("DayKey", 0) >=  6 && timespanvalues.Days >= 1 ) 

        {
            PlayerPrefs.SetInt("DayKey", 6);
            SetCliamButton(5);
            openThis = true;
            Open();
            return;
        }
        // An all-zero span normally means no saved claim, so the first slot is offered.
        if (timespanvalues.Minutes == 0
        && timespanvalues.Seconds == 0
        && timespanvalues.Hours == 0
        && timespanvalues.Days == 0)
        {
            PlayerPrefs.SetInt("DayKey", 1);
            SetCliamButton(0);
            openThis = true;
            Open();
            print("reached");
        }
        else if (timespanvalues.Days >= 1)
        {
            // DayKey holds the index to show now and is raised by the claim. Example: DayKey 2
            // shows button 2 until it is claimed, which stores 3.
            int dayindex = PlayerPrefs.GetInt("DayKey", 0);
            Debug.Log("Day Index" + dayindex);
            SetCliamButton(dayindex);
            openThis = true;
            Open();
        }
        else
        {
            // Less than a day has passed, so the panel stays closed and Open is disabled.
            print("reached");
            Close();
            openThis = false;
        }
    }

    public void ClaimButtonClick(int index)
    {
        // The time is stored before the coins are added, so the next day is measured from this
        // claim.
        StartTimer();
        // DayKey becomes the next slot to offer.
        PlayerPrefs.SetInt("DayKey", index + 1);
        BridgeManager_Caltavo.Instance.AddCoins(DailyCashAmount[index], true);
        ClaimButtons[index].interactable = false;
        Close();
    }
}
