/*
 * Finds an asset's version in a remote XML listing, then fetches its asset bundle at that version
 * through Unity's cache and instantiates the asset. Download progress is shown on a "greenBar"
 * image and a "percent" text. loadThis must run before any progress is drawn, since it looks up
 * both objects by name. loadingFlag gates Update: it is true from Start and false only while the
 * request is in flight, so the bar moves just during the download. A missing or unreadable version
 * leaves nothing downloaded and writes a message into the percent text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml;

public class DownloadChecker : MonoBehaviour
{
    string xmlFileNamePath = "http://bundlehost.example/unity3d/lobbyDetails.xml";

    public string BundleURL;
    public string AssetName;
    public int version;
    private bool loadingFlag = false;
    private WWW www;
    GameObject greenBar;
    GameObject lable;

    // Use this for initialization
    void Start()
    {
        Debug.Log("Hi");
        loadingFlag = true;

    }

    public void loadThis()
    {
        Debug.Log("In LoadThis with " + BundleURL);

        greenBar = GameObject.Find("greenBar");
        greenBar.GetComponent<Image>().fillAmount = 0;

        lable = GameObject.Find("percent");
        lable.GetComponent<Text>().text = "";


    }

    /// <summary>
    /// Reads the listing element by element and takes the first &lt;game&gt; whose name matches
    /// AssetName ignoring case, parsing its version into the version field. Returns true only on a
    /// match. A read failure, a non-numeric version or a &lt;game&gt; with no name attribute
    /// throws, and the catch turns that into false.
    /// </summary>
    bool getGameVersion()
    {
        bool bError = false;
        try
        {
            using (XmlReader reader = XmlReader.Create(xmlFileNamePath))
            {

                // The single & evaluates Read() before the flag, so the loop ends on the check
                // right after a match.
                while (reader.Read() & !bError)
                {
                    // Only detect start elements.
                    if (reader.IsStartElement())
                    {

                        if (reader.Name == "game")
                        {
                            Debug.Log("Start <game> element.");
                            string AttributeName = reader["name"];
                            string AttributeVersion = reader["version"];

                            if (AttributeName != null)
                            {
                                Debug.Log("  Has attribute name: " + AttributeName);
                            }

                            if (AttributeVersion != null)
                            {
                                Debug.Log("  Has attribute name: " + AttributeVersion);
                            }

                            if (AttributeName.Equals(AssetName, StringComparison.OrdinalIgnoreCase))
                            {
                                Debug.Log("********************\nmatched: and its version is" + AttributeVersion);
                                version = int.Parse(AttributeVersion);
                                bError = true;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Excception ............." + ex.ToString());
            bError = false;
        }

        return bError;
    }

    IEnumerator DownloadAndCache()
    {
        // Logs the cache state, including whether versions 1 to 5 of this URL are cached; none of
        // this affects the download.
        Debug.Log("Caching.maximumAvailableDiskSpace" + Caching.maximumAvailableDiskSpace);
        Debug.Log("Caching.expirationDelay" + Caching.expirationDelay);
        Debug.Log("Caching.spaceFree" + Caching.spaceFree);
        Debug.Log("Caching.spaceOccupied" + Caching.spaceOccupied);
        Debug.Log("IsVersionCached:1>" + Caching.IsVersionCached(BundleURL, 1));
        Debug.Log("IsVersionCached:2>" + Caching.IsVersionCached(BundleURL, 2));
        Debug.Log("IsVersionCached:3>" + Caching.IsVersionCached(BundleURL, 3));
        Debug.Log("IsVersionCached:4>" + Caching.IsVersionCached(BundleURL, 4));
        Debug.Log("IsVersionCached:5>" + Caching.IsVersionCached(BundleURL, 5));
        Debug.Log("Caching Ready:" + Caching.ready);
        if (getGameVersion())
        {

            // Wait for the Caching system to be ready
            while (!Caching.ready)
                yield return null;
            Debug.Log("Here Version::" + version);
            // Load the AssetBundle file from Cache if it exists with 
            //the same version or download and store it in the cache
            using (www = WWW.LoadFromCacheOrDownload(BundleURL, version))
            {

                // Cleared just before yielding on the request so Update shows progress while it
                // runs, and set again once it completes.
                loadingFlag = false;
                yield return www;
                loadingFlag = true;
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

                loadingFlag = true;
            } // memory is freed from the web stream (www.Dispose() gets called implicitly)
        }
        else
        {
            Debug.Log("Game Version not found..");
            // lable is found by loadThis, which must have run for this message to show.
            lable.GetComponent<Text>().text = "Game Version not found at Server";
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (!loadingFlag)
        {
            lable.GetComponent<Text>().text = Math.Round(www.progress * 10, 2) + " %";
            greenBar.GetComponent<Image>().fillAmount = www.progress;
        }
    }
}
