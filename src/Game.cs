/*
 * Keeps player settings and progress as static properties stored in PlayerPrefs. The Gold, SoundOn
 * and HighScore setters save the value and raise a static event, so UI can follow changes.
 * NotifyInformationToUI pushes the current saved values out through those events.
 */
using System;
using BraveLin;
using UnityEngine;
public class Game : Singleton<Game>
{ 
    /// <summary>
    /// Each event starts with an empty handler, so raising it never fails when nothing is
    /// subscribed.
    /// </summary>
    public static event Action<int> OnGoldChanged = ( a ) => { };
    public static event Action<bool> OnSoundChanged = ( a ) => { };
    public static event Action<int> OnHighScoreChanged = (a) => { };

    public static string PlayerName
    {
        get { return PlayerPrefs.GetString("PLAYER_NAMER_LEADERBOAD_1", string.Empty); }
        set { PlayerPrefs.SetString("PLAYER_NAMER_LEADERBOAD_1", value); }
    }

    public static bool IsADSRemoved
    {
        // Stored as 1 or 0; any other stored value reads as false.
        get { return PlayerPrefs.GetInt("REMOVE_ADS", 0) == 1; }
        set { PlayerPrefs.SetInt("REMOVE_ADS", value ? 1 : 0); }
    }

    public static int ShowFullCount
    {
        get { return PlayerPrefs.GetInt("ADS_FULL_COUNT", 0); }
        set { PlayerPrefs.SetInt( "ADS_FULL_COUNT", value ); }
    }

    public static int Gold
    {
        get { return PlayerPrefs.GetInt( "GOLD_MINE", 0 ); }

        set
        {
            PlayerPrefs.SetInt( "GOLD_MINE", value );
            OnGoldChanged( value );
        }
    }

    public static bool SoundOn
    {
        // Sound defaults to on when nothing has been saved yet.
        get { return PlayerPrefs.GetInt("SOUND_MINE", 1) == 1; }

        set
        {
            var val = 0;
            if (value)
            {
                val = 1;
            }
            else
            {
                val = 0;
            }
            PlayerPrefs.SetInt("SOUND_MINE", val);
            OnSoundChanged( value );
        }
    }

    public static int HighScore
    {
        get { return PlayerPrefs.GetInt( "HIGHSCORE_MINE", 0 ); }

        set
        {
            PlayerPrefs.SetInt( "HIGHSCORE_MINE", value );
            OnHighScoreChanged( value );
            
        }
    }

    public void NotifyInformationToUI()
    {
        // Assigning each value to itself re-saves it and fires its change event, so listeners
        // receive the current gold, sound and high score.
        Gold        = Gold;
        SoundOn     = SoundOn;
        HighScore   = HighScore;
    }

    public static void RateMe()
    {
        // Opens this app's page through the market scheme, built from the application identifier.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
    
    public static int Shooted
    {
        // Tutorial counter that is saved, with no event attached.
        get { return PlayerPrefs.GetInt( "Shooted_Tutorial", 0 ); }
        set { PlayerPrefs.SetInt("Shooted_Tutorial", value); }
    }
}
