/*
 * Swaps the sibling Image between its starting sprite and a highlight sprite at a fixed interval,
 * either always (auto blink) or between StartBlinkEffect and StopBlinkEffect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BlinkEffect : MonoBehaviour
{
	[SerializeField]
	float m_blinkTime = 0.4f;
	[SerializeField]
	bool m_autoBlink = false;
	[SerializeField]
	Sprite m_highlightSprite;
	Image m_Image;
	Sprite m_normalSprite;
	bool m_blinking = false;
	Coroutine m_blinkCoroutine;
	float m_blinkTimer;
	// Use this for initialization
	void Awake ()
	{
		m_Image = GetComponent<Image> ();
		// The sprite present at Awake is the one treated as normal and restored on stop.
		m_normalSprite = m_Image.sprite;
	}

	// Update is called once per frame
	void Update ()
	{
		if ( m_autoBlink || m_blinking )
		{
			m_blinkTimer += Time.deltaTime;
			// With m_blinkTime 0.4, the sprite flips each time 0.4 s of frame time has
			// accumulated.
			if ( m_blinkTimer >= m_blinkTime )
			{        
				m_blinkTimer = 0.0f;
				if ( m_Image.sprite != m_normalSprite )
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

	public void StartBlinkEffect ()
	{
		m_blinking = true;
	}

	/// <summary>
	/// Only clears the manual flag; with m_autoBlink set, Update keeps toggling after the sprite is
	/// reset here.
	/// </summary>
	public void StopBlinkEffect ()
	{
		m_blinking = false;
		m_Image.sprite = m_normalSprite;
	}

	IEnumerator Blink ()
	{
		var delay = new WaitForSeconds ( m_blinkTime );
		while ( m_blinking )
		{
			yield return delay;
			if ( m_Image.sprite != m_normalSprite )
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
