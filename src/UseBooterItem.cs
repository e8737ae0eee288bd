using UnityEngine;

/// <summary>
/// A booster entry listed by BoosterPanel.
/// </summary>
public class UseBooterItem : MonoBehaviour
{
}
