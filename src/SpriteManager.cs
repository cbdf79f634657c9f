/*
 * Holds a singleton registry of chip and card textures, filled by name in Awake, and builds a
 * sprite from a named texture on request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteManager : MonoBehaviour
{
    private static SpriteManager _instance;
    /// <summary>
    /// Returns this object only after Awake has run; before that the getter logs an error and
    /// returns null.
    /// </summary>
    public static SpriteManager Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("");
            }
            return _instance;
        }
    }

    [SerializeField] Texture2D[] chipsSprite;

    [SerializeField] Texture2D[] cardsSprite;

    Dictionary<string, Texture2D> SpritesDict;

    private void Awake()
    {
        _instance = this;
        SpritesDict = new Dictionary<string, Texture2D>();
        if (chipsSprite[0] != null)
        {
            for (int i = 0; i < chipsSprite.Length; i++)
            {
                // Dictionary.Add throws on a repeated key, so texture names must be unique across
                // both arrays.
                SpritesDict.Add(chipsSprite[i].name, chipsSprite[i]);
            }
        }

        if (cardsSprite[0]!= null)
        {
            for (int i = 0; i < cardsSprite.Length; i++)
            {
                SpritesDict.Add(cardsSprite[i].name, cardsSprite[i]);
            }
        }        
    }

    public Sprite GetSpriteOfName(string name)
    {
        if (SpritesDict.ContainsKey(name))
        {
            Texture2D texture2D = SpritesDict[name];
            Rect rect = new Rect(0, 0, texture2D.width, texture2D.height);
            // A new sprite is created on every call, covering the whole texture with a centred
            // pivot; unknown names give null.
            return Sprite.Create(texture2D, rect, new Vector2(0.5f, 0.5f));
        }
        else return null;
    }

}
