/*
 * Per-wave difficulty settings for the single-player map. UpdateWithWave takes the new wave number
 * and sets the arrow accuracy radius and the enemy count. At configured waves it also starts the
 * player stone moving and makes the middle stone appear, rotate or fade. Last, it adjusts the item
 * spawn interval and the enemy shoot speed. Results are left in the public fields EnemyNumber,
 * EnemyShootSpeed and ExactlyRadius, and Instance refers to the component that woke last.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapIncreamentHard : MonoBehaviour {
    public static MapIncreamentHard Instance;
    [Header("Objects")]
    public float WindSpeed;
    [Header("Secen Waves")]
    [SerializeField]
    private MidStone midStone;
    [SerializeField]
    private List<WaveToEnemyNumber> wavesToEnemyNumber;
    [Header("SpawnItem")]
    private ItemSpawner itemSpawner;
    [SerializeField]
    private List<WaveToShootSpeed> waveToShootSpeed;
    [SerializeField]
    private List<WaveToExactly> wavesToExactly;
    [SerializeField]
    private float MaxWindSpeed = 5f;
    [SerializeField]
    private float WindChangeTime = 10f;
    [SerializeField]
    [Range(0f, 30f)]
    private float ScaleWindForce = 10f;
    [SerializeField]
    private int WindAppear = 15;
    [SerializeField]
    private int StartMovePlayerStone = 4;
    [SerializeField]
    private int MidStoneLoop = 12;
    [SerializeField]
    private int MidStoneAppear = 7;
    [SerializeField]
    private int MidStoneRotate = 10;
    [Header("Enemy Numbers By Wave")]
    public int EnemyNumber = 1;
    [SerializeField]
    private int ItemSpawnStartWave = 1;
    [SerializeField]
    private float ReduceTime = 0.05f;
    [SerializeField]
    private float MinSpawnItemTime = 2f;
    [SerializeField]
    private float MaxSpawnItemTime = 5f;
    [Header("Wave to Enemy Speed")]
    public float EnemyShootSpeed = 1f;
    [SerializeField]
    private float DefaultSpeed = 1f;
    [SerializeField]
    [Range(0f, 2f)]
    private float ScaleSpeedFix = 1f;
    [Header("Calculate Exactly Arrow")]
    public float ExactlyRadius = 15f;
    [SerializeField]
    private float MaxExactlyRadius = 15f;
    [SerializeField]
    private float MinExactlyRadius = 5f;
    [SerializeField]
    private float Exactlydelta = 0.125f;
    private void Awake() {
        Instance = this;
        itemSpawner = FindObjectOfType<ItemSpawner>();
    }
    public void UpdateWithWave(int CurrentWave) {
        UpdateArrowExactly(CurrentWave);
        UpdateEnemyNumber(CurrentWave);
        if (CurrentWave == StartMovePlayerStone) {
            StartMoveStonePlayer();
        }
        // With MidStoneLoop 12 and MidStoneAppear 7, the stone appears on waves 7, 19 and 31 and
        // fades out on waves 12, 24 and 36.
        if (CurrentWave % MidStoneLoop == MidStoneAppear) {
            midStone.Appear();
        }
        // Rotation fires only on the one wave equal to MidStoneRotate, not on every loop.
        if (CurrentWave == MidStoneRotate) {
            midStone.Rotate();
        }
        if (CurrentWave % MidStoneLoop == 0) {
            midStone.FadeExit();
        }
        UpdateItemSpawnSpeed(CurrentWave);
        UpdateEnemyShootSpeed(CurrentWave);
    }
    private void UpdateItemSpawnSpeed(int CurrentWave) {
        // With the defaults, wave 20 gives 5 - 20*0.05 = 4 seconds, and the interval reaches the
        // 2-second floor at wave 60.
        float rate = this.MaxSpawnItemTime - CurrentWave * this.ReduceTime;
        if (rate < this.MinSpawnItemTime) {
            rate = this.MinSpawnItemTime;
        }
        this.itemSpawner.Rate = rate;
        // Spawning starts only on the wave equal to ItemSpawnStartWave; later calls only change
        // the rate of the loop already running.
        if (CurrentWave == this.ItemSpawnStartWave) {
            this.itemSpawner.Spawn();
        }
    }
    private void UpdateEnemyShootSpeed(int currentWave) {
        // Waves past the list take DefaultSpeed.
        if (currentWave <= this.waveToShootSpeed.Count) {
            // The list is indexed from wave 1, so entry 0 holds wave 1's speed and the wave must
            // be at least 1 here.
            this.EnemyShootSpeed = this.waveToShootSpeed[currentWave - 1].Speed;
        } else {
            this.EnemyShootSpeed = this.DefaultSpeed;
        }
        this.EnemyShootSpeed *= this.ScaleSpeedFix;
    }
    private void StartMoveStonePlayer() {
        MapSpawner.Instance.SetMove(true);
        if (SingleGame.Instance.currentPlayerStone != null) {
            SingleGame.Instance.currentPlayerStone.SetMove(StoneMoveType.Verticle);
        }
    }
    private void UpdateEnemyNumber(int currentWave) {
        Debug.Log("UpdateEnemyNumber :" + currentWave);
        // Only an entry whose Wave matches exactly changes EnemyNumber; other waves keep the
        // previous count.
        foreach (WaveToEnemyNumber waveToEnemyNumber in this.wavesToEnemyNumber) {
            if (waveToEnemyNumber.Wave == currentWave) {
                this.EnemyNumber = waveToEnemyNumber.EnemyNumber;
                break;
            }
        }
    }
    private void UpdateArrowExactly(int currentWave) {
        float exactly = 1f;
        if (currentWave <= this.wavesToExactly.Count) {
            exactly = this.wavesToExactly[currentWave - 1].Exactly;
        }
        // Exactly divides the minimum radius, so 1 gives MinExactlyRadius and 0.5 gives twice that
        // (5 becomes 10 with the defaults); waves past the list use 1.
        this.ExactlyRadius = this.MinExactlyRadius / exactly;
        if (this.ExactlyRadius == 0f) {
            this.ExactlyRadius = 0.9f;
        }
    }
}

[System.Serializable]
public class WaveToEnemyNumber {
    public int Wave = 1;
    public int EnemyNumber = 1;
}

[System.Serializable]
public class WaveToShootSpeed {
    public float Speed = 1f;
}

[System.Serializable]
public class WaveToExactly {
    [Range(0.1f, 1f)]
    public float Exactly = 1f;
}
