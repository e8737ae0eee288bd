/// <summary>
/// The parts of a fighter's body; each appears once under a unit.
/// </summary>
public enum BodyType
{
    Head,
    Head3,
    Body2,
    RightHand1
}
