/*
 * Keeps a name-keyed registry of SicboUiElement children and lets game logic address them by enum
 * value, whose ToString must equal the element's GameObject name. Clicks from elements are passed
 * on to the GameController's SicboBetRegionGameLogic, which is found in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class SicboUiView : MonoBehaviour {
    /// <summary>
    /// Elements register in their Awake, before this view's Start, so the map is filled by the time
    /// game logic uses it.
    /// </summary>
    protected readonly Dictionary<string, SicboUiElement> elements = new Dictionary<string, SicboUiElement>();
    private SicboBetRegionGameLogic gameLogic;

    public int ElementsCount{ get {return elements.Count;}}

    // Use this for initialization
    void Start () {
	    gameLogic = GameObject.FindWithTag("GameController").GetComponent<SicboBetRegionGameLogic>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClicked(string elementid)
    {
        // Game logic is found only in Start, so a click before that would reach a null reference.
        gameLogic.OnButtonClicked(elementid);
    }

    public void RegisterElement(SicboUiElement uie)
    {
        // Indexer assignment means a second element with the same name replaces the first.
        elements[uie.name] = uie;
    }

    public SicboUiElement GetUiElement(Enum elementId)
    {
        // Every lookup below uses the dictionary indexer, which throws KeyNotFoundException when
        // no element is registered under the enum member's name.
        return elements[elementId.ToString()] as SicboUiElement;
    }

    public void SetElementActive(Enum elementId, bool active)
    {
        var e = elements[elementId.ToString()];
        e.SetActive(active);
    }

    public void SetElementButtonEnabled(Enum elementId, bool enabled)
    {
        var e = elements[elementId.ToString()];
        e.SetButtonEnabled(enabled);
    }

    public bool IsElementButtonEnabled(Enum elementId)
    {
        var e = elements[elementId.ToString()];
        return e.IsButtonEnabled();
    }

    public void SetElementSpriteName(Enum elementId, string spriteName)
    {
        var e = elements[elementId.ToString()];
        e.SetSpriteName(spriteName);
    }

    public void SetElementSprite(Enum elementId, Sprite sprite)
    {
        var e = elements[elementId.ToString()];
        e.SetSprite(sprite);
    }

    public void SetElementSpriteColor(Enum elementId, Color color)
    {
        var e = elements[elementId.ToString()];
        e.SetSpriteColor(color);
    }

    public void SetElementText(Enum elementId, string text)
    {
        var e = elements[elementId.ToString()];
        e.SetText(text);
    }

    public void SetElementTextColor(Enum elementId, Color color)
    {
        var e = elements[elementId.ToString()];
        e.SetTextColor(color);
    }
}
