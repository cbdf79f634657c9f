/*
 * Swaps an Image between a normal and a highlight sprite at a fixed interval. It does this either
 * on its own through a timer in Update, or on request through a coroutine that StartBlinkEffect
 * starts and StopBlinkEffect ends. The two modes never run together, because a started blink
 * pauses the auto timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LCBlinkEffect : MonoBehaviour
{
    [SerializeField]
    bool m_autoBlink = false;

    Image m_Image;

    public Sprite m_normalSprite, m_highlightSprite;

    [SerializeField]
    float m_blinkTime = 0.4f;

    bool m_blinking = false;
    Coroutine m_blinkCoroutine;
    float m_blinkTimer = 0.0f;
    private void Awake()
    {
        m_Image = GetComponent<Image>();
    }

    public void SetMyBlinkSprites(Sprite normal, Sprite High)
    {
        m_normalSprite = normal;
        m_highlightSprite = High;
    }

    private void Update()
    {
        // Auto blink ticks this timer; a started blink is left to the coroutine
        // so the sprite flips once per period.
        if(m_autoBlink && !m_blinking)
        {
            m_blinkTimer += Time.deltaTime;
            if(m_blinkTimer >= m_blinkTime)
            {
                m_blinkTimer = 0.0f;
                // Any sprite other than the normal one counts as highlighted, so an unrelated
                // sprite is first replaced by the normal one.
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
        // After the coroutine stops, the sprite is reset to normal so the blink never ends in the
        // highlight state.
        StopCoroutine(m_blinkCoroutine);
        m_Image.sprite = m_normalSprite;
    }

    IEnumerator Blink()
    {
        // The delay is fixed when the blink starts, so changing m_blinkTime later does not affect
        // a blink that is already running.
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
