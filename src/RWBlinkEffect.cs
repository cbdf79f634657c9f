/*
 * Swaps an Image between its starting sprite and a highlight sprite every m_blinkTime seconds. The
 * swap is driven either from Update when auto blink is on, or from a coroutine started by
 * StartBlinkEffect.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles blinking of bonus art in table. Only mark object with SerializeField m_autoblink true or call StartBlinkEffect and StopBlinkEffect manually.
/// </summary>
public class RWBlinkEffect : MonoBehaviour
{
    [SerializeField]
    private float m_blinkTime = .4f;

    [SerializeField]
    private bool m_autoBlink;
    [SerializeField]
    private Sprite m_highlightSprite = null;
    private Image m_Image = null;
    private Sprite m_normalSprite = null;
    bool m_blinking = false;
    Coroutine m_blinkCoroutine = null;
    float m_blinkTimer = 0f;

    private void Awake()
    {
        m_Image = GetComponent<Image>();
        // The starting sprite becomes the normal sprite that every stop path restores.
        m_normalSprite = m_Image.sprite;
    }

    private void Update()
    { 
        // Auto blink drives the timer toggle; manual blinking is driven by the coroutine alone.
        if (m_autoBlink && !m_blinking)
        {
            m_blinkTimer += Time.deltaTime;
            if (m_blinkTimer >= m_blinkTime)
            {
                m_blinkTimer = 0f;
                if (m_Image.sprite != m_normalSprite)
                {
                    m_Image.sprite = m_normalSprite;
                }
                else
                {
                    m_Image.sprite = m_highlightSprite;
                }
            }
        }
    }

    public void StartBlinkEffect()
    {
        m_blinking = true;
        m_blinkCoroutine = StartCoroutine(Blink());
    }

    public void StopBlinkEffect()
    {
        m_blinking = false;
        // Stopping the coroutine directly means its own restore line never runs, so the sprite is
        // reset here. Auto blink then resumes from its timer, which is not reset.
        StopCoroutine(m_blinkCoroutine);
        m_Image.sprite = m_normalSprite;
    }

    IEnumerator Blink()
    {
        // One WaitForSeconds is reused for every wait, so a change to m_blinkTime takes effect
        // only on the next start.
        WaitForSeconds delay = new WaitForSeconds(m_blinkTime);
        while (m_blinking)
        {
            yield return delay;
            if (m_Image.sprite != m_normalSprite)
            {
                m_Image.sprite = m_normalSprite;
            }
            else
            {
                m_Image.sprite = m_highlightSprite;
            }
        }
        m_Image.sprite = m_normalSprite;
    }
}
