/*
 * A singleton caches downloaded asset bundles and the objects loaded from them. Bundles are keyed
 * by the URL with the version number appended, and objects by their asset name. A caller runs
 * DownloadAssetBundle as a coroutine to fill the bundle cache, reads the bundle back with
 * GetAssetBundle, then passes it to LoadAll so GetOjbect can find its objects by name. UnLoadAll
 * unloads every bundle and empties both caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleManager
{
	private static AssetBundleManager m_instance;
	
	// save the bundle
	private Dictionary<string, AssetBundle> dictAssetBundleRefs;
	
	// save objects in the bundle
	private Dictionary<string, UnityEngine.Object> dictAssetBundleRequest;
	
	protected AssetBundleManager()
	{
		dictAssetBundleRefs = new System.Collections.Generic.Dictionary<string,AssetBundle> ();	
		dictAssetBundleRequest = new Dictionary<string, UnityEngine.Object> ();
	}
	
	public static AssetBundleManager Instance()
	{
		if (m_instance == null)
		{
			m_instance = new AssetBundleManager();
		}
		
		return m_instance;
	}
	
	public AssetBundle GetAssetBundle(string url, int version)
	{
		AssetBundle bundle;
		
		// The version is appended as text, e.g. "music.unity3d" with version 2 gives the key
		// "music.unity3d2".
		string keyName = url + version.ToString ();

		if (dictAssetBundleRefs.TryGetValue (keyName, out bundle)) {
			return bundle;
		} else {
			return null;
		}
	}
	
	
	public IEnumerator DownloadAssetBundle(string url, int version)
	{
		var keyName = url + version.ToString ();
		// When the key is already cached, the coroutine waits one frame and ends without
		// downloading.
		if (dictAssetBundleRefs.ContainsKey (keyName))
		{
			yield return null;
		}else{
			
			// The using block disposes the WWW request once the bundle has been taken from it.
			using(var www = WWW.LoadFromCacheOrDownload(url, version))
			{
                yield return www;
				
				if (www.error != null)
				{
					// The exception ends the coroutine, and nothing is added to the cache.
					throw new Exception("WWW download:" + www.error);
				}
				
				AssetBundle abRef = www.assetBundle;
				
				// Another download of the same key may have finished while this one waited.
				if (dictAssetBundleRefs.ContainsKey(keyName))
				{
					// Unload(false) frees the duplicate bundle but leaves any objects already
					// loaded from it.
					abRef.Unload(false);
				}
				else
				{
					dictAssetBundleRefs.Add(keyName, abRef);
				}
				
			}
		
		}
		
	}
	
	
	public void UnLoadAll()
	{
		foreach (KeyValuePair<string,AssetBundle> keyValue in dictAssetBundleRefs) {
			var assetbundle = keyValue.Value;
			
			if(assetbundle == null)
				continue;
			
			// Unload(true) also destroys objects loaded from the bundle, which is why the object
			// cache is cleared right after.
			assetbundle.Unload(true);
		}
		
		dictAssetBundleRefs.Clear();
		dictAssetBundleRequest.Clear();
	}

	
	
	/// <summary>
	/// Unloads the matching bundle and drops it from the bundle cache. The object cache is left
	/// as it is.
	/// </summary>
	public void Unload (string url, int version, bool allObjects = true)
	{
		var assetKeyName = url + version.ToString ();
		
		AssetBundle assetBundle;
		
		if (dictAssetBundleRefs.TryGetValue (assetKeyName, out assetBundle)) {
			assetBundle.Unload(allObjects);
			assetBundle = null;
			
			dictAssetBundleRefs.Remove(assetKeyName);
		}
	}
	
	
	public UnityEngine.Object GetOjbect(string name)
	{
		UnityEngine.Object obj;
		
		if (dictAssetBundleRequest.TryGetValue (name, out obj)) {
			return obj;
		} else {
			return null;
		}
	
	}
	
	public void LoadAll(AssetBundle bundle)
	{
		UnityEngine.Object[] objS =  bundle.LoadAll();
		
		foreach (var item in objS) {
			// The first object stored under a name is kept; a later object with the same name,
			// from any bundle, is ignored.
			if(!dictAssetBundleRequest.ContainsKey(item.name)){
				dictAssetBundleRequest.Add(item.name, item);
			}
		}
	}
}
