/*
 * Wraps PlayerPrefs entries in static properties, so each get or set reads or writes the stored
 * value directly, with no cached copy. The getters for VideoAppear, UITpyeAppear and CommentAppear
 * also store their default on first read, so HasKey is true afterwards. The two times are kept in
 * static fields and saved as text, each loaded by a Read method and saved by a Refresh method.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalValue : MonoBehaviour
{
    private static string coin = "Coin";
    public static string apple = "apple";
    public static int[] TheRecordNumber;

    public static string sevenDayValue = "sevenDayValue";

    public static string videoAppear = "videoAppear";

    public static string uiTpyeAppear = "uiTpyeAppear";

    public static string commentAppear = "commentAppear";

    public static int Coin
    {
        // Uses the same key that Global uses directly, but when unset it reads 0 here, where
        // Global shows 50.
        get { return PlayerPrefs.GetInt(coin, 0); }
        set { PlayerPrefs.SetInt(coin, value); }
    }

    public static int SevenDayValue
    {
        get { return PlayerPrefs.GetInt(sevenDayValue, 0); }
        set { PlayerPrefs.SetInt(sevenDayValue, value); }
    }

    public static int VideoAppear
    {
        get
        {
            if (!PlayerPrefs.HasKey(videoAppear))
            {
                PlayerPrefs.SetInt(videoAppear, 0);
            }
            return PlayerPrefs.GetInt(videoAppear, 0);
        }
        set { PlayerPrefs.SetInt(videoAppear, value); }
    }

    public static int UITpyeAppear
    {
        get
        {
            if (!PlayerPrefs.HasKey(uiTpyeAppear))
            {
                PlayerPrefs.SetInt(uiTpyeAppear, 1);
            }
            // The default of 1 makes Global.BackBtn load MainUI.
            return PlayerPrefs.GetInt(uiTpyeAppear, 1);
        }
        set { PlayerPrefs.SetInt(uiTpyeAppear, value); }
    }

    public static int CommentAppear
    {
        get
        {
            if (!PlayerPrefs.HasKey(commentAppear))
            {
                PlayerPrefs.SetInt(commentAppear, 0);
            }
            return PlayerPrefs.GetInt(commentAppear, 0);
        }
        set { PlayerPrefs.SetInt(commentAppear, value); }
    }

    /// <summary>
    /// The AllSoundPlay property does not touch this field; it stores 1 or 0 under its own key.
    /// </summary>
    public static bool allSoundPlay;
    public static bool AllSoundPlay
    {
        get { return PlayerPrefs.GetInt("allSoundPlay", 0) == 1; }
        set { PlayerPrefs.SetInt("allSoundPlay", value ? 1 : 0); }
    }

    public static string getNoTest_BL =
         "getNoTest_BL";

    public static int GetNoTest_BL
    {
        // Reads 100 until something is stored.
        get { return PlayerPrefs.GetInt(getNoTest_BL, 100); }
        set { PlayerPrefs.SetInt(getNoTest_BL, value); }
    }

    public static string budan = "budan";
    public static int Budan
    {
        get { return PlayerPrefs.GetInt(budan, 0); }
        set { PlayerPrefs.SetInt(budan, value); }
    }

    public static string getShowAdsLevel =
       "getShowAdsLevel";

    public static int GetShowAdsLevel
    {
        get { return PlayerPrefs.GetInt(getShowAdsLevel, 0); }
        set { PlayerPrefs.SetInt(getShowAdsLevel, value); }
    }

    public static DateTime LastChoujiangTime;

    public static void ReadLastChoujiangTime()
    {
        string v = PlayerPrefs.GetString("LastChoujiangTime");
        // An empty stored text, as for an unsaved key, starts the time one day before now and
        // saves it at once.
        if (v == string.Empty)
        {
            LastChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastChoujiangTime();
        }
        else
        {
            try
            {
                // DateTime.ToString and Parse both use the current culture. If parsing fails, the
                // field keeps its previous value, which is DateTime.MinValue when it was never
                // set.
                LastChoujiangTime = DateTime.Parse(v);
            }
            catch (Exception)
            {
            }
        }
    }

    public static void RefreshLastChoujiangTime()
    {
        PlayerPrefs.SetString("LastChoujiangTime", LastChoujiangTime.ToString());
    }

    public static DateTime LastAutoOpenChoujiangTime;

    public static void ReadLastAutoOpenChoujiangTime()
    {
        string v = PlayerPrefs.GetString("LastAutoOpenChoujiangTime");
        if (v == string.Empty)
        {
            // Follows the same scheme as ReadLastChoujiangTime, for its own key and field.
            LastAutoOpenChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastAutoOpenChoujiangTime();
        }
        else
        {
            try
            {
                LastAutoOpenChoujiangTime = DateTime.Parse(v);
            }
            catch (Exception)
            {
            }
        }
    }

    public static void RefreshLastAutoOpenChoujiangTime()
    {
        PlayerPrefs.SetString("LastAutoOpenChoujiangTime", LastAutoOpenChoujiangTime.ToString());
    }
}
