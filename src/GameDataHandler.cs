using System.IO;
using UnityEngine;

/// <summary>
/// Loads GameData from GameConstants_CaltaVo.LocalGameDataPath in Awake and writes it back when the
/// app pauses or quits.
/// </summary>
public class GameDataHandler : MonoBehaviour
{
    public static GameDataHandler Instance;
    public GameData GameData;

    void Awake()
    {
        Instance = this;
        if (File.Exists(GameConstants_CaltaVo.LocalGameDataPath))
        {
            GameData = JsonUtility.FromJson<GameData>(File.ReadAllText(GameConstants_CaltaVo.LocalGameDataPath));
        }
        else
        {
            GameData = new GameData();
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    void Save()
    {
        File.WriteAllText(GameConstants_CaltaVo.LocalGameDataPath, JsonUtility.ToJson(GameData));
    }
}
