/*
 * Click handlers that advance the shared tutorial step counter in HowToPlayManagerScript. Each
 * OnClick does nothing once the completeHowToPlay key exists, or when the counter is not at its
 * one expected step. Otherwise it adds a fixed amount, so a repeated click after the step has
 * changed has no effect. Traced from 17, the advances go through 18, then 19 (set by the manager
 * itself), 20, 22, 23 and 27.
 */
using UnityEngine;
public class HowToPlay_M16_BuyScript : MonoBehaviour
{
    void OnClick()
    {
        if ( !PlayerPrefs.HasKey( "completeHowToPlay" ) )
        {
            if ( HowToPlayManagerScript.getCurrentSteps() == 20 )
            {
                // Adds 2, so 20 becomes 22 and runHowToPlay passes over step 21.
                HowToPlayManagerScript.setCurrentSteps( HowToPlayManagerScript.getCurrentSteps() + 2 );
            }
        }
    }
}
public class HowToPlay_M16_EquipScript : MonoBehaviour
{
    void OnClick()
    {
        if ( !PlayerPrefs.HasKey( "completeHowToPlay" ) )
        {
            if ( HowToPlayManagerScript.getCurrentSteps() == 21 )
            {
                // 21 becomes 22, the same value the buy click at 20 produces.
                HowToPlayManagerScript.setCurrentSteps( HowToPlayManagerScript.getCurrentSteps() + 1 );
            }
        }
    }
}
public class HowToPlay_M9_BuyScript : MonoBehaviour
{
    void OnClick()
    {
        if ( !PlayerPrefs.HasKey( "completeHowToPlay" ) )
        {
            if ( HowToPlayManagerScript.getCurrentSteps() == 17 )
            {
                // 17 becomes 18, after which the manager moves on to 19 by itself once M16 is
                // active.
                HowToPlayManagerScript.setCurrentSteps( HowToPlayManagerScript.getCurrentSteps() + 1 );
            }
        }
    }
}


public class HowToPlay_MissionScript : MonoBehaviour
{
    void OnClick()
    {
        if ( !PlayerPrefs.HasKey( "completeHowToPlay" ) )
        {
            if ( HowToPlayManagerScript.getCurrentSteps() == 26 )
            {
                // 26 becomes 27, the manager's final step.
                HowToPlayManagerScript.setCurrentSteps( HowToPlayManagerScript.getCurrentSteps() + 1 );
            }
        }
    }
}


public class HowToPlay_PowerScript : MonoBehaviour
{
    void OnClick()
    {
        if ( !PlayerPrefs.HasKey( "completeHowToPlay" ) )
        {
            if ( HowToPlayManagerScript.getCurrentSteps() == 22 )
            {
                HowToPlayManagerScript.setCurrentSteps( HowToPlayManagerScript.getCurrentSteps() + 1 );
            }
        }
    }

}
public class HowToPlay_Power_AttackScript : MonoBehaviour
{
    void OnClick()
    {
        if (!PlayerPrefs.HasKey("completeHowToPlay"))
        {
            if (HowToPlayManagerScript.getCurrentSteps() == 24)
            {
                HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps() + 1);

            }
        }

    }
}
public class HowToPlay_Power_HpScript : MonoBehaviour
{
    void OnClick()
    {
        if (!PlayerPrefs.HasKey("completeHowToPlay"))
        {
            if (HowToPlayManagerScript.getCurrentSteps() == 23)
            {
                // Adds 4, so 23 becomes 27, the final step, which hides the remaining step objects
                // and writes completeHowToPlay.
                HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps() + 4);
            }
        }
    }
}
public class HowToPlay_Power_SpeedScript : MonoBehaviour
{
    void OnClick()
    {
        if (!PlayerPrefs.HasKey("completeHowToPlay"))
        {
            if (HowToPlayManagerScript.getCurrentSteps() == 25)
            {
                HowToPlayManagerScript.setCurrentSteps(HowToPlayManagerScript.getCurrentSteps() + 1);
            }
        }
    }
}


public class HowToPlay_ReplaceScript : MonoBehaviour
{
    void OnClick()
    {
        if ( !PlayerPrefs.HasKey( "completeHowToPlay" ) )
        {
            if ( HowToPlayManagerScript.getCurrentSteps() == 19 )
            {
                // 19 becomes 20, which runHowToPlay maps to the nineteen step methods.
                HowToPlayManagerScript.setCurrentSteps( HowToPlayManagerScript.getCurrentSteps() + 1 );
            }
        }
    }
}
