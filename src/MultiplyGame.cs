/*
 * Two-player match controller. Start registers handlers for unit deaths and item pickups, shows
 * the scores and creates both players at once. Each death scores a point for the other side,
 * raises the match count and respawns the dead player on a new stone after delayCreateTime.
 * Reaching WinTargetNumber stops pending respawns and shows the finish dialog. Each respawn also
 * checks the match count to start stone movement and to show or rotate the middle stone.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class MultiplyGame : MonoBehaviour {
    [Header("Player A")]
    [SerializeField]
    private GameObject playerAPrefab;
    [SerializeField]
    private Transform StartPosA;
    [SerializeField]
    private DragShootController DragA;
    [Space]
    [Header("Player B")]
    [SerializeField]
    private GameObject playerBPrefab;
    [SerializeField]
    private Transform StartPosB;
    [SerializeField]
    private DragShootController DragB;
    [Space]
    [Header("Map controll")]
    [SerializeField]
    private ItemSpawner itemSpawner;
    [SerializeField]
    private GameObject midStone;
    [SerializeField]
    private DOTweenAnimation rotationStoneTween;
    private Player playerA;
    private Player playerB;
    private Stone stoneA;
    private Stone stoneB;
    private int aScore;
    private int bScore;
    private int currentMatch;
    public int WinTargetNumber = 10;
    [SerializeField]
    private int matchAppearMove = 4;
    [SerializeField]
    private int midStoneApper = 6;
    [SerializeField]
    private int midStoneRotate = 8;
    public float delayCreateTime = 1.5f;
    private MultiplyGameUI multiplyGameUI;
    /// <summary>
    /// Once this is set, later deaths are ignored, so the scores stay at the winning result.
    /// </summary>
    private bool IsWined;
    private void Start() {
        this.StartGame();
    }
    private void StartGame() {
        this.RegisterListener(EventID.UnitDead, this.OnUnitDead);
        this.RegisterListener(EventID.ItemCollected, this.OnItemCollect);
        this.UpdateDisplayScore(this.aScore, this.bScore);
        base.StartCoroutine(this.DelayCreateA(0f));
        base.StartCoroutine(this.DelayCreateB(0f));
    }
    private void OnItemCollect(object obj) {
        BaseItem baseItem = obj as BaseItem;
        // This is the unit stored by BaseItem.Collected; when it is null, the item has no effect.
        BaseUnit controllUnit = baseItem.controllUnit;
        if (controllUnit == null) {
            return;
        }
        switch (baseItem.Type) {
        case ItemType.Boom:
            break;
        case ItemType.Ice:
            // Ice freezes the opponent: a collector tagged PlayerA freezes playerB, and any other
            // tag freezes playerA.
            if (controllUnit.tag == "PlayerA") {
                this.playerB.FreezeIce();
            } else {
                this.playerA.FreezeIce();
            }
            break;
        case ItemType.Power:
            controllUnit.TakePowerItem();
            break;
        case ItemType.Health:
            controllUnit.TakeHealthItem();
            break;
        case ItemType.Security:
            controllUnit.TakeSecurity(5f);
            break;
        default:
            return;
        }
    }
    private void OnUnitDead(object obj) {
        if (this.IsWined) {
            return;
        }
        // The event payload is a bool that is true when player A died.
        bool isPlayerADead = (bool)obj;
        this.currentMatch++;
        if (isPlayerADead) {
            this.bScore++;
            // A's death gives B a point and respawns A, and the else branch does the reverse.
            base.StartCoroutine(this.DelayCreateA(this.delayCreateTime));
        } else {
            base.StartCoroutine(this.DelayCreateB(this.delayCreateTime));
            this.aScore++;
        }
        this.UpdateDisplayScore(this.aScore, this.bScore);
        // Scores rise by one per death and the flag stops further counting, so an equality test
        // catches the target.
        if (this.aScore == this.WinTargetNumber || this.bScore == this.WinTargetNumber) {
            // StopAllCoroutines drops any respawn still waiting, including the one started just
            // above.
            base.StopAllCoroutines();
            this.IsWined = true;
            MultiplyGameUI.Instance.ShowGameFinishDialog(this.aScore > this.bScore);
        }
    }
    private void EndGame() {
    }
    private void CheckMapLevel() {
        // This check uses >=, so once currentMatch reaches matchAppearMove every new stone moves
        // vertically. The middle-stone checks use ==; with the defaults, movement starts at match
        // 4, the stone appears at 6 and rotates at 8.
        if (this.currentMatch >= this.matchAppearMove) {
            this.stoneA.SetMove(StoneMoveType.Verticle);
            this.stoneB.SetMove(StoneMoveType.Verticle);
        }
        if (this.currentMatch == this.midStoneApper) {
            this.midStone.SetActive(true);
        }
        if (this.currentMatch == this.midStoneRotate) {
            this.rotationStoneTween.DOPlay();
        }
    }
    private IEnumerator DelayCreateA(float delayTime) {
        yield return new WaitForSeconds(delayTime);
        // Builds a player and attaches it 3.65 units above the origin of a new stone from
        // MapSpawner. It then hooks up A's drag controller and places the stone at StartPosA;
        // DelayCreateB does the same for B.
        GameObject go = Instantiate(this.playerAPrefab);
        this.playerA = go.GetComponent<Player>();
        this.stoneA = MapSpawner.Instance.CreateStone();
        this.stoneA.SetUnit(this.playerA);
        this.playerA.transform.SetParent(this.stoneA.transform);
        this.playerA.transform.localPosition = new Vector3(0f, 3.65f, 0f);
        this.playerA.SetDrag(this.DragA);
        this.stoneA.transform.position = this.StartPosA.position;
        this.stoneA.gameObject.SetActive(true);
        this.CheckMapLevel();
        yield break;
    }
    private IEnumerator DelayCreateB(float delayTime) {
        yield return new WaitForSeconds(delayTime);
        GameObject go = Instantiate(this.playerBPrefab);
        this.playerB = go.GetComponent<Player>();
        this.stoneB = MapSpawner.Instance.CreateStone();
        this.stoneB.SetUnit(this.playerB);
        this.playerB.transform.SetParent(this.stoneB.transform);
        this.playerB.transform.localPosition = new Vector3(0f, 3.65f, 0f);
        this.playerB.SetDrag(this.DragB);
        this.stoneB.transform.position = this.StartPosB.position;
        this.stoneB.gameObject.SetActive(true);
        this.CheckMapLevel();
        yield break;
    }
    private void UpdateDisplayScore(int aScore, int bScore) {
        // The UI is looked up on first use and cached.
        if (this.multiplyGameUI == null) {
            this.multiplyGameUI = FindObjectOfType<MultiplyGameUI>();
        }
        this.multiplyGameUI.DisplayScoreA(aScore);
        this.multiplyGameUI.DisplayScoreB(bScore);
    }
}
