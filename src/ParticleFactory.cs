using UnityEngine;

/// <summary>
/// Spawns the blood and health effects; each effect destroys itself when it stops playing.
/// </summary>
public class ParticleFactory : MonoBehaviour
{
    public static ParticleFactory Instance;

    [SerializeField] private GameObject bloodPrefab;
    [SerializeField] private GameObject healthPrefab;

    private void Awake()
    {
        Instance = this;
    }

    public void MakeBlood(Transform parent, Vector2 position, Vector2 direction)
    {
        var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        var blood = Instantiate(bloodPrefab, position, Quaternion.Euler(0f, 0f, angle));
        blood.transform.SetParent(parent, true);
    }

    public void MakeHealth(Transform parent)
    {
        Instantiate(healthPrefab, parent, false);
    }
}
