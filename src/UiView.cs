/*
 * Registry of the UiElements beneath it, keyed by GameObject name and addressed with enum values
 * whose names must match those object names. Clicks from elements go to the BetRegionGameLogic on
 * the tagged GameController, found in Start.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UiView : MonoBehaviour
{
    public int ElementsCount
    {
        get { return elements.Count; }
    }

    /// <summary>
    /// Filled by the elements during their Awake; ElementsCount counts unique names.
    /// </summary>
    readonly protected Dictionary<string, UiElement> elements = new Dictionary<string, UiElement>();

    private BetRegionGameLogic gameLogic;
    private void Start()
    {
        // Requires an object tagged GameController that carries BetRegionGameLogic.
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<BetRegionGameLogic>();
    }
    private void Update()
    {
        
    }
    
    public void OnClicked(string elementid)
    {
        gameLogic.OnButtonClicked(elementid);
    }

    public void RegisterElement(UiElement e)
    {
        // A second element with the same name replaces the first.
        elements[e.name] = e;
    }

    public UiElement GetUiElement(Enum elementId)
    {
        // An enum value that matches no registered name throws KeyNotFoundException; every
        // accessor below behaves the same way.
        return elements[elementId.ToString()];
    }

    public void SetElementActive(Enum elementId, bool active)
    {
        elements[elementId.ToString()].SetActive(active);
    }

    public void SetElementButtonEnabled (Enum elementId, bool enabled)
    {
        elements[elementId.ToString()].SetButtonEnabled(enabled);
    }

    public bool IsElementButtonEnabled(Enum elementId)
    {
        return elements[elementId.ToString()].IsButtonEnabled();
    }

    public void SetElementSpriteName(Enum elementId, string spriteName)
    {
        elements[elementId.ToString()].SetSpriteName(spriteName);
    }

    public void SetElementSprite(Enum elementId, Sprite sprite)
    {
        elements[elementId.ToString()].SetSprite(sprite);
    }

    public void SetElementSpriteColor(Enum elementId, Color color)
    {
        elements[elementId.ToString()].SetSpriteColor(color);
    }

    public void SetElementText(Enum elementId, string text)
    {
        elements[elementId.ToString()].SetText(text);
    }

    public void SetElementTextColor(Enum elementId, Color color)
    {

        elements[elementId.ToString()].SetTextColor(color);
    }

}
