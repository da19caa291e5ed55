using UnityEngine;

public class ConnectLogoInGameScript : MonoBehaviour
{
    public void connectTo(string str)
    {
        if (Application.isWebPlayer)
        {
            string url = "http://"+str;
            Application.ExternalEval("window.open( '" + url + "')");
        }
        else
        {
            string url = "http://" + str;
            Application.OpenURL(url);
        }
    }
    void OnClick()
    {
		// Calls the page's JavaScript function AGame. This only has an effect when running as a
		// web player.
		Application.ExternalCall("AGame") ;
    }
}
