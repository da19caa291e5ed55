/*
 * Makes a tutorial button blink while the shared step counter equals this button's step, and
 * records that step as finished when asked.
 */
using UnityEngine;




public class howToPlayButtoncript : MonoBehaviour

{
    /// <summary>
    /// -1 matches none of the step values the manager uses, so nothing blinks until setStep is
    /// called.
    /// </summary>
    private int step = -1;

    private string buttonNormalSprite;

    private string buttonHoverSprite;



    private float buttonBlink;



    private UISprite UibuttonSprite;



    private UIImageButton UiImageButton;



    public void setStep(int n)
    {
        step = n;
    }

    /// <summary>
    /// Must run before Update reaches run_HowToPlay, which uses the cached components. It shows the
    /// hover sprite as a highlight unless tutorial mode is off.
    /// </summary>
    public void initHowToplay()
    {
        UibuttonSprite = gameObject.GetComponentInChildren<UISprite>();

        UiImageButton = gameObject.GetComponent<UIImageButton>();

        buttonNormalSprite = UiImageButton.normalSprite;

        buttonHoverSprite = UiImageButton.hoverSprite;

        UibuttonSprite.spriteName = UiImageButton.hoverSprite;

        buttonBlink = 0;



        if (!HowToPlayManagerScript.getEnterHowToPlay())
        {
            Debug.Log(HowToPlayManagerScript.getEnterHowToPlay());

            UibuttonSprite.spriteName = buttonNormalSprite;
        }




    }

    /// <summary>
    /// Swaps the image button's hover and pressed sprites using the cached hover name, then records
    /// the step in HowToPlayManagerScript.
    /// </summary>
    public void finish_HowToPlay()
    {
        if (HowToPlayManagerScript.getEnterHowToPlay())
        {
            UibuttonSprite.spriteName = buttonNormalSprite;

            UiImageButton.normalSprite = buttonNormalSprite;

            UiImageButton.hoverSprite = UiImageButton.pressedSprite;

            UiImageButton.pressedSprite = buttonHoverSprite;

            HowToPlayManagerScript.setFinishStepJudge(step);
        }
    }

    /// <summary>
    /// One-second cycle: the pressed sprite shows up to 0.5 s and the normal sprite up to 1 s, then
    /// the timer resets to 0 before this frame's delta is added.
    /// </summary>
    void run_HowToPlay()
    {

        if (buttonBlink <= 0.5f)
        {

            UibuttonSprite.spriteName = UiImageButton.pressedSprite;

        }

        else if (buttonBlink >= 0.5f && buttonBlink <= 1)
        {

            UibuttonSprite.spriteName = buttonNormalSprite;

        }

        else
        {

            buttonBlink = 0;

        }



        buttonBlink += Time.deltaTime;



    }

    void Start()
    {


    }



    void Update()
    {

        if (HowToPlayManagerScript.getCurrentSteps() == step && HowToPlayManagerScript.getEnterHowToPlay())
        {

            run_HowToPlay();

        }

    }
}
