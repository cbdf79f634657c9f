using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadBundlesScene : MonoBehaviour {
    WWW www;
    List<LoadAssetFromBundle> assetsToLoad = new List<LoadAssetFromBundle>();
    bool isDownloaded = true;
    string baseURL = "http://bundlehost.example/unity3d/";
    string filePrefix = "file://";
    
	void Start () 
    {
        
        StartCoroutine(Load());
	}

    IEnumerator Load() 
    {
        // Start a download of the given URL
        www = WWW.LoadFromCacheOrDownload(baseURL, 1);

        // Wait until the download is done
        while (!www.isDone)
        {
            Debug.Log(www.progress);
            yield return null;
        }
        Debug.Log("Finish");
        // Wait for download to complete
        yield return www;


        // Loads "FullScene" as a GameObject. If the asset is missing or not a GameObject, the cast
        // yields null.
        Instantiate(www.assetBundle.LoadAsset("FullScene", typeof(GameObject)) as GameObject);

    }
}
