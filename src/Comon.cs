/*
 * Static shortcuts that forward log, warning and error messages to Unity's Debug console.
 */
using UnityEngine;

public static class Comon
{
    public static void Log(object log)
    {
        Debug.Log(log);
    }

    public static void LogWarning(object log)
    {
        Debug.LogWarning(log);
    }

    public static void LogError(object log)
    {
        Debug.LogError(log);
    }
}
