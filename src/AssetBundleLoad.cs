using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

/// <summary>
/// Loads one asset from an AssetBundle, using the version listed for AssetName in the remote lobby
/// XML as the cache version.
/// </summary>
public class AssetBundleLoad : MonoBehaviour
{
    string xmlFileNamePath = "http://gamehost.example/unity/sfs/versionxml/lobbyDetails.xml";

    public string BundleURL;
    public string AssetName;
    public int version;
    public GameObject Loading;
    private bool loadingFlag = false;
    private WWW www;
    public Text lable;
    public bool labelFlag = false;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(DownloadAndCache());
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns true only when a &lt;game&gt; element whose name matches AssetName
    /// (case-insensitive) was found and its version parsed into the version field.
    /// </summary>
    bool getGameVersion()
    {
        bool bError = false;
        try
        {
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(xmlFileNamePath))
            {

                // With the non-short-circuit &, Read() still advances once after a match, and then
                // the loop exits.
                while (reader.Read() & !bError)
                {
                    // Only detect start elements.
                    if (reader.IsStartElement())
                    {

                        if (reader.Name == "game")
                        {

                            string AttributeName = reader["name"];
                            string AttributeVersion = reader["version"];

                            // A <game> element without a name attribute throws here, and the catch
                            // below turns that into false.
                            if (AttributeName.Equals(AssetName, StringComparison.OrdinalIgnoreCase))
                            {
                                // A missing or non-numeric version attribute throws and also ends
                                // in false.
                                version = int.Parse(AttributeVersion);
                                bError = true;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            bError = false;
        }

        return bError;
    }

    IEnumerator DownloadAndCache()
    {
        // If no version is found, nothing is loaded and the Loading object stays visible.
        if (getGameVersion())
        {

            // Wait for the Caching system to be ready
            while (!Caching.ready)
                yield return null;

            // Load the AssetBundle file from Cache if it exists with 
            //the same version or download and store it in the cache
            using (www = WWW.LoadFromCacheOrDownload(BundleURL, version))
            {

                yield return www;
                if (www.error != null)
                    throw new Exception("WWW download had an error:" + www.error);
                AssetBundle bundle = www.assetBundle;

                // Load the requested asset from it
                if (AssetName == "")
                    Instantiate(bundle.mainAsset);
                else
                    Instantiate(bundle.LoadAsset(AssetName));

                // Unload the AssetBundles compressed contents to conserve memory
                bundle.Unload(false);

                // The loading UI is hidden only after the asset has been instantiated.
                Loading.SetActive(false);
                loadingFlag = true;
                lable.enabled = false;
            } // memory is freed from the web stream (www.Dispose() gets called implicitly)
        }
    }
}
