/*
 * Holds static values shared between scenes: string keys such as TotalCoins, the chosen character,
 * level and bike, and game-state flags. MenuHandler reads and clears Is_ShowLevels on start and
 * needs Is_LoadedFromMenu before it loads GameScene; the level-complete trigger sets
 * Is_LevelComplete.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour {
    public static string LoadScene;
    
    public static string prefs_Chars = "Chars";
    /// <summary>
    /// Counts from 1: the character spawner activates Players[value - 1], so 0 would be out of
    /// range.
    /// </summary>
    public static int my_charactedSelected;

    public static string prefs_Lvls = "Levels";
    public static int my_levelSelected;

    public static string prefs_Bike = "Bike";
    public static int my_bikeSelected;

    public static string TempCash = "TotalCash";
    public static string TotalCoins = "TotalCoins";
    public static string TotalUnlocked_Bike = "TotalUnlocked_Bike";
    public static int Total_Bike;

    public static bool Is_GameStart;

    public static bool Is_ResumeGame;

    public static bool Is_LevelFailed;

    public static bool Is_LevelComplete;

    public static bool Is_ShowLevels;

    public static bool Is_LoadedFromMenu;
    public static bool Is_LoadedFromGame;
    public static bool Is_LoadedRetry;

    public static bool Is_ChosenBike;
    public static bool Is_ResumedAtSavePoint;
    public static bool Is_State;


}
