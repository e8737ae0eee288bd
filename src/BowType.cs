/// <summary>
/// Names bow kinds; only the single value X2 is declared.
/// </summary>
public enum BowType
{
    X2
}
