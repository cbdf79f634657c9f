/*
 * Indexes the serialized card sprites by sprite name on Awake. Lookups return the matching sprite,
 * or null for an unknown name. A sprite's pixel region can also be copied into a new standalone
 * texture.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardsAtlas : MonoBehaviour
{
	[SerializeField]
	private Sprite[] cardSprites;
	private Dictionary<string, Sprite> CardDictionary = new Dictionary<string, Sprite>();

	void Awake()
	{
		for (int i = 0; i < cardSprites.Length; i++)
		{
			// Dictionary.Add throws on a repeated key, so every sprite in the array needs a
			// distinct name.
			CardDictionary.Add(cardSprites[i].name, cardSprites[i]);
		}
	}

	public Sprite GetSpriteOfName(string name)
	{
		if(CardDictionary.ContainsKey(name))
			return CardDictionary[name];
		return null;
	}
	public Texture2D GetTextureOfName(string name)
	{
		// The name must be present in the atlas, and the sprite's texture must be readable for
		// GetPixels.
		Sprite sprite = GetSpriteOfName(name);
		var xxx = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
		Color[] pixels = sprite.texture.GetPixels((int)sprite.textureRect.x,
												(int)sprite.textureRect.y,
												(int)sprite.textureRect.width,
												(int)sprite.textureRect.height);
		xxx.SetPixels(pixels);
		xxx.Apply();
		return xxx;
	}
}
