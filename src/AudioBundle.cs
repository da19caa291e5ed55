/*
 * A component that turns its URL into a platform-specific path in Awake and then makes sure the
 * bundle is downloaded. Once downloaded, it loads all of the bundle's objects into the
 * AssetBundleManager object cache, where components such as ButtonSound look up clips by name.
 */
using UnityEngine;
using System.Collections;

public class AudioBundle : MonoBehaviour {

	public string url;
	
	public int version;
	
	private AssetBundle bundle;
	
	private void Awake(){
	
		// An empty URL leaves the component inactive.
		if(url == string.Empty)
			return;
		
		// Web players use a relative folder, and the editor uses a file URL under the project's
		// data folder; any other platform keeps the URL as set in the inspector.
		if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			url = "AssetBundles/" + url;
		}
        else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			url = "file://" + Application.dataPath + "/AssetBundles/" + url;
		}
		
		bundle = AssetBundleManager.Instance().GetAssetBundle(url, version);
		
		if (!bundle){
			// Runs only when the bundle is not cached yet under this URL and version.
			StartCoroutine(DownloadAB());
		}
	}

	private IEnumerator DownloadAB(){
		
		// Waits for the manager's download to finish before reading the bundle back from its
		// cache.
		yield return StartCoroutine(AssetBundleManager.Instance().DownloadAssetBundle (url, version));

		bundle = AssetBundleManager.Instance().GetAssetBundle (url, version);
		
		if(bundle != null){
			AssetBundleManager.Instance().LoadAll(bundle);
		}
	}
}
