/*
 * Looks up card sprites by name from the editor-assigned array, indexed in Start, where duplicate
 * names make Add throw. It can also copy a sprite into a standalone texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cards : MonoBehaviour
{

    [SerializeField] Sprite[] cardSprites;
    Dictionary<string, Sprite> CardDictionary = new Dictionary<string, Sprite>();
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < cardSprites.Length; i++)
        {
            CardDictionary.Add(cardSprites[i].name, cardSprites[i]);
        }
    }

    /// <summary>
    /// Returns null for an unknown name, including before Start has filled the dictionary.
    /// </summary>
    public Sprite GetSpriteOfName(string name)
    {
        if (CardDictionary.ContainsKey(name))
        {
            return CardDictionary[name];
        }
        return null;
    }

    public Texture2D GetTextureOfName(string name)
    {
        Sprite spr = GetSpriteOfName(name);
        Texture2D tex = new Texture2D((int)spr.rect.width, (int)spr.rect.height);
        // Copies only the sprite's rectangle from its atlas; GetPixels needs the source texture to
        // be readable.
        Color[] pixels = spr.texture.GetPixels((int)spr.textureRect.x,
                                              (int)spr.textureRect.y,
                                              (int)spr.textureRect.width,
                                              (int)spr.textureRect.height);
        tex.SetPixels(pixels);
        tex.Apply();
        return tex;
    }
}
