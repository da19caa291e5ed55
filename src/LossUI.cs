/*
 * Shows the end-of-game results. Start blanks every label. Init starts the Show coroutine, which
 * after 0.1 s of scaled time fills the labels from DataCollector and records the total score as
 * the high score for the current level. Retry and Quit hand off to MessageCenter, and Retry first
 * restores the retry button's sprite.
 */
using UnityEngine;

public class LossUI : MonoBehaviour
{
    public UILabel coinNum;
    public UILabel getCash;
    public UILabel headShotNum;
    public UILabel headshotBonus;
    public UILabel killEmyNum;
    public UILabel emyKilledScore;
    public UILabel headshotNum2;
    public UILabel headshotScore;
    public UILabel totalScore;
    public UILabel totalMoney;

    public UIImageButton retry;

    private void Start()
    {
        coinNum.text = string.Empty;
        getCash.text = string.Empty;
        headShotNum.text = string.Empty;
        headshotBonus.text = string.Empty;
        killEmyNum.text = string.Empty;
        emyKilledScore.text = string.Empty;
        headshotNum2.text = string.Empty;
        headshotScore.text = string.Empty;
        totalScore.text = string.Empty;
        totalMoney.text = string.Empty;

    }

    public void Init()
    {
        // The coroutine is started by name, so the method name must match this string, and
        // StopCoroutine("Show") can stop it.
        StartCoroutine("Show");
    }

    private System.Collections.IEnumerator Show()
    {
        yield return new WaitForSeconds(0.1f);
        coinNum.text = string.Empty + DataCollector.Instance().GetCoinNum();
        getCash.text = string.Empty + DataCollector.Instance().GetCash();
        headShotNum.text = string.Empty + DataCollector.Instance().GetHeadShotNum();
        headshotBonus.text = string.Empty + DataCollector.Instance().GetHeadShotBonus();
        killEmyNum.text = string.Empty + DataCollector.Instance().GetKillEmyNum();
        emyKilledScore.text = string.Empty + DataCollector.Instance().GetEnemyKilledScore();
        // The headshot count appears on two labels.
        headshotNum2.text = string.Empty + DataCollector.Instance().GetHeadShotNum();
        headshotScore.text = string.Empty + DataCollector.Instance().GetHeadShotScore();
        totalScore.text = string.Empty + DataCollector.Instance().GetTotalScore();
        totalMoney.text = string.Empty + DataCollector.Instance().GetTotalMoney();

        // The score is stored against whichever level MessageCenter reports when the coroutine
        // resumes.
        int level = MessageCenter.Instance().CurLevel;
        UIDatabaseScript.UpdateHighScore(level, DataCollector.Instance().GetTotalScore());
    }

    private void Retry()
    {
        // Puts the button back to its normal sprite before the retry begins.
        retry.target.spriteName = retry.normalSprite;
        MessageCenter.Instance().Retry();
    }

    private void Quit()
    {
        MessageCenter.Instance().Quit();
    }
}
