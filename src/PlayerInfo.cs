/*
 * Reads and writes the player's progress straight through PlayerPrefs under fixed keys: coins,
 * best score, selected skin, per-type unlock flags, and when a coin ad may next be shown. Nothing
 * is cached in fields, so each read goes to PlayerPrefs and each write takes effect at once. Other
 * scripts reach it through the static Instance set in Awake.
 */
using System;
using UnityEngine;

/// <summary>
/// Player data, kept in PlayerPrefs.
/// </summary>
public class PlayerInfo : MonoBehaviour
{
    public static PlayerInfo Instance;

    public int Coin
    {
        // A key never stored reads as 0.
        get { return PlayerPrefs.GetInt("Coin"); }
        set { PlayerPrefs.SetInt("Coin", value); }
    }

    public int HighScore
    {
        get { return PlayerPrefs.GetInt("HighScore"); }
    }

    public SKINTYPE SelectedSkin
    {
        // With nothing stored this is the skin whose value is 0.
        get { return (SKINTYPE)PlayerPrefs.GetInt("SelectedSkin"); }
    }

    private void Awake()
    {
        Instance = this;
    }

    public void SaveScore()
    {
        // Keeps the larger of the stored best and GameManager's current SCORE: stored 120 with
        // SCORE 90 keeps 120.
        PlayerPrefs.SetInt("HighScore", Mathf.Max(HighScore, GameManager.Instance.SCORE));
    }

    /// <summary>
    /// "NextCoinADSTime" holds DateTime ticks as a string; none stored means the ad is available.
    /// </summary>
    public bool CheckIsTimeCoinADS()
    {
        // A stored value must parse as a long or long.Parse throws; it is compared with local-time
        // DateTime.Now ticks.
        return !PlayerPrefs.HasKey("NextCoinADSTime") || DateTime.Now.Ticks >= long.Parse(PlayerPrefs.GetString("NextCoinADSTime"));
    }

    /// <summary>
    /// Type value 0 is owned from the start.
    /// </summary>
    public bool CheckUnLockCharacter(CHARACTERTYPE type)
    {
        // Each flag lives under the prefix plus the type's number, e.g. type 3 reads
        // "UnLockCharacter3"; only a stored 1 counts as unlocked.
        return (int)type == 0 || PlayerPrefs.GetInt("UnLockCharacter" + (int)type) == 1;
    }

    public bool CheckUnLockSkin(SKINTYPE type)
    {
        // NORMAL counts as owned without any stored flag.
        return type == SKINTYPE.NORMAL || PlayerPrefs.GetInt("UnLockSkin" + (int)type) == 1;
    }

    public void BuySkin(SKINTYPE type)
    {
        // Only sets the unlock flag; Coin is not changed here.
        PlayerPrefs.SetInt("UnLockSkin" + (int)type, 1);
    }

    public void SelectSkin(SKINTYPE type)
    {
        PlayerPrefs.SetInt("SelectedSkin", (int)type);
    }

    public string GetCharacterTypeText(CHARACTERTYPE type)
    {
        // Some display names differ from the enum names, e.g. WARRIOR shows "Brave"; any other
        // value gives an empty string.
        switch (type)
        {
            case CHARACTERTYPE.MAGE: return "Mage";
            case CHARACTERTYPE.BERSERKER: return "Berserker";
            case CHARACTERTYPE.WARRIOR: return "Brave";
            case CHARACTERTYPE.ARCHER: return "Archer";
            case CHARACTERTYPE.HEALER: return "Healer";
            case CHARACTERTYPE.THIEF: return "Thief";
            case CHARACTERTYPE.GRIMREAPER: return "Grim Reaper";
            case CHARACTERTYPE.JOKER: return "Joker";
            case CHARACTERTYPE.NECRO: return "Necromancer";
            case CHARACTERTYPE.BABARIAN: return "Barbarian";
            case CHARACTERTYPE.DRUID: return "Druid";
            case CHARACTERTYPE.ELEMENTALMASTER: return "Elemental Master";
            case CHARACTERTYPE.MAGEWARRIOR: return "Magic Knight";
            case CHARACTERTYPE.MUSICIAN: return "Muse";
            case CHARACTERTYPE.FIGHTER: return "Fighter";
            default: return string.Empty;
        }
    }
}
