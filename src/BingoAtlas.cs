/*
 * Keeps a lookup from sprite name to sprite for other code to query by name. Awake fills it from
 * the serialized Textures array, unless the active scene's name contains "LuckyCricket".
 * AssignData can replace it later, and GetSpriteOfName reads from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BingoAtlas : MonoBehaviour
{
    [SerializeField] private Sprite[] Textures;
    Dictionary<string, Sprite> atlasDictionary = new Dictionary<string, Sprite>();

    // Initialize any variables or game logic before the first frame update
    void Awake()
    {
        Debug.LogError("Awake in Bingo Atlas ");
        if(!SceneManager.GetActiveScene().name.Contains("LuckyCricket"))
        {
            atlasDictionary = new Dictionary<string, Sprite>();
            atlasDictionary.Clear();

            if (Textures != null)
            {
                for (int i = 0; i < Textures.Length; i++)
                {
                    // Keys are sprite names, so two sprites with the same name make Add throw and
                    // leave the lookup only partly filled.
                    atlasDictionary.Add(Textures[i].name, Textures[i]);
                }
            }
        }
    }

    public void AssignData(Sprite[] allSprites)
    {
        // A fresh dictionary discards whatever Awake or an earlier call loaded, so a null array
        // leaves the lookup empty.
        atlasDictionary = new Dictionary<string, Sprite>();


        Debug.Log("..allSprites . 1 " + atlasDictionary.Count);

        if (atlasDictionary.Count > 0)
        {
            Debug.Log("..." + atlasDictionary.Count);
            atlasDictionary.Clear();
        }

        Debug.Log("..allSprites . 2 :" + (allSprites != null ? allSprites.Length : 0));
        if (allSprites != null)
        {
            for (int i = 0; i < allSprites.Length; i++)
            {
                atlasDictionary.Add(allSprites[i].name, allSprites[i]);
            }
            Debug.Log("..allSprites . 3 " + atlasDictionary.Count);
        }
    }

    public Sprite GetSpriteOfName(string textureName)
    {
        // A name that is not in the lookup gives null rather than throwing, so callers must check
        // the result.
        if (atlasDictionary.ContainsKey(textureName))
        {
            return atlasDictionary[textureName];
        }

        return null;
    }
}
