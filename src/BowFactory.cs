/*
 * Enum-keyed factory for bow types that exposes the last instance to wake as Instance.
 */
using UnityEngine;

public class BowFactory : EnumFactory<BowType>
{
    public static BowFactory Instance;

    public override void Awake()
    {
        base.Awake();
        Instance = this;
    }
}
