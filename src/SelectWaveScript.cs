/*
 * Drives a paged menu of wave buttons. At start it collects the children of waves named
 * wavesButton_0, wavesButton_1 and so on, applies each button's saved unlock state, records the
 * on-screen slots of the first page and hides the menu. While activateSelectWave is set, Update
 * runs wave() every frame: the first frame shows the menu and requests one forward page, and every
 * page move goes through StoreScript.displayButton, then refreshes the unlock checks, the headshot
 * and completion labels and the remembered page. When the flag drops, turnOffWave hides everything
 * once and works out the page to reopen from static fields shared by every instance.
 */
using UnityEngine;

public class SelectWaveScript : MonoBehaviour {

    /// <summary>
    /// Set by turnOffWave so that the next call of wave() first shows the menu and forces one
    /// forward page.
    /// </summary>
    private bool initMenuJudge;
    private bool activateSelectWave;
    /// <summary>
    /// Page-move requests that StoreScript.displayButton reads and clears: left moves back one
    /// page, right moves forward one.
    /// </summary>
    private bool rightArrow, leftArrow;
    private bool firstInitWave;
    public Transform waveTitle;
    /// <summary>
    /// World positions of the first displayButtonNum buttons as laid out in the scene; every page
    /// is placed into these slots. Entries past buttonsLen stay at the zero vector.
    /// </summary>
    private Vector3[] buttonsStartPoint;
    private Transform[] buttons;
    private int displayButtonNum = 3;
    private int buttonsLen;
    /// <summary>
    /// Index one past the last button of the page on screen, as kept by displayButton; with 3 per
    /// page, after buttons 0 to 2 are shown it is 3.
    /// </summary>
    private int currentDisplayWaveButtonNum;
    /// <summary>
    /// Static, so it is shared by every instance of this script; -1 means no page has been
    /// remembered yet.
    /// </summary>
    private static int lastDisplayWaveButtonNum = -1;
    public Transform waves;
    public StoreScript storeScript;
    private Transform [] locks;
    private int lockNum;
    private Transform[] levelTab;
    private int levelTabNum;
    private bool[] unlockStatus;
    /// <summary>
    /// Cleared by the first turnOffWave, so the pick of the latest unlocked, unfinished level
    /// happens only while this static is still true.
    /// </summary>
    public static bool firstEnterGame  = true;
    public int bigWaveNum;
    public UILabel gameComplete;
    public UILabel HeadShotNumFont;
    /// <summary>
    /// Authored label texts cached by initTitleText and used as the prefix each time a label is
    /// rebuilt, so percentages are never appended to earlier output.
    /// </summary>
    private string HeadShotNumFont_Title;
    private string gameComplete_Title;
    public static bool enterLevel;
    public static bool gameFailed;

    public void setEnterLevel(bool judge)
    {
        enterLevel = judge;
    }

    public int getButtonsLen()
    {
        return buttonsLen;
    }

    public int getDisplayButtonNum()
    {
        return displayButtonNum;
    }

    public void setCurrentDisplayWaveButtonNum(int n) 
    {
        currentDisplayWaveButtonNum = n;
    }

    public int getCurrentDisplayWaveButtonNum()
    {
        return currentDisplayWaveButtonNum;
    }

	public void setActivateSelectWave(bool judge)
	{
        activateSelectWave = judge;
	}

    public void setRightArrow(bool judge)
    {
        rightArrow = judge;
    }

    public void setLeftArrow(bool judge)
    {
        leftArrow = judge;
    }

    private void initArray()
    {
        // Sized from displayButtonNum, so Start must set that value before init runs.
        buttonsStartPoint = new Vector3[displayButtonNum];      

        //careful, the following line could trigger the unlock button to show up
        if (!waves.gameObject.active)
        {
            waves.gameObject.SetActiveRecursively(true);
        }
        // The result includes the waves transform itself at index 0, which is why the scans below
        // start at 1.
        Transform[] waveChildren = waves.gameObject.GetComponentsInChildren<Transform>();
        buttons =  new Transform[waveChildren.Length];

        //从读档文件 读取
        unlockStatus = UIDatabaseScript.getWaveUnlockStatus();

        if (bigWaveNum != -1)
        {
            unlockStatus = UIDatabaseScript.getNewWaveUnlockStatus(bigWaveNum);
        }

        if (waves != null)
        {
           
            // Buttons are collected strictly in numeric order: each scan looks for the name ending
            // in the current buttonsLen, so numbering must run from 0 without gaps. If
            // wavesButton_2 is missing, buttons 3 and up are never collected. unlockStatus must
            // hold an entry for every collected index.
            for (int i = 1; i < waveChildren.Length; i++)
            {
                for (int j = 1; j < waveChildren.Length; j++)
                {
                    if (waveChildren[j].name == "wavesButton" + "_" + buttonsLen)
                    {
                        buttons[buttonsLen] = waveChildren[j];
                        // 解锁问题， 是否调用setUnlock(true)
                        if (unlockStatus[buttonsLen])
                        {
                            buttons[buttonsLen].GetComponentInChildren<EnterLevelScript>().setUnlock(true);
                        }
                        else
                        {
                            buttons[buttonsLen].GetComponentInChildren<EnterLevelScript>().setUnlock(false);
                        }
                        buttonsLen++;
                    }
                }
            }
        }

        // Only the first page's positions are recorded; with 7 buttons and 3 per page, the slots
        // come from buttons 0, 1 and 2.
        for (int i = 0; i < displayButtonNum; i++)
        {
            if (i < buttonsLen)
            {
                buttonsStartPoint[i] = buttons[i].position;
            }
        }
    }

    public void setLastDisplayWaveButtonNum(int n)
    {
        lastDisplayWaveButtonNum = n;
    }

	private void init()
	{
        setActivateSelectWave(false);
        activateSelectWave = false;
        rightArrow = false;
        leftArrow = false;
        firstInitWave = true;

        buttonsLen = 0;
        if (lastDisplayWaveButtonNum == -1)
        {
            currentDisplayWaveButtonNum = 0;
        }
        else
        {
            currentDisplayWaveButtonNum = lastDisplayWaveButtonNum;
        }
        lockNum = 0;
        levelTabNum = 0;

        // initArray needs buttonsLen at 0 because it matches names against it; turnOffWave then
        // hides whatever initArray switched on.
        initArray();

        turnOffWave();
	}

    private void initTitleText()
    {
        HeadShotNumFont.gameObject.active = true;
        HeadShotNumFont_Title = HeadShotNumFont.text;      
        gameComplete.gameObject.active = true;
        gameComplete_Title = gameComplete.text;

        HeadShotNumFont.gameObject.active = false;
        gameComplete.gameObject.active = false;
    }

	// Use this for initialization
	void Start () 
    {
        // Must come before init, which sizes the slot array from this value.
        displayButtonNum = msicPositionScript.wave_perPageDisplayNums;
        init();
        initTitleText();
	}

    private void judgeUnlock()
    {
        // Only buttons still active, that is on the current page, get
        // EnterLevelScript.judgeUnlock; hidden ones are skipped.
        for (int i = 0; i < buttonsLen; i++)
        {
            if (buttons[i].gameObject.active)
            {
                if (unlockStatus[i])
                {
                    buttons[i].GetComponentInChildren<EnterLevelScript>().judgeUnlock();
                }
                else
                {
                    buttons[i].GetComponentInChildren<EnterLevelScript>().judgeUnlock();
                }
            }
        }
    }

    private void wave()
    {
        // wave init
        if (initMenuJudge)
        {
            // On the first active frame the menu is shown, then a right-arrow press is faked so
            // displayButton lays out the page starting at currentDisplayWaveButtonNum.
            initMenu();
            initMenuJudge = false;
            rightArrow = true;
        }

        // Everything below runs on any frame with a page request, including requests that
        // displayButton rejects at either end of the list.
        if (leftArrow || rightArrow)
        {
            storeScript.displayButton( 
                buttons, buttonsLen, buttonsStartPoint, 
                ref currentDisplayWaveButtonNum, displayButtonNum, ref leftArrow, ref rightArrow );

            judgeUnlock();  
            // Kept in the static so turnOffWave can derive the page to reopen.
            lastDisplayWaveButtonNum = currentDisplayWaveButtonNum;
                      
            //将当前需要设置解锁状态的关卡ID 传给关卡界面MessageCenter类
            MessageCenter.Instance().CurLevel = currentDisplayWaveButtonNum - 1;

            // 爆头占比
            if (UIDatabaseScript.GetEnemyKilledNum() <= 0)
            {
                // With no kills recorded the ratio is shown as 0% instead of dividing by zero.
                if (!HeadShotNumFont_Title.Contains(":"))
                {
                    HeadShotNumFont.text = HeadShotNumFont_Title + ": " + 0 + "%";
                } 
                else
                {
                    HeadShotNumFont.text = HeadShotNumFont_Title + " " + 0 + "%";
                }
            }
            else
            {
                if (!HeadShotNumFont_Title.Contains(":"))
                {
                    // The ratio is computed in float and then truncated: 15 headshots out of 40
                    // kills gives 37.5, shown as 37%. A title that already holds a colon gets only
                    // a space before the number.
                    HeadShotNumFont.text = HeadShotNumFont_Title + ": " + 
                        (int)((float)UIDatabaseScript.GetHeadShotNum()/UIDatabaseScript.GetEnemyKilledNum() * 100) + "%";
                }
                else
                {
                    HeadShotNumFont.text = HeadShotNumFont_Title + " " +
                        (int)((float)UIDatabaseScript.GetHeadShotNum() / UIDatabaseScript.GetEnemyKilledNum() * 100) + "%";
                }
            }


            // 游戏完成度
            int passLevelNum = 0;
            // Counts missions 0 to 9 marked complete (value 1) against a fixed total of 10; 7
            // complete gives 70%.
            for (int i = 0; i < 10; i++ )
            {
                if (UIDatabaseScript.IsMissionComplete(i) == 1)
                {
                    passLevelNum++;
                }
            }
            if (!gameComplete_Title.Contains(":"))
            {
                gameComplete.text = gameComplete_Title + ": " + (int)( (((float)passLevelNum) / 10.0f) *100 ) + "%";
            }
            else
            {
                gameComplete.text = gameComplete_Title + " " + (int)((((float)passLevelNum) / 10.0f) * 100) + "%";
            }
        }
    }

	private void initMenu()
	{
        // -1 marks an instance not tied to a big wave; otherwise the number is passed to
        // UIDatabaseScript before the menu shows.
        if (bigWaveNum != -1)
        {
            UIDatabaseScript.setBigWaveNum(bigWaveNum);
        }

		waves.gameObject.active = true;
        waveTitle.gameObject.SetActiveRecursively(true);
	}

	private void turnOffWave()
	{
        // Hides the menu and arms initMenuJudge, so the next activation reshows it and lays out a
        // page.
        waves.gameObject.SetActiveRecursively(false);
        waveTitle.gameObject.SetActiveRecursively(false);
        initMenuJudge = true;

        //从战斗界面回到关卡界面
        if (enterLevel && !gameFailed)
        {
            // After a level was entered and not failed, the remembered page end is kept, capped at
            // buttonsLen - 1, if the level just before it (index clamped to 0) is complete;
            // otherwise it is lowered by one. enterLevel is then cleared so this branch runs once
            // per return.
            int preLevel = lastDisplayWaveButtonNum;
            --preLevel;
            if (preLevel < 0)
            {
                preLevel = 0;
            }

            if (UIDatabaseScript.IsMissionComplete(preLevel) == 1)
            {
                if (lastDisplayWaveButtonNum > buttonsLen - 1)
                {
                    lastDisplayWaveButtonNum = buttonsLen - 1;
                }
            }
            else
            {
                --lastDisplayWaveButtonNum;
            }

            enterLevel = false;
        }
        else
        {
            // Every other call lowers the shared value by one; wave() rewrites it after each page
            // move.
            --lastDisplayWaveButtonNum;
        }

        // Negative values, including the initial -1, reopen from button 0.
        if (lastDisplayWaveButtonNum < 0)
        {
            currentDisplayWaveButtonNum = 0;
        }
        else
        {
            currentDisplayWaveButtonNum = lastDisplayWaveButtonNum;
        }

        //直接显示玩家“最近”选择关卡
        if (firstEnterGame)
        {
            // On the first entry, the page start is overridden with the highest level from 1 to 10
            // that is unlocked but not complete; if 4 and 6 both qualify, 6 wins because the loop
            // keeps the last match.
            for (int i = 1; i < 11; i++)
            {
                if (UIDatabaseScript.IsMissionComplete(i) != 1 && UIDatabaseScript.getLevelUnlockStatus(i))
                {   
                    currentDisplayWaveButtonNum = i;
                }
            }
            
            firstEnterGame = false;
        }
        
	}

	void Update () 
    {
		// wave() runs every frame while active; turnOffWave runs once on the first frame after
		// deactivation, and firstInitWave stops it from repeating.
		if (activateSelectWave)
		{
			wave();
			firstInitWave = false;
		}
		else if(!firstInitWave)
        {
            turnOffWave();
			firstInitWave = true;
		}

        // Only in the editor, names the object after bigWaveNum, for example SelectWave2Script.
        if (Application.isEditor && bigWaveNum > 0)
        {
            this.gameObject.name = "SelectWave" + bigWaveNum + "Script";
        }
	}
}
