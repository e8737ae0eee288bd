/// <summary>
/// Item kinds; SingleGame's collect handler switches on these to choose an effect.
/// </summary>
public enum ItemType
{
    Boom,
    Ice,
    Power,
    Health,
    Security
}
