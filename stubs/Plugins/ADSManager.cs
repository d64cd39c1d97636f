// Stand-in for the game's ad service (ADSManager): ShowRewardVideo records the request and shows
// nothing, so no reward is ever granted here. Not the service's code.
using System.Collections.Generic;

public enum REWAREDTYPE
{
    ONEMORE
}

public class ADSManager
{
    public static readonly ADSManager Instance = new ADSManager();

    /// <summary>The reward videos asked for, in order.</summary>
    public readonly List<REWAREDTYPE> requests = new List<REWAREDTYPE>();

    public void ShowRewardVideo(REWAREDTYPE type)
    {
        requests.Add(type);
    }
}
