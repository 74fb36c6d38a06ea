/*
 * Serializable record of game-wide statistics: coin, gold, point, death, kill and play-time
 * totals, counts of collected item kinds, per-enemy kill counts, and eight boss-rush best times
 * and tower best levels. Copy loads another instance's values into this one.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{
    public float[] bossRushBestTime = new float[8] { 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f , 99999.0f };
    public int[] towerBestLevel = new int[8];

    public int totalCoins;
    public int totalGold;
    public int totalHunPoint;
    public int totalShangPoint;
    public int totalDeath;
    public int EXCount;
    public int totalKill;
    public float totalTime;
    public float lastTime;

    public int numberOfSlotItem;
    public int numberOfHPItem;
    public int numberOfLifePiece;
    public int numberOfKillingItem;
    public int[] enemyKill = new int[64];

    public GameData()
    {
        lastTime = 0.0f;
    }

    public void Copy(GameData _Data)
    {
        totalCoins = _Data.totalCoins;
        totalGold = _Data.totalGold;
        totalHunPoint = _Data.totalHunPoint;
        totalShangPoint = _Data.totalShangPoint;
        totalDeath = _Data.totalDeath;
        EXCount = _Data.EXCount;
        totalKill = _Data.totalKill;
        totalTime = _Data.totalTime;
        lastTime = _Data.lastTime;
        // The boss-rush and tower arrays are assigned by reference, so both objects share them
        // afterwards.
        bossRushBestTime = _Data.bossRushBestTime;
        towerBestLevel = _Data.towerBestLevel;
        numberOfSlotItem = _Data.numberOfSlotItem;
        numberOfHPItem = _Data.numberOfHPItem;
        numberOfLifePiece = _Data.numberOfLifePiece;
        numberOfKillingItem = _Data.numberOfKillingItem;
        // enemyKill is copied element by element into this object's own array, so the source array
        // must be at least as long.
        for (int i = 0; i < enemyKill.Length; i++)
        {
            enemyKill[i] = _Data.enemyKill[i];
        }
    }
}
