/*
 * Wraps an optional Button, Image and Text on one object and registers it by GameObject name with
 * the nearest SicboUiView among its parents. Clicks are forwarded to the view under that name, and
 * the setters do nothing when the matching component is absent.
 */
using UnityEngine;
using UnityEngine.UI;


public class SicboUiElement : MonoBehaviour {

    protected Button button;
    protected Text label;
    protected Image image;

    SicboUiView uiView;
    // Use this for initialization
    void Awake () {
        button = GetComponent<Button>();
        image = GetComponent<Image>();
        label = GetComponent<Text>();

        if(button)
        {
            // The click passes gameObject.name upward, and the game logic parses it as an element
            // enum name.
            button.onClick.AddListener(() => { OnClick(); });
        }

        RegisterToView();


    }

    /// <summary>
    /// Searches upward from the parent, not the object itself, and stops at the first SicboUiView
    /// found. If no ancestor has one, the application quits.
    /// </summary>
    public void RegisterToView()
    {
        var parent = transform.parent;
        do {
            uiView = parent.GetComponent<SicboUiView> ();
            if (uiView == null) {
                parent = parent.parent;
            } else {
                uiView.RegisterElement (this);
                break;
            }
        } while(parent != null);

        if (uiView == null) {
            Application.Quit ();
        }
    }

    public SicboUiView GetUiView()
    {
        return uiView;
    }

    public void SetButtonEnabled(bool enabled)
    {
        if(button)
        {

            button.interactable = enabled;
        }
    }

    public bool IsButtonEnabled()
    {
        // False when there is no Button, so elements without one read as disabled.
        return button && button.interactable;
    }

    public void OnClick()
    {
        uiView.OnClicked(gameObject.name);
    }

    public void SetText(string text)
    {        
        if(label)
        {
            label.text = text;

        }
    }

    public void SetTextColor(Color color)
    {
        if (label)
        {
            label.color = color;

        }

    }

    public void SetSpriteName(string spritename)
    {

    }

    public void SetSprite(Sprite _sprite)
    {
        if (image)
        {
            this.image.sprite = _sprite;
        }

    }

    public void SetSpriteColor(Color color)
    {
        if (image)
        {
            this.image.color = color;
        }

    }

    public void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
    }

    public Button GetUiButton()
    {
        return this.button;
    }

    public Sprite GetUiSprite()
    {
        // Unlike the other accessors, this one reads image without a null check.
        return this.image.sprite;
    }

    public Text GetUiLabel()
    {
        return this.label;
    }
}
