/*
 * Shows either the icon buttons or the text buttons, depending on the current language. The unused
 * group is pushed 10000 units up out of view rather than deactivated. Awake records each button's
 * starting position, and UpdateIcon always sets y from those records, so repeated calls never
 * accumulate offsets. UpdateIcon runs at Start and whenever the static updateCountry flag is set,
 * and it clears the flag.
 */
using UnityEngine;

public class StartMenu_Button_CountryScript : MonoBehaviour
{
    public static bool updateCountry = false;
    public GameObject[] Country_Icon_button;
    public GameObject[] Country_Text_button;
    Vector3[] icon_position;
    Vector3[] text_Position;

    void UpdateIcon()
    {
        string currentCountry = UIDatabaseScript.getCurrentSelectLanguage();

        // Example: with "us", icons sit at their recorded y and text buttons at recorded y +
        // 10000; with any language outside cn, us and gb it is the reverse.
        if (currentCountry == "cn" || currentCountry == "us" || currentCountry == "gb")
        {
            for (int i = 0; i < Country_Icon_button.Length; i++)
            {
                Country_Icon_button[i].SetActiveRecursively(true);
                // Only y is restored; x and z keep their current values.
                Country_Icon_button[i].transform.localPosition = new Vector3( Country_Icon_button[i].transform.localPosition.x ,icon_position[i].y, Country_Icon_button[i].transform.localPosition.z);
            }

            for (int i = 0; i < Country_Text_button.Length; i++)
            {
                Country_Text_button[i].SetActiveRecursively(true);
                Country_Text_button[i].transform.localPosition = new Vector3(Country_Text_button[i].transform.localPosition.x, text_Position[i].y + 10000f, Country_Text_button[i].transform.localPosition.z);
            }
        }
        else
        {
            for (int i = 0; i < Country_Icon_button.Length; i++)
            {
                Country_Icon_button[i].SetActiveRecursively(true);
                Country_Icon_button[i].transform.localPosition = new Vector3(Country_Icon_button[i].transform.localPosition.x, icon_position[i].y + 10000f, Country_Icon_button[i].transform.localPosition.z);
            }
            for (int i = 0; i < Country_Text_button.Length; i++)
            {
                Country_Text_button[i].SetActiveRecursively(true);
                Country_Text_button[i].transform.localPosition = new Vector3(Country_Text_button[i].transform.localPosition.x, text_Position[i].y, Country_Text_button[i].transform.localPosition.z);
            }
        }
        updateCountry = false;
    }

    void Awake()
    {
        // Positions must be recorded here, before Start's first UpdateIcon reads them. The arrays
        // assume the button lists keep their length afterwards.
        icon_position = new Vector3[Country_Icon_button.Length];
        for (int i = 0; i < Country_Icon_button.Length; i++)
        {
            icon_position[i] = Country_Icon_button[i].transform.localPosition;
        }

        text_Position = new Vector3[Country_Text_button.Length];
        for (int i = 0; i < Country_Text_button.Length; i++)
        {
            text_Position[i] = Country_Text_button[i].transform.localPosition;
        }
    }
    void Start()
    {
        UpdateIcon();
    }
    void Update()
    {
        if (updateCountry)
            UpdateIcon();
    }
}
