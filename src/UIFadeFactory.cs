/*
 * Spawns floating feedback at a unit's hip. A head-shot text pops in with a bounce and is
 * destroyed after HeadShotTime. A coin flies to the UI coin spot before the gold is added.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Pops texts and coins over units.
/// </summary>
public class UIFadeFactory : MonoBehaviour
{
    public static UIFadeFactory Instance;

    [SerializeField] private GameObject headShotPrefab;
    [SerializeField] private MoveCoin moveCoinPrefab;
    [SerializeField] private Vector3 Offset = new Vector3(0f, 2f, 0f);
    [SerializeField] private float HeadShotTime = 1f;

    private void Awake()
    {
        Instance = this;
    }

    public void MakeHeadShoot(BaseUnit unit)
    {
        var text = Instantiate(headShotPrefab, unit.hipTranforms.position + Offset, Quaternion.identity);
        // Starting at zero scale lets the 0.3 s bounce tween grow the text to full size.
        text.transform.localScale = Vector3.zero;
        text.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBounce).Play();
        Destroy(text, HeadShotTime);
    }

    /// <summary>
    /// The coins are paid when the coin reaches the object tagged UICoinPos.
    /// </summary>
    public void MakeMoveCoin(int coin, BaseUnit unit)
    {
        // Takes the first object with the tag; if none exists, the index throws.
        var target = GameObject.FindGameObjectsWithTag(TAGS.UICoinPos)[0].transform;
        var moveCoin = Instantiate(moveCoinPrefab, unit.hipTranforms.position, Quaternion.identity);
        moveCoin.SetCoin(coin).StartMoveTo(target).OnCompletion(() =>
        {
            Game.Gold += coin;
            CoinShowDialog.Instance.Show(coin);
        });
    }
}
