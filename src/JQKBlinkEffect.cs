/*
 * Alternates an Image between its original sprite and a highlight sprite every m_blinkTime
 * seconds. This runs either continuously from Update when auto-blink is on, or through a coroutine
 * that is started and stopped on demand. The m_blinking flag keeps the two from toggling at the
 * same time, and stopping restores the original sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class JQKBlinkEffect : MonoBehaviour {
    [SerializeField]
    private bool m_autoBlink;

    [SerializeField]
    private float m_blinkTime=0.4f;

    [SerializeField]
    private Sprite m_highlightSprite;
    
    Image m_Image;
    Sprite m_normalSprite;
    bool m_blinking;
    Coroutine m_blinkCoroutine;
    float m_blinkTimer;

	// Use this for initialization
	void Awake () {
        m_Image = GetComponent<Image>();
        // The sprite present at Awake counts as the normal one; the toggles compare against it by
        // reference.
        m_normalSprite = m_Image.sprite;
	}
	
	// Update is called once per frame
	void Update () {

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
        // While this runs, the auto-blink in Update pauses because m_blinking is true.
        m_blinkCoroutine = StartCoroutine(Blink());
    }

    public void StopBlinkEffect()
    {
        m_blinking = false;
        // The Image is reset right away because the stopped coroutine never reaches its own reset
        // after the loop.
        StopCoroutine(m_blinkCoroutine);
        m_Image.sprite = m_normalSprite;
    }

    IEnumerator Blink()
    {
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
