using UnityEngine;

/// <summary>
/// Makes the stones units stand on. The stone prefab is kept inactive, so a caller places the new
/// stone before activating it and its movement range starts from there.
/// </summary>
public class MapSpawner : MonoBehaviour
{
    public static MapSpawner Instance;

    [SerializeField] private GameObject stonePrefab;

    private bool isMove;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Stones created after this call move when isMove is true.
    /// </summary>
    public void SetMove(bool isMove)
    {
        this.isMove = isMove;
    }

    public Stone CreateStone()
    {
        var stone = Instantiate(stonePrefab).GetComponent<Stone>();
        if (isMove)
        {
            stone.SetMove(StoneMoveType.Verticle);
        }
        return stone;
    }
}
