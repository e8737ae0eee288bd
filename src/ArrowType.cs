/// <summary>
/// Kinds of arrow; BaseBow.InsertArrow passes one to ArrowFactory to spawn.
/// </summary>
public enum ArrowType
{
    Normal,
    Power
}
