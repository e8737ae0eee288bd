/*
 * Tracks the current adventure level in an IntSaver and loads the scene named "Level" plus its
 * number. LoadLevel goes back to level 1 once the saved level passes LevelCount, and LevelDebug
 * mirrors the value for the inspector.
 */
using UnityEngine;
using BraveLin;

public class MapGame : Singleton<MapGame>    
{
    public IntSaver CurentLevel;

    [SerializeField]
    private int LevelDebug;

    [Tooltip("Need Correct")]
    [SerializeField]
    private int LevelCount = 50;

    public bool Continued = false;

    public int BackClicked = 0;

    private void Start()
    {
        LevelDebug = CurentLevel.Value;
    }

    public void ResetToNew()
    {
        CurentLevel.Value = 1;
    }

    public void LoadLevel(bool continued)
    {
        Continued = continued;
        LevelDebug = CurentLevel.Value;
        // With LevelCount 50, a saved level of 51 resets to 1 and "Level1" is loaded.
        if ( CurentLevel.Value > LevelCount )
        {
            ResetToNew();
        }

        var level = CurentLevel.Value;
        var lvloadName = "Level" + level;
        VScenesManager.LoadScene(lvloadName);
    }

    public void Replay()
    {
        CurentLevel.Value = 1;
        LoadLevel( false );
    }

    public void ShowAdsWithBack()
    {
        // Only counts back presses; nothing here reads the count.
        BackClicked ++;
    }
}
