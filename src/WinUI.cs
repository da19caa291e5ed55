/*
 * Fills the win-screen labels from DataCollector's round results. Start blanks every label. Init
 * copies the four scores into fields and starts Show. After 0.1 s, Show writes all ten values and
 * submits the total score as the high score for MessageCenter's current level. WaitAndPrint
 * animates the four score labels from the cached fields, and OneClick records when that count-up
 * has finished.
 */
using UnityEngine;
using System.Collections;

public class WinUI : MonoBehaviour {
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
	private float iEnemyKillScore;
	private float iHeadShotScore;
	private float iTotalScore;
	private float iTotalMoney;
	bool OneClick;
	// Use this for initialization
	void Start () {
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
		OneClick = false;
	}

	/// <summary>
	/// Caches the values WaitAndPrint counts toward and clears OneClick before the results are
	/// shown.
	/// </summary>
	public void Init()
	{
		iEnemyKillScore = DataCollector.Instance().GetEnemyKilledScore() ;
		iHeadShotScore = DataCollector.Instance().GetHeadShotScore();
		iTotalScore = DataCollector.Instance().GetTotalScore();
		iTotalMoney = DataCollector.Instance().GetTotalMoney();
		OneClick = false;
		StartCoroutine("Show");
	}
	
	IEnumerator Show()
	{
		yield return new WaitForSeconds(0.1f);
		coinNum.text = string.Empty+ DataCollector.Instance().GetCoinNum();
		getCash.text = string.Empty + DataCollector.Instance().GetCash();
		headShotNum.text = string.Empty + DataCollector.Instance().GetHeadShotNum();
		headshotBonus.text = string.Empty + DataCollector.Instance().GetHeadShotBonus();
		killEmyNum.text = string.Empty + DataCollector.Instance().GetKillEmyNum();
		emyKilledScore.text = string.Empty + DataCollector.Instance().GetEnemyKilledScore();
		headshotNum2.text = string.Empty + DataCollector.Instance().GetHeadShotNum();
		headshotScore.text = string.Empty + DataCollector.Instance().GetHeadShotScore();
		totalScore.text = string.Empty + DataCollector.Instance().GetTotalScore();
		totalMoney.text = string.Empty + DataCollector.Instance().GetTotalMoney();
		int lv = MessageCenter.Instance().CurLevel;
		UIDatabaseScript.UpdateHighScore(lv ,DataCollector.Instance().GetTotalScore());
	}

	/// <summary>
	/// Counts each label up from 0 every 0.02 s, in steps of 100 for the kill and headshot scores,
	/// 200 for total and 10 for money. It then writes the exact value, because the last step can
	/// overshoot: 250 shows 100, 200, 300, then 250. The four labels run one after another, and
	/// OneClick becomes true at the end.
	/// </summary>
	IEnumerator WaitAndPrint() {
		float tmpValue = 0.0f;
		float waitTime = 0.02f;
		while (tmpValue <iEnemyKillScore )
		{
			yield return new WaitForSeconds(waitTime);
			tmpValue += 100;
			emyKilledScore.text = string.Empty + tmpValue;
		}
		tmpValue = iEnemyKillScore;
		emyKilledScore.text = string.Empty + tmpValue;
		
		tmpValue = 0.0f;
		while (tmpValue <iHeadShotScore )
		{
			yield return new WaitForSeconds(waitTime);
			tmpValue += 100;
			headshotScore.text = string.Empty + tmpValue;
		}
		tmpValue = iHeadShotScore;
		headshotScore.text = string.Empty + tmpValue;
		
		tmpValue = 0.0f;
		while (tmpValue <iTotalScore )
		{
			yield return new WaitForSeconds(waitTime);
			tmpValue += 200;
			totalScore.text = string.Empty + tmpValue;
		}
		tmpValue = iTotalScore;	
		totalScore.text = string.Empty + tmpValue;		
		
		tmpValue = 0.0f;
		while (tmpValue <iTotalMoney )
		{
			yield return new WaitForSeconds(waitTime);
			tmpValue += 10;
			totalMoney.text = string.Empty + tmpValue;
		}
		tmpValue = iTotalMoney;
		totalMoney.text = string.Empty + tmpValue;
		
		OneClick = true;
	}
	
	void Quit()
	{
		MessageCenter.Instance().Continue();
	}
}
