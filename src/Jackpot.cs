/*
 * Spins a result renderer for about 3.1 seconds by scrolling a texture offset and switching
 * between the first two textures. It then settles on the texture chosen by the bingo logic's bonus
 * flag. play starts the spin; Start must already have found the object named BingoGameLogic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jackpot : MonoBehaviour
{
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string texturename = "_MainTex";
    public float m_fSpeed = 60f;
    public int materialIndex;
    public GameObject Result;
    public Texture[] textures;
    public float offset;
    BingoGameLogic m_oBingoGameLogic;
    Vector2 uvoffset = Vector2.zero;
    public float changeInterval = 0.33f;


    void Start()
    {
        m_oBingoGameLogic = GameObject.Find("BingoGameLogic").GetComponent<BingoGameLogic>();
    }
    void Update()
    {
    }

    public void play()
    {
        StartCoroutine(Spin());
    }


    IEnumerator Spin()
    {
        string m_sBonus = m_oBingoGameLogic.m_sBonus;
        int m_iNo = 0;
        // "true" selects index 1; "false" or any other value leaves index 0.
        if (m_sBonus == "false")
        {
            m_iNo = 0;
           
        }
        else if (m_sBonus == "true")
        {
            m_iNo = 1;
        }
       

        float timer = 0.0f;
        while (timer <= 3.1f)
        {
            changeInterval = 0.33f;
            m_fSpeed = 60;
            // With the default rate (1, 0), only x moves and y stays 0, so neither texture branch
            // below runs unless the rate has a y component. At speed 60 and 60 frames per second,
            // the offset advances 1 per frame.
            uvoffset += uvAnimationRate * Time.deltaTime * m_fSpeed;


            if (Result.GetComponent<Renderer>().enabled)
            {
                Result.GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(texturename, uvoffset);
                float y = uvoffset.y;

                // A y of exactly 1 or exactly 2 matches no branch and keeps the current texture.
                if (y > 0 && y < 1)
                {
                    Result.GetComponent<Renderer>().material.mainTexture = textures[0];
                }
                else if (y > 1 && y < 2)
                {
                    Result.GetComponent<Renderer>().material.mainTexture = textures[1];
                }
                else if (y > 2)
                {
                    uvoffset.y = 0;
                }
            }

            timer += Time.deltaTime;
            yield return null;
        }

        // The final texture index and the vertical offset are both m_iNo, so a bonus result lands
        // on texture 1 at offset (0, 1).
        Result.GetComponent<Renderer>().material.mainTexture = textures[m_iNo];
        changeInterval = 0f;
        m_fSpeed = 0;
        offset = m_iNo;
        Result.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, offset));
    }
}
