/// <summary>
/// How a stone moves; Verticle enables the stone's VerticleMove component.
/// </summary>
public enum StoneMoveType
{
    Verticle
}
