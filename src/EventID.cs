/// <summary>
/// Events sent through Dispatcher.
/// </summary>
public enum EventID
{
    UnitCollisionArrow,
    ItemCollected,
    UnitHeadHitDamage,
    UnitDead,
    PlayerShoot
}
