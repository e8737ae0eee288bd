/*
 * Abstract base for components that each decide through IsWin whether a win has been reached.
 */
using UnityEngine;

public abstract class WinChecker : MonoBehaviour
{
    public abstract bool IsWin();

}
