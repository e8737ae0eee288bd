/*
 * Holds scene-name constants and thin static wrappers over SceneManager; AdventureGame refers to
 * the MapSelect scene.
 */
using UnityEngine.SceneManagement;

public class VScenesManager
{
    public const string LoadingGame = "LoadingGame";
    public const string Home = "Home";
    public const string EndlessGame = "EndlessGame";
    public const string AdventureGame = "MapSelect";

    public static void  LoadScene( string sceneName )
    {
        SceneManager.LoadScene( sceneName );
    }

    public static void LoadSceneAsync(string scenceName)
    {
        // The async operation is not returned, so callers cannot track its progress.
        SceneManager.LoadSceneAsync( scenceName );
    }
}
