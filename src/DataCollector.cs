/*
 * Keeps per-run kill, head shot, coin and money counts in one lazily created shared instance and
 * turns them into level-scaled scores and bonuses. Init zeroes the counts. GetTotalScore and
 * GetTotalMoney read values cached by earlier GetEnemyKilledScore, GetHeadShotScore and
 * GetHeadShotBonus calls, so those calls must come first.
 */
using UnityEngine;

public class DataCollector
{
    static private DataCollector m_intance = null;
    static public DataCollector Instance()
    {
        if (m_intance == null)
        {
            m_intance = new DataCollector();
        }
        return m_intance;
    }

    const int killScoreFactor = 100;

    /// <summary>
    /// Both tables are indexed by MessageCenter's CurLevel, so only levels 0 to 11 are valid. For
    /// example, 5 head shots on level 11 score 5 * 400 = 2000 and earn a bonus of 5 * 20 = 100.
    /// </summary>
    int[] headShotScoreFactor =
    {
        100, 100, 100, 100,
        200, 200, 200, 200,
        300, 300, 300, 400
    };
    float[] headshotBonusFactor =
    {
        10, 10, 10, 10,
        10, 10, 10, 10,
        10, 10, 10, 20
    };

    int enemyKilled;
    int headShot;
    int coinGet;
    float moneyEarned;
    float headshotBonus;

    int enemyKillScore;
    int headShotScore;

    protected DataCollector()
    {
    }

    public void Init()
    {
        enemyKilled = 0;
        headShot = 0;
        coinGet = 0;
        moneyEarned = 0.0f;
        headshotBonus = 0.0f;

        enemyKillScore = 0;
        headShotScore = 0;

    }

    public void KillEnemy()
    {
        ++enemyKilled;
    }

    public void HeadShot()
    {
        ++headShot;
    }

    public void GetCoin()
    {
        ++coinGet;
    }

    public int GetKillEmyNum()
    {
        return enemyKilled;
    }

    public int GetHeadShotNum()
    {
        return headShot;
    }

    public int GetCoinNum()
    {
        return coinGet;
    }

    public void EarnMoney(float money)
    {
        moneyEarned += money;
    }

    public int GetEnemyKilledScore()
    {
        enemyKillScore = enemyKilled * killScoreFactor;
        return enemyKillScore;
    }

    public int GetHeadShotScore()
    {
        int level = MessageCenter.Instance().CurLevel;
        headShotScore = headShot * headShotScoreFactor[level];
        return headShotScore;
    }

    /// <summary>
    /// Adds the results cached by the last two score getters, so right after Init it returns 0.
    /// </summary>
    public int GetTotalScore()
    {
        return enemyKillScore + headShotScore;
    }

    public float GetCash()
    {
        return moneyEarned;
    }

    public float GetHeadShotBonus()
    {
        int level = MessageCenter.Instance().CurLevel;
        headshotBonus = headShot * headshotBonusFactor[level];
        return headshotBonus;
    }

    public float GetTotalMoney()
    {
        // The cached head shot bonus is passed to MessageCenter again on every call.
        MessageCenter.Instance().EarnMoney(headshotBonus, false, true);
        return moneyEarned;
    }
}
