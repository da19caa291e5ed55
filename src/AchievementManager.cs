/*
 * A lazily created singleton checks achievement thresholds against counters read from
 * UIDatabaseScript. Each check method compares one counter with a fixed limit and, once the limit
 * is reached, calls NoticeAppear with that achievement's index and returns true. NoticeAppear is
 * where the once-only behaviour lives: it acts only for an index not yet marked, then marks it,
 * shows the message through MessageCenter and pays the reward looked up for that index. Because
 * the checks return true whenever the limit is met, the return value does not say whether a reward
 * was paid on this call.
 */
using UnityEngine;

public class AchievementManager
{
	/// <summary>
	/// Protected, so outside code obtains the object only through Instance.
	/// </summary>
	protected AchievementManager () {} 
	private static AchievementManager ptrInstance = null;
	/// <summary>
	/// Creates the object on the first call and returns that same object on every later call.
	/// </summary>
	public static AchievementManager Instance()
	{
		if (ptrInstance == null)
        {
            ptrInstance = new AchievementManager ();
        }
        return ptrInstance;
	}
	
	
	public bool Kill50Enemies()
	{
		// The comparison is inclusive: exactly 50 kills qualifies, and every later call also
		// returns true.
		if (UIDatabaseScript.GetEnemyKilledNum() >= 50) {
			NoticeAppear(7);
			return true;
		}
		return false;
	}
	
	public bool Kill100Enemies()
	{
		if (UIDatabaseScript.GetEnemyKilledNum() >= 100) {
			NoticeAppear(0);
			return true;
		}
		return false;
	}
	
	public bool Kill1000Enemies()
	{
		if (UIDatabaseScript.GetEnemyKilledNum() >= 1000) {
			NoticeAppear(4);
			return true;
		}
		return false;
	}
	
	public bool Use10Grenade() {
		if (UIDatabaseScript.GetGrenadeUsedNum() >= 10) {
			NoticeAppear(14);
			return true;
		}
		return false;
	}
	
	public bool Use50Grenade() {
		if (UIDatabaseScript.GetGrenadeUsedNum() >= 50) {
			NoticeAppear (1);
			return true;
		}
		return false;
	}
	
	public bool MoreThan30WScore() {
		if (UIDatabaseScript.GetTotalScore() >= 300000) {
			NoticeAppear (6);
			return true;
		}
		return false;
	}
	
	public bool Remove10Bomb() {
		if (UIDatabaseScript.GetBombRemovedNum() >= 10) {
			NoticeAppear (2);
			return true;
		}
		return false;
	}
	
	public bool Has10000Money() {
		// Money is compared as a float, so 9999.5 does not qualify and 10000.0 does.
		if (UIDatabaseScript.getIncrementalMoney() >= 10000f) {
			NoticeAppear (3);
			return true;
		}
		return false;
	}
	
	public bool MarkVIIKillEnemy() {
		if (UIDatabaseScript.GetMarkVIIKillEnemyNum() >= 50) {
			NoticeAppear(5);
			return true;
		}
		return false;
	}
	
	public bool GameCompleted() 
	{
		// The completion flag is an int, and only the value 1 counts as completed.
		if (UIDatabaseScript.IsGameCompleted() == 1) {
			NoticeAppear(8);
			return true;
		}
		return false;
	}
	
	public bool M134KillEnemy() {
		if (UIDatabaseScript.GetM134KillEnemyNum() >= 200) {
			NoticeAppear(9);
			return true;
		}
		return false;
	}
	
	public bool Destroy10Car() {
		if (UIDatabaseScript.GetCarDestroyedNum() >= 10) {
			NoticeAppear(10);
			return true;
		}
		return false;
	}
	
	public bool Destroy30Car() {
		if (UIDatabaseScript.GetCarDestroyedNum() >= 30) {
			NoticeAppear(19);
			return true;
		}
		return false;
	}
	
	public bool Explo10Barrel() {
		if (UIDatabaseScript.GetBarrelExploedNum() >= 10) {
			NoticeAppear(11);
			return true;
		}
		return false;
	}
	
	public bool Explo30Barrel() {
		if (UIDatabaseScript.GetBarrelExploedNum() >= 30) {
			NoticeAppear(18);
			return true;
		}
		return false;
	}
	
	public bool RPGKillEnemy() {
		if (UIDatabaseScript.GetRPGKillEnemyNum() >= 80) {
			NoticeAppear(15);
			return true;
		}
		return false;
	}
	
	public bool Kill25BlewMan() 
	{
		if (UIDatabaseScript.GetKillBlewManNum() >= 25) {
			NoticeAppear (16);
			return true;
		}
		return false;
	}
	
	public bool Kill25GrenadeSoldier() {
		if (UIDatabaseScript.GetKillGrenadeSoldierNum() >= 25) {
			NoticeAppear (17);
			return true;
		}
		return false;
	}
	
	public bool Complete25Wave() {
		// Like GameCompleted, this is a flag test; any value other than 1 returns false.
		if (UIDatabaseScript.Is25WaveComplete() == 1) {
			NoticeAppear (20);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only this method reaches UIDatabaseScript and MessageCenter, so every check shares one path
	/// for marking, showing and paying.
	/// </summary>
	public void NoticeAppear(int index)
	{
		if (UIDatabaseScript.IsNoticeAppeared(index) == 0) {
			// Index 3 is skipped while the MainMenu level is loaded; it stays unmarked, so a later
			// call made from another level can still grant it.
			if (index == 3 && Application.loadedLevelName == "MainMenu")
				return;
			// The rewards are stored by MainMenu's achievement screen; before a first visit there
			// (a first run straight from the tutorial) the notice waits unmarked for a later count.
			if (!PlayerPrefs.HasKey("Achievement_id_" + index))
				return;
			// The index is marked before the message and payment, so once a call gets this far, no
			// later call for the same index pays again.
			UIDatabaseScript.NoticeAppear(index);
			MessageCenter.Instance().NoticeAppear(index);
			// The price is looked up by the index written as a string, e.g. index 7 uses the key
			// "7".
			int price = UIDatabaseScript.getAchievementPrice(string.Empty+index);
			MessageCenter.Instance().EarnMoney(price, false, false);
		}
	}
}
