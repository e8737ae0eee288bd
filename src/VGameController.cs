/// <summary>
/// Game-wide commands of the endless mode's overlay.
/// </summary>
public static class VGameController
{
    public static void Pause()
    {
        SingleGameUI.Instance.DisplayPauseDialog(true);
    }

    public static void Menu()
    {
        VScenesManager.LoadScene(VScenesManager.Home);
    }
}
