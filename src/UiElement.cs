/*
 * Wraps the Button, Text and Image on its own GameObject. It registers with the nearest ancestor
 * UiView under the GameObject's name and forwards button clicks to that view, which passes them to
 * the game logic. Each setter does nothing when its component is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiElement : MonoBehaviour
{
    protected Button button;
    protected Text label;
    protected Image image;

    private UiView uiView;

    private void Awake()
    {
        button = GetComponent<Button>();
        image = GetComponent<Image>();
        label = GetComponent<Text>();

        if (button)
        {
            // Clicks reach the view as the GameObject's name, which UiView hands to the game
            // logic.
            button.onClick.AddListener(() =>
            {
                OnClick();
            });
        }

        RegisterToView();
    }

    public void RegisterToView()
    {
        // Climbs the ancestors until one carries a UiView. An element with no parent throws here,
        // since parent starts as null.
        Transform parent = transform.parent;
        do
        {
            uiView = parent.GetComponent<UiView>();
            if(uiView == null)
                parent = parent.parent;
            else
            {
                uiView.RegisterElement(this);
                break;
            }
        } while (parent != null);

        if (uiView == null)
        {
            // With no UiView among the ancestors the player quits; the editor ignores
            // Application.Quit.
            Application.Quit();
        }
    }

    public UiView GetUiView()
    {
        return uiView;
    }

    public void SetButtonEnabled(bool enabled)
    {
        if (button)
        {
            button.interactable = enabled;
        }
    }

    public bool IsButtonEnabled()
    {
        // Reports false when there is no Button.
        return button ? button.interactable : false;
    }

    public void OnClick()
    {
        uiView.OnClicked(gameObject.name);
    }

    public void SetText(string text)
    {
        if (label)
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
        if(image)
        {
            image.sprite = _sprite;
        }
    }

    public void SetSpriteColor(Color color)
    {
        if (image)
        {
            image.color = color;
        }
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public Button GetUiButton()
    {
        return button;
    }

    public Sprite GetUiSprite()
    {
        // Unlike the setters, this needs an Image and throws without one.
        return image.sprite;
    }

    public Text GetUiLabel()
    {
        return label;
    }
}
