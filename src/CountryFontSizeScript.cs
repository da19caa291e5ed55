/*
 * Sets this object's x and y scale from a table keyed by its UILocalize key and the selected
 * language, falling back to the x scale it had at Start. When perFrameCheck is set the check
 * repeats every frame.
 */
using UnityEngine;

public class CountryFontSizeScript : MonoBehaviour {
	[System.Serializable]
	public class rw{
	/// <summary>
	/// country and size are parallel arrays: size[j] applies when country[j] is the selected
	/// language.
	/// </summary>
	public string key;
	public string[] country;
	public float[] size;
	}
	
	public rw[] resourceSet;
	private UILocalize uiLocalize;
	private float normalSize;
	private int resourceSetLen;
	private int countryLen;
	public bool perFrameCheck=true;

    void Start(){
		normalSize=base.transform.localScale.x;
		uiLocalize=(UILocalize)base.gameObject.GetComponent("UILocalize");
		resourceSetLen=resourceSet.Length;
		updateSize();
	}
	
	private void updateSize(){
		// The first entry whose key and language both match wins, and z scale is kept. If nothing
		// matches, x and y are both set to the starting x value.
		bool find=false;
		for(int i=0;i<resourceSetLen;i++){
			if(uiLocalize.key==resourceSet[i].key){
				countryLen=resourceSet[i].country.Length;
				for(int j=0;j<countryLen;j++){
					if(resourceSet[i].country[j]==UIDatabaseScript.getCurrentSelectLanguage()){
						base.transform.localScale=new Vector3(resourceSet[i].size[j],resourceSet[i].size[j],base.transform.localScale.z);
						find=true;
						break;
					}
				}
				if(find){
					break;
				}
			}
		}
		
		if(!find){
			base.transform.localScale=new Vector3(normalSize,normalSize,base.transform.localScale.z);
		}
	}
	
    void LateUpdate(){
		if(perFrameCheck){
			updateSize();
		}
    }
}
