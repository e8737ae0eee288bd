/// <summary>
/// Update prompt choices; StartGameUI calls Game.RateMe only on UPDATE and hides the dialog for
/// every result.
/// </summary>
public enum UpdateDialogResult
{
    SKIP,
    LATER,
    UPDATE
}
