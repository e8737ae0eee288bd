using UnityEngine;

/// <summary>
/// What an arrow reports when it hits a body part: which part, of which unit, where and how fast.
/// </summary>
public class CollisionInfo
{
    public BodyType bodyType;
    public int Damage;
    public Vector2 Pos;
    public Vector2 Velocity;
    public int UnitId;
    public BodyElement bodyElenemt;
}
