/*
 * Drives one achievement slot. Awake registers its price and caches the progress bar parts, and
 * Start caches the button sprites and checks the unlock state. LateUpdate rechecks that state
 * every frame and applies any pending slider value. Hovering shows the localized name and text,
 * the price and the progress, and leaving clears them. Ids 1 and 3 to 13 map to notice indexes 0
 * to 11, and ids 15 to 21 to 14 to 20; ids 2 and 14 use the all-weapons and all-characters checks
 * and register no price.
 */
using UnityEngine;

public class SelectAchievementScript : MonoBehaviour
{
	public string id;
	public string name_string;
	public string introduce_string;
	public int money = 500;
	/// <summary>
	/// Result of the latest unlock check; ids outside 1 to 21 never change it, so it stays false.
	/// </summary>
	private bool unlockStatus;
	
	private UIImageButton uiImageButton;
	private UISprite uiSprite;
	
	private bool firstEnter = true;
	
	public TypewriterEffectPro_landelia typewriterEffectPro_intrduce;
	public TypewriterEffectPro_landelia typewriterEffectPro_name;
	
	public UILabel _name;
	public UILabel _introduce;
	public UILabel _money;
	
	public GameObject progress;
	private UISlider achievementProgress_uiSlider;
	private UILabel achievementProgress_uiLabel;
	
	/// <summary>
	/// Set when a new progress value is ready, so LateUpdate writes the slider once from
	/// progressBar_x over progressBar_y.
	/// </summary>
	private bool displayProgressBarValue;
	private int progressBar_x;
	private int progressBar_y;
	
	
	
	/// <summary>
	/// Copies name but turns the character right after the first underscore into 2: ach_1 becomes
	/// ach_2 and a_b_c becomes a_2_c. A name with no underscore, or ending in one, is unchanged. A
	/// second call returns the same string, which matters because updateAchievement runs every
	/// LateUpdate.
	/// </summary>
	private string replaceName(string name)
	{
		string back = string.Empty;
		bool judge = false;
		bool searching = true;
		for(int n = 0;n < name.Length;n++)
		{
			if(judge)
			{
				searching = false;
				judge = false;
				back += "2";
			}
			else
			{
				back += name[n];
			}
			if(searching && name[n] == '_')
			{
				judge = true;
			}
		}
		return back;
	}
	
	
	/// <summary>
	/// Any nonzero value from IsNoticeAppeared counts as appeared.
	/// </summary>
	private bool getNoticeAppear(int index)
	{
		if(UIDatabaseScript.IsNoticeAppeared(index) == 0)
		{
			return false;
		}
		return true;
	}
	
	
	
	void updateAchievement()
	{
		
		if( id == "1") { unlockStatus = getNoticeAppear(0);}
		else if( id == "2") { unlockStatus = UIDatabaseScript.Achievement_GetAllWeapon(); }
		else if( id == "3") { unlockStatus = getNoticeAppear(1);}
		else if( id == "4") { unlockStatus = getNoticeAppear(2);}
		else if( id == "5") { unlockStatus = getNoticeAppear(3);}
		else if( id == "6") { unlockStatus = getNoticeAppear(4);}
		else if( id == "7") { unlockStatus = getNoticeAppear(5);}
		else if( id == "8") { unlockStatus = getNoticeAppear(6);}
		else if( id == "9") { unlockStatus = getNoticeAppear(7);}
		else if( id == "10") { unlockStatus = getNoticeAppear(8);}
		else if( id == "11") { unlockStatus = getNoticeAppear(9);}
		else if( id == "12") { unlockStatus = getNoticeAppear(10);}
		else if( id == "13") { unlockStatus = getNoticeAppear(11);}
		else if( id == "14") { unlockStatus = UIDatabaseScript.Achievement_GetAllCharacter();}
		else if( id == "15") { unlockStatus = getNoticeAppear(14);}
		else if( id == "16") { unlockStatus = getNoticeAppear(15);}
		else if( id == "17") { unlockStatus = getNoticeAppear(16);}
		else if( id == "18") { unlockStatus = getNoticeAppear(17);}
		else if( id == "19") { unlockStatus = getNoticeAppear(18);}
		else if( id == "20") { unlockStatus = getNoticeAppear(19);}
		else if( id == "21") { unlockStatus = getNoticeAppear(20);}

		
		// Runs on every unlocked check; since replaceName gives the same result when applied
		// again, repeating it each frame keeps the unlocked sprite names stable.
		if(unlockStatus)
		{
			uiImageButton.normalSprite = replaceName(uiImageButton.normalSprite);
			uiImageButton.hoverSprite = replaceName(uiImageButton.hoverSprite);
			uiImageButton.pressedSprite = replaceName(uiImageButton.pressedSprite);
			
			uiSprite.spriteName = replaceName(uiSprite.spriteName);
			uiSprite.MakePixelPerfect();
		}
	}
	
	
	private void setAchievementPrice(int idex)
	{
		// The index goes as a string, so id 7 registers its price under 5.
		UIDatabaseScript.setAchievementPrice(idex.ToString(),money);
	}
	
	private void initAchievementPrice()
	{
		if(id == "1")
		{
			setAchievementPrice(0);
		}
		else if(id == "3")
		{
			setAchievementPrice(1);
		}
		else if(id == "4")
		{
			setAchievementPrice(2);
		}
		else if(id == "5")
		{
			setAchievementPrice(3);
		}
		else if(id == "6")
		{
			setAchievementPrice(4);
		}
		else if(id == "7")
		{
			setAchievementPrice(5);
		}
		else if(id == "8")
		{
			setAchievementPrice(6);
		}
		else if(id == "9")
		{
			setAchievementPrice(7);
		}
		else if(id == "10")
		{
			setAchievementPrice(8);
		}
		else if(id == "11")
		{
			setAchievementPrice(9);
		}
		else if(id == "12")
		{
			setAchievementPrice(10);
		}
		else if(id == "13")
		{
			setAchievementPrice(11);
		}
		else if(id == "15")
		{
			setAchievementPrice(14);
		}
		else if(id == "16")
		{
			setAchievementPrice(15);
		}
		else if(id == "17")
		{
			setAchievementPrice(16);
		}
		else if(id == "18")
		{
			setAchievementPrice(17);
		}
		else if(id == "19")
		{
			setAchievementPrice(18);
		}
		else if(id == "20")
		{
			setAchievementPrice(19);
		}
		else if(id == "21")
		{
			setAchievementPrice(20);
		}
	}
	
	void Awake()
	{
		initAchievementPrice();
		
		
		// The progress object is switched on briefly because GetComponentInChildren skips inactive
		// objects by default, then it is hidden again.
		progress.SetActiveRecursively(true);
		achievementProgress_uiSlider = progress.GetComponentInChildren<UISlider>();
		achievementProgress_uiLabel = progress.GetComponentInChildren<UILabel>();
		displayProgressBarValue = false;
		progress.SetActiveRecursively(false);
		
		
	}
	
	void init()
	{
		_name.text = string.Empty;
		_introduce.text = string.Empty;
		_money.text = string.Empty;
		
		progress.SetActiveRecursively(false);
		// Button and sprite are cached here, from Start, before updateAchievement first uses them.
		uiImageButton = gameObject.GetComponent<UIImageButton>();
		uiSprite = gameObject.GetComponentInChildren<UISprite>();
		
		updateAchievement();
		
	}
	void Start () 
	{
		init();
	}
	
	/// <summary>
	/// Ids 10, 14 and 21 show no bar; every other id from 1 to 21 shows a stat against a fixed
	/// target, and id 2 against the total weapon count.
	/// </summary>
	private void displayAchievementProgress()
	{
		if(id == "1")
		{
			calculateAchievementProgress(UIDatabaseScript.GetEnemyKilledNum(),100);
		}
		else if(id == "2")
		{
			calculateAchievementProgress(UIDatabaseScript.getCurrentUnlcokWeaponNum(),UIDatabaseScript.getWeaponNum());
		}
		else if(id == "3")
		{
			calculateAchievementProgress(UIDatabaseScript.GetGrenadeUsedNum(),50);
		}
		else if(id == "4")
		{
			calculateAchievementProgress(UIDatabaseScript.GetBombRemovedNum(),10);
		}
		else if(id == "5")
		{
			// The money figure is cast to int, dropping any fraction.
			calculateAchievementProgress((int)UIDatabaseScript.getIncrementalMoney(),10000);
		}
		else if(id == "6")
		{
			calculateAchievementProgress(UIDatabaseScript.GetEnemyKilledNum(),1000);
		}
		else if(id == "7")
		{
			calculateAchievementProgress(UIDatabaseScript.GetMarkVIIKillEnemyNum(),50);
		}
		else if(id == "8")
		{
			calculateAchievementProgress(UIDatabaseScript.GetTotalScore(),300000);
		}
		else if(id == "9")
		{
			calculateAchievementProgress(UIDatabaseScript.GetEnemyKilledNum(),50);
		}
		else if(id == "10")
		{
			progress.SetActiveRecursively(false);
		}
		else if(id == "11")
		{
			calculateAchievementProgress(UIDatabaseScript.GetM134KillEnemyNum(),200);
		}
		else if(id == "12")
		{
			calculateAchievementProgress(UIDatabaseScript.GetCarDestroyedNum(),10);
		}
		else if(id == "13")
		{
			calculateAchievementProgress(UIDatabaseScript.GetBarrelExploedNum(),10);
		}
		else if(id == "14")
		{
			progress.SetActiveRecursively(false);
		}
		else if(id == "15")
		{
			calculateAchievementProgress(UIDatabaseScript.GetGrenadeUsedNum(),10);
		}
		else if(id == "16")
		{
			calculateAchievementProgress(UIDatabaseScript.GetRPGKillEnemyNum(),80);
		}
		else if(id == "17")
		{
			calculateAchievementProgress(UIDatabaseScript.GetKillBlewManNum(),25);
		}
		else if(id == "18")
		{
			calculateAchievementProgress(UIDatabaseScript.GetKillGrenadeSoldierNum(),25);
		}
		else if(id == "19")
		{
			calculateAchievementProgress(UIDatabaseScript.GetBarrelExploedNum(),30);
		}
		else if(id == "20")
		{
			calculateAchievementProgress(UIDatabaseScript.GetCarDestroyedNum(),30);
		}
		else if(id == "21")
		{
			progress.SetActiveRecursively(false);
		}
		
	}
	
	
	/// <summary>
	/// Clamps n to m and shows it as text at once, e.g. 130 kills against 100 shows 100/100; the
	/// slider value of 1.0 is written in the next LateUpdate. An m of 0 gives a NaN or infinite
	/// slider value from float division, not an exception.
	/// </summary>
	private void calculateAchievementProgress(int n, int m)
	{
		if(n >= m)
		{
			n = m;
		}
		
		progress.SetActiveRecursively(true);
		
		progressBar_x = n;
		progressBar_y = m;
		displayProgressBarValue = true;
		
		achievementProgress_uiLabel.text = n.ToString() + "/" + m.ToString();
	}
	
	void OnHover (bool isOver) 
	{
		if(isOver)
		{
			// The name and intro keys go to SelectLanguageScript with each label's UILocalize; the
			// price label is set directly.
			SelectLanguageScript.Instance().updateKey(_name.gameObject.GetComponent<UILocalize>(),name_string);
			SelectLanguageScript.Instance().updateKey(_introduce.gameObject.GetComponent<UILocalize>(),introduce_string);
			_money.text = money.ToString();
			displayAchievementProgress();
		}
		else
		{
			_name.text = string.Empty;
			_introduce.text = string.Empty;
			_money.text = string.Empty;
			progress.SetActiveRecursively(false);
		}
	}
	
	void LateUpdate()
	{
		if(displayProgressBarValue)
		{
			// Applied once and cleared, so the slider is set only after a new progress value.
			achievementProgress_uiSlider.sliderValue = (float)progressBar_x / (float)progressBar_y;
			displayProgressBarValue = false;
		}
		// Rechecks the unlock state every frame, so a change made while the slot is visible shows
		// without reopening.
		updateAchievement();
	}
	
	void OnDisable()
	{
		// Hides the progress bar if it is still active when the slot is disabled.
		if(progress != null && progress.active)
		{
			progress.SetActiveRecursively(false);
		}
	}
	
	
	
 
}
