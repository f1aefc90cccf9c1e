using System;

/// <summary>
/// The saved purchases, subscription and social flags, written by GameDataHandler as JSON.
/// </summary>
[Serializable]
public class GameData
{
    public bool NoadsPurchased;
    public bool IsSubscription50Purchased;
    /// <summary>
    /// JsonDateTime JSON, or "" until set.
    /// </summary>
    public string SubScriptionExpiryDate = "";
    public string lastBenfitGivenDate = "";
    public int SubscriptionType;
    public bool isShared;
    public bool isRated;

    /// <summary>
    /// A date that JsonUtility can write: the DateTime's binary form in one long.
    /// </summary>
    [Serializable]
    public struct JsonDateTime
    {
        public long value;

        public static implicit operator DateTime(JsonDateTime jdt)
        {
            return DateTime.FromBinary(jdt.value);
        }

        public static implicit operator JsonDateTime(DateTime dt)
        {
            JsonDateTime jdt = new JsonDateTime();
            jdt.value = dt.ToBinary();
            return jdt;
        }
    }
}
