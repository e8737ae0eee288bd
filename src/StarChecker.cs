/*
 * Reports a win once no active Star objects remain in the scene.
 */
using UnityEngine;

public class StarChecker : WinChecker
{
    public override bool IsWin()
    {
        var stars = FindObjectsOfType<Star>();
        if (stars != null && stars.Length > 0)
        {
            return false;
        }
        return true;
    }
}
