/*
 * Runs endless mode from Dispatcher events. Start registers handlers for unit deaths, head hits
 * and item pickups, puts the player on a stone and starts wave 1. Each wave asks MapIncreamentHard
 * for its enemy count and places that many AIEnemy units on stones, cycling through
 * enemyPositions. enemyLeft counts down on each enemy death, and at zero the next wave follows
 * after NextWaveDelay. A player death cancels any pending wave; after GameOverDelay a new best
 * wave is saved locally and sent to PlayFab before the game-over screen.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Endless mode: the player stands on a stone on the left and waves of computer archers come on
/// stones on the right. Each wave is harder; the game ends when the player dies.
/// </summary>
public class SingleGame : MonoBehaviour
{
    public static SingleGame Instance;

    /// <summary>
    /// The empty default handler lets NextWave raise the event without a null check.
    /// </summary>
    public event Action<int> OnWaveChanged = (a) => { };

    [Header("Player")]
    [SerializeField] private GameObject playerPrefab;
    [SerializeField] private Transform StartPos;
    [SerializeField] private DragShootController drag;
    [Header("Enemies")]
    [SerializeField] private GameObject enemyPrefab;
    [SerializeField] private Transform[] enemyPositions;
    [SerializeField] private float NextWaveDelay = 1.5f;
    [SerializeField] private float GameOverDelay = 1f;

    [HideInInspector]
    public Player currentPlayer;
    [HideInInspector]
    public Stone currentPlayerStone;

    private int wave;
    private int enemyLeft;
    private int headShot;
    private int killNumber;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        this.RegisterListener(EventID.UnitDead, OnUnitDead);
        this.RegisterListener(EventID.UnitHeadHitDamage, OnUnitHeadHit);
        this.RegisterListener(EventID.ItemCollected, OnItemCollect);
        CreatePlayer();
        NextWave();
    }

    private void CreatePlayer()
    {
        currentPlayer = Instantiate(playerPrefab).GetComponent<Player>();
        currentPlayerStone = PutOnStone(currentPlayer, StartPos.position);
        currentPlayer.SetDrag(drag);
    }

    /// <summary>
    /// Places the unit 3.65 above the centre of a new stone, as the duel does.
    /// </summary>
    private Stone PutOnStone(BaseUnit unit, Vector3 position)
    {
        var stone = MapSpawner.Instance.CreateStone();
        stone.SetUnit(unit);
        unit.transform.SetParent(stone.transform);
        unit.transform.localPosition = new Vector3(0f, 3.65f, 0f);
        // The unit is already a child, so moving the stone carries it along; SetActive comes only
        // after placement.
        stone.transform.position = position;
        stone.gameObject.SetActive(true);
        return stone;
    }

    private void NextWave()
    {
        wave++;
        OnWaveChanged(wave);
        MapIncreamentHard.Instance.UpdateWithWave(wave);
        SingleGameUI.Instance.PlayWaveTextAnimation();
        // Read after UpdateWithWave, so it holds this wave's count and serves as the countdown of
        // living enemies.
        enemyLeft = MapIncreamentHard.Instance.EnemyNumber;
        for (int i = 0; i < enemyLeft; i++)
        {
            var enemy = Instantiate(enemyPrefab).GetComponent<AIEnemy>();
            // i % length reuses slots when a wave has more enemies than positions; for example, 5
            // enemies on 3 positions use slots 0, 1, 2, 0, 1.
            PutOnStone(enemy, enemyPositions[i % enemyPositions.Length].position);
        }
    }

    private IEnumerator NextWaveRoutine()
    {
        yield return new WaitForSeconds(NextWaveDelay);
        NextWave();
    }

    /// <summary>
    /// The payload is true when the dead unit is the player.
    /// </summary>
    private void OnUnitDead(object obj)
    {
        if ((bool)obj)
        {
            // Stops a pending NextWaveRoutine so that no wave spawns after the player has died.
            StopAllCoroutines();
            StartCoroutine(GameOverRoutine());
            return;
        }
        // Any non-player death counts as a kill and lowers enemyLeft; the next wave starts only
        // when it reaches exactly zero.
        killNumber++;
        enemyLeft--;
        if (enemyLeft == 0)
        {
            StartCoroutine(NextWaveRoutine());
        }
    }

    private IEnumerator GameOverRoutine()
    {
        yield return new WaitForSeconds(GameOverDelay);
        // The comparison is strictly greater, so tying the stored best is not a new best and
        // nothing is submitted.
        var isBest = wave > Game.HighScore;
        if (isBest)
        {
            Game.HighScore = wave;
            Singleton<PlayfabController>.Instance.SubmitHighWave(wave);
        }
        SingleGameUI.Instance.ShowGameOver(isBest, wave, headShot, killNumber);
    }

    private void OnUnitHeadHit(object obj)
    {
        // Only head hits whose payload is an AIEnemy are counted, so hits on the player's head add
        // nothing.
        if (obj is AIEnemy)
        {
            headShot++;
        }
    }

    /// <summary>
    /// Ice freezes the other side: every enemy when the player collects it, else the player.
    /// </summary>
    private void OnItemCollect(object obj)
    {
        var item = (BaseItem)obj;
        var unit = item.controllUnit;
        // An item with no controllUnit has no effect.
        if (unit == null) return;
        switch (item.Type)
        {
            case ItemType.Ice:
                if (unit == currentPlayer)
                {
                    foreach (var enemy in FindObjectsOfType<AIEnemy>())
                    {
                        if (!enemy.IsDead) enemy.FreezeIce();
                    }
                }
                else if (!currentPlayer.IsDead)
                {
                    currentPlayer.FreezeIce();
                }
                break;
            case ItemType.Power:
                unit.TakePowerItem();
                break;
            case ItemType.Health:
                unit.TakeHealthItem();
                break;
            case ItemType.Security:
                unit.TakeSecurity(5f);
                break;
        }
    }

    public void Replay()
    {
        SingleGameUI.Instance.RestLevel();
    }

    public void Menu()
    {
        VScenesManager.LoadScene(VScenesManager.Home);
    }

    private void OnDestroy()
    {
        // Mirrors the three registrations made in Start.
        this.RemoveListener(EventID.UnitDead, OnUnitDead);
        this.RemoveListener(EventID.UnitHeadHitDamage, OnUnitHeadHit);
        this.RemoveListener(EventID.ItemCollected, OnItemCollect);
    }
}
