/*
 * Name-based lookup over the sprites assigned in the inspector, built once in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteAtlas : MonoBehaviour
{
    [SerializeField]
    private Sprite[] sprites;

    private Dictionary<string, Sprite> dictAtlas;

    private void Awake()
    {
        dictAtlas = new Dictionary<string, Sprite>();
        if (sprites != null)
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                // Dictionary.Add throws on a duplicate sprite name, and a null entry throws when
                // its name is read.
                dictAtlas.Add(sprites[i].name, sprites[i]);
            }
        }
    }

    /// <summary>
    /// Returns null for unknown names. It must not be called before Awake has built the dictionary.
    /// </summary>
    public Sprite GetSpriteOfName(string spriteName)
    {
        if (dictAtlas.ContainsKey(spriteName))
        {
            return dictAtlas[spriteName];
        }
        return null;
    }
}
