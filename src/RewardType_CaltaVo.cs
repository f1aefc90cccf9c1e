/// <summary>
/// What a rewarded video pays out; BridgeManager_Caltavo.MainThreadOnRewardedFinished switches on it.
/// </summary>
public enum RewardType_CaltaVo
{
    Revive,
    DoubleReward,
    coins,
    Unlock
}
