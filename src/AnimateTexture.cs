/*
 * Animates five result objects by scrolling a texture offset and swapping their main texture for a
 * set time each, then settles each object on a texture picked from a result number read from the
 * BingoGameLogic component. Start caches that component, and Play must come after it because the
 * spins read their results from it. Play starts five coroutines in the same frame, each driving
 * one Result object and stopping on its own timer, 1.6 s for the first and 0.3 s longer for each
 * one after. All five share uvoffset, m_fSpeed, changeInterval and offset, so while several run
 * they add to the same scroll and overwrite the same fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Expects textures to hold at least 30 entries, since the spin loop can show slots 0 to 29 and the
/// fifth object's final texture can be slot 29.
/// </summary>
public class AnimateTexture : MonoBehaviour
{
    /// <summary>
    /// Index into the renderer's materials array that receives the scrolling offset during a spin;
    /// the swapped main texture and the final offset go to the renderer's first material instead.
    /// </summary>
    public int materialIndex;
    /// <summary>
    /// Added per second before scaling by m_fSpeed; only its y component drives which texture is
    /// shown, so with the default (1, 0) only x scrolls and y stays at 0, where no branch picks a
    /// texture.
    /// </summary>
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    /// <summary>
    /// Shader property used for the scrolling offset only; the final offset is always written to
    /// _MainTex whatever this holds.
    /// </summary>
    public string texturename = "_MainTex";

    /// <summary>
    /// Overwritten with 60 on every spin frame before it is used, and with 0 when a spin ends, so
    /// its inspector value never reaches the offset math.
    /// </summary>
    public float m_fSpeed = 60f;
    /// <summary>
    /// Shared by all five spins and never reset between plays: each running coroutine adds its own
    /// step every frame, so with all five running the offset moves five times as fast.
    /// </summary>
    Vector2 uvoffset = Vector2.zero;
    /// <summary>
    /// Set to 0.33 on each spin frame and to 0 when a spin ends; this class only writes it.
    /// </summary>
    public float changeInterval = 0.33f;

    public bool m_bAnimationPlay;
    public bool m_bAnimationStop;

    /// <summary>
    /// The five animated objects, each needing a Renderer; FinalSpinN drives ResultN.
    /// </summary>
    public GameObject Result1;
    public GameObject Result2;
    public GameObject Result3;
    public GameObject Result4;
    public GameObject Result5;

    /// <summary>
    /// Slot k is shown while the y offset lies strictly between k and k + 1.
    /// </summary>
    public Texture[] textures;

    /// <summary>
    /// Found by name in Start; Play's coroutines read the five results from it.
    /// </summary>
    private BingoGameLogic m_oBingoGameLogic;

    public int m_iPlaneNumber;

    /// <summary>
    /// Final texture index per object: the matching result minus one, or a fixed per-object index
    /// from 25 to 29 when the result is 0.
    /// </summary>
    private int no1, no2, no3, no4, no5;

    /// <summary>
    /// Written by each spin as it finishes; since the fifth spin runs longest, it leaves the last
    /// value.
    /// </summary>
    public float offset;

    public GameObject[] m_gResultPlane;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find matches by object name and returns null when no active object has that
        // name, in which case GetComponent here throws.
        m_oBingoGameLogic = GameObject.Find("BingoGameLogic").GetComponent<BingoGameLogic>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Starts all five spins in one call; they run concurrently, and each stops 0.3 s after the one
    /// before it.
    /// </summary>
    public void Play()
    {
        // An exception from a StartCoroutine call is discarded and also skips the calls after it,
        // so the later objects would not spin.
        try
        {
            StartCoroutine(FinalSpin1());
            StartCoroutine(FinalSpin2());
            StartCoroutine(FinalSpin3());
            StartCoroutine(FinalSpin4());
            StartCoroutine(FinalSpin5());
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Spins Result1 for about 1.6 s, then shows the texture chosen by m_iResult1.
    /// </summary>
    IEnumerator FinalSpin1()
    {
        // Read once when the coroutine starts, so later changes to the result do not affect this
        // spin.
        int no = m_oBingoGameLogic.m_iResult1;

        // A result of 0 maps to index 25; any other result n maps to n - 1, e.g. 7 gives
        // textures[6]. Nonzero results must lie in 1 to textures.Length.
        if (no == 0)
            no1 = 25;
        else
            no1 = no - 1;

        // Accumulates frame time; the loop runs while it is at most 1.6, so the last frame can
        // overshoot by up to one frame's delta.
        float timer = 0.0f;

        while (timer <= 1.6f)
        {
            // Reset every frame because another spin that ends sets these fields to 0; without
            // this the spins still running would add a zero step and stop scrolling.
            changeInterval = 0.33f;
            m_fSpeed = 60f;
            // Example: rate (0, 1), speed 60 and a 1/60 s frame add 1 to y per running spin, so
            // five running spins move y by 5 in that frame.
            uvoffset += uvAnimationRate * Time.deltaTime * m_fSpeed;

            // A disabled renderer skips the offset and texture work, but the timer and the shared
            // offset still advance and the final texture is still set.
            if (Result1.GetComponent<Renderer>().enabled)
            {
                // Writes the whole shared offset, so every visible object scrolls by the same
                // amount on its materials[materialIndex] slot.
                Result1.GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(texturename, uvoffset);

                // Only the y component decides the texture; x affects the scroll alone.
                float a = uvoffset.y;

                // Picks textures[k] when y lies strictly between k and k + 1, e.g. y = 4.5 shows
                // textures[4]; at an exact integer no branch matches and the texture stays as it
                // was. Once y passes 30 it is set back to 0, which restarts the cycle for every
                // spin because uvoffset is shared.
                if (a > 0 && a < 1)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[0];
                else if (a > 1 && a < 2)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[1];
                else if (a > 2 && a < 3)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[2];
                else if (a > 3 && a < 4)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[3];
                else if (a > 4 && a < 5)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[4];
                else if (a > 5 && a < 6)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[5];
                else if (a > 6 && a < 7)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[6];
                else if (a > 7 && a < 8)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[7];
                else if (a > 8 && a < 9)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[8];
                else if (a > 9 && a < 10)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[9];
                else if (a > 10 && a < 11)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[10];
                else if (a > 11 && a < 12)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[11];
                else if (a > 12 && a < 13)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[12];
                else if (a > 13 && a < 14)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[13];
                else if (a > 14 && a < 15)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[14];
                else if (a > 15 && a < 16)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[15];
                else if (a > 16 && a < 17)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[16];
                else if (a > 17 && a < 18)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[17];
                else if (a > 18 && a < 19)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[18];
                else if (a > 19 && a < 20)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[19];
                else if (a > 20 && a < 21)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[20];
                else if (a > 21 && a < 22)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[21];
                else if (a > 22 && a < 23)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[22];
                else if (a > 23 && a < 24)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[23];
                else if (a > 24 && a < 25)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[24];
                else if (a > 25 && a < 26)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[25];
                else if (a > 26 && a < 27)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[26];
                else if (a > 27 && a < 28)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[27];
                else if (a > 28 && a < 29)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[28];
                else if (a > 29 && a < 30)
                    Result1.GetComponent<Renderer>().material.mainTexture = textures[29];
                else if (a > 30)
                    uvoffset.y = 0;
            }
            // Time.deltaTime is the length of the last frame, so the spin lasts about the same
            // number of seconds at any frame rate.
            timer = timer + Time.deltaTime;
            // Yielding null resumes this coroutine on the next frame.
            yield return null;
        }

        // Sets the result texture on the first material, whatever materialIndex is.
        Result1.GetComponent<Renderer>().material.mainTexture = textures[no1];
        // Zeroing these lasts only if no other spin is still running, since running spins set them
        // again each frame.
        changeInterval = 0.0f;
        m_fSpeed = 0f;
        // Index plus one, which is the result itself for nonzero results (7 gives 7) and 26 for a
        // result of 0.
        offset = no1 + 1;
        // Replaces the scrolled offset on _MainTex of the first material with (0, offset), so any
        // x scroll is cleared there.
        Result1.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, offset));
    }

    /// <summary>
    /// Same steps as FinalSpin1 for Result2 and m_iResult2, but runs about 1.9 s and maps a result
    /// of 0 to index 26.
    /// </summary>
    IEnumerator FinalSpin2()
    {
        int no = m_oBingoGameLogic.m_iResult2;

        // 0 gives 26, so the final offset becomes 27; another result n gives n - 1.
        if (no == 0)
            no2 = 26;
        else
            no2 = no - 1;

        float timer = 0.0f;

        // 0.3 s longer than the first spin, so this object stops after Result1.
        while (timer <= 1.9f)
        {
            // Needed here because FinalSpin1 zeroes these fields at about 1.6 s while this spin
            // still has 0.3 s to run.
            changeInterval = 0.33f;
            m_fSpeed = 60f;
            // Once FinalSpin1 has ended, only four spins add to the shared offset, so the scroll
            // moves by four steps per frame instead of five.
            uvoffset += uvAnimationRate * Time.deltaTime * m_fSpeed;

            if (Result2.GetComponent<Renderer>().enabled)
            {
                Result2.GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(texturename, uvoffset);

                float a = uvoffset.y;

                if (a > 0 && a < 1)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[0];
                else if (a > 1 && a < 2)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[1];
                else if (a > 2 && a < 3)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[2];
                else if (a > 3 && a < 4)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[3];
                else if (a > 4 && a < 5)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[4];
                else if (a > 5 && a < 6)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[5];
                else if (a > 6 && a < 7)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[6];
                else if (a > 7 && a < 8)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[7];
                else if (a > 8 && a < 9)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[8];
                else if (a > 9 && a < 10)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[9];
                else if (a > 10 && a < 11)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[10];
                else if (a > 11 && a < 12)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[11];
                else if (a > 12 && a < 13)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[12];
                else if (a > 13 && a < 14)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[13];
                else if (a > 14 && a < 15)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[14];
                else if (a > 15 && a < 16)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[15];
                else if (a > 16 && a < 17)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[16];
                else if (a > 17 && a < 18)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[17];
                else if (a > 18 && a < 19)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[18];
                else if (a > 19 && a < 20)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[19];
                else if (a > 20 && a < 21)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[20];
                else if (a > 21 && a < 22)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[21];
                else if (a > 22 && a < 23)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[22];
                else if (a > 23 && a < 24)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[23];
                else if (a > 24 && a < 25)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[24];
                else if (a > 25 && a < 26)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[25];
                else if (a > 26 && a < 27)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[26];
                else if (a > 27 && a < 28)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[27];
                else if (a > 28 && a < 29)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[28];
                else if (a > 29 && a < 30)
                    Result2.GetComponent<Renderer>().material.mainTexture = textures[29];
                else if (a > 30)
                    uvoffset.y = 0;
            }
            timer = timer + Time.deltaTime;
            yield return null;
        }

        // Settles on the texture for m_iResult2 as computed above.
        Result2.GetComponent<Renderer>().material.mainTexture = textures[no2];
        changeInterval = 0.0f;
        m_fSpeed = 0f;
        // Overwrites the value FinalSpin1 left in the shared field.
        offset = no2 + 1;
        Result2.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, offset));
    }

    /// <summary>
    /// Same steps for Result3 and m_iResult3, running about 2.2 s, with a result of 0 mapped to
    /// index 27.
    /// </summary>
    IEnumerator FinalSpin3()
    {
        int no = m_oBingoGameLogic.m_iResult3;

        // 0 gives 27 and a final offset of 28; another result n gives n - 1.
        if (no == 0)
            no3 = 27;
        else
            no3 = no - 1;

        float timer = 0.0f;

        // Stops 0.3 s after FinalSpin2.
        while (timer <= 2.2f)
        {
            changeInterval = 0.33f;
            m_fSpeed = 60f;
            // Between about 1.9 s and 2.2 s only this and the two later spins add to the offset,
            // three steps per frame.
            uvoffset += uvAnimationRate * Time.deltaTime * m_fSpeed;

            if (Result3.GetComponent<Renderer>().enabled)
            {
                Result3.GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(texturename, uvoffset);

                float a = uvoffset.y;

                if (a > 0 && a < 1)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[0];
                else if (a > 1 && a < 2)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[1];
                else if (a > 2 && a < 3)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[2];
                else if (a > 3 && a < 4)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[3];
                else if (a > 4 && a < 5)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[4];
                else if (a > 5 && a < 6)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[5];
                else if (a > 6 && a < 7)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[6];
                else if (a > 7 && a < 8)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[7];
                else if (a > 8 && a < 9)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[8];
                else if (a > 9 && a < 10)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[9];
                else if (a > 10 && a < 11)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[10];
                else if (a > 11 && a < 12)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[11];
                else if (a > 12 && a < 13)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[12];
                else if (a > 13 && a < 14)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[13];
                else if (a > 14 && a < 15)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[14];
                else if (a > 15 && a < 16)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[15];
                else if (a > 16 && a < 17)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[16];
                else if (a > 17 && a < 18)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[17];
                else if (a > 18 && a < 19)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[18];
                else if (a > 19 && a < 20)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[19];
                else if (a > 20 && a < 21)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[20];
                else if (a > 21 && a < 22)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[21];
                else if (a > 22 && a < 23)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[22];
                else if (a > 23 && a < 24)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[23];
                else if (a > 24 && a < 25)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[24];
                else if (a > 25 && a < 26)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[25];
                else if (a > 26 && a < 27)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[26];
                else if (a > 27 && a < 28)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[27];
                else if (a > 28 && a < 29)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[28];
                else if (a > 29 && a < 30)
                    Result3.GetComponent<Renderer>().material.mainTexture = textures[29];
                else if (a > 30)
                    uvoffset.y = 0;
            }
            timer = timer + Time.deltaTime;
            yield return null;
        }

        Result3.GetComponent<Renderer>().material.mainTexture = textures[no3];
        changeInterval = 0.0f;
        m_fSpeed = 0f;
        // Overwrites the value left by the earlier spins.
        offset = no3 + 1;
        Result3.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, offset));
    }

    /// <summary>
    /// Same steps for Result4 and m_iResult4, running about 2.5 s, with a result of 0 mapped to
    /// index 28.
    /// </summary>
    IEnumerator FinalSpin4()
    {
        int no = m_oBingoGameLogic.m_iResult4;

        // 0 gives 28 and a final offset of 29; another result n gives n - 1.
        if (no == 0)
            no4 = 28;
        else
            no4 = no - 1;

        float timer = 0.0f;

        // Stops 0.3 s after FinalSpin3.
        while (timer <= 2.5f)
        {
            changeInterval = 0.33f;
            m_fSpeed = 60f;
            // Between about 2.2 s and 2.5 s only this spin and FinalSpin5 add to the offset, two
            // steps per frame.
            uvoffset += uvAnimationRate * Time.deltaTime * m_fSpeed;

            if (Result4.GetComponent<Renderer>().enabled)
            {
                Result4.GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(texturename, uvoffset);

                float a = uvoffset.y;

                if (a > 0 && a < 1)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[0];
                else if (a > 1 && a < 2)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[1];
                else if (a > 2 && a < 3)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[2];
                else if (a > 3 && a < 4)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[3];
                else if (a > 4 && a < 5)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[4];
                else if (a > 5 && a < 6)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[5];
                else if (a > 6 && a < 7)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[6];
                else if (a > 7 && a < 8)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[7];
                else if (a > 8 && a < 9)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[8];
                else if (a > 9 && a < 10)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[9];
                else if (a > 10 && a < 11)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[10];
                else if (a > 11 && a < 12)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[11];
                else if (a > 12 && a < 13)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[12];
                else if (a > 13 && a < 14)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[13];
                else if (a > 14 && a < 15)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[14];
                else if (a > 15 && a < 16)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[15];
                else if (a > 16 && a < 17)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[16];
                else if (a > 17 && a < 18)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[17];
                else if (a > 18 && a < 19)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[18];
                else if (a > 19 && a < 20)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[19];
                else if (a > 20 && a < 21)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[20];
                else if (a > 21 && a < 22)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[21];
                else if (a > 22 && a < 23)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[22];
                else if (a > 23 && a < 24)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[23];
                else if (a > 24 && a < 25)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[24];
                else if (a > 25 && a < 26)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[25];
                else if (a > 26 && a < 27)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[26];
                else if (a > 27 && a < 28)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[27];
                else if (a > 28 && a < 29)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[28];
                else if (a > 29 && a < 30)
                    Result4.GetComponent<Renderer>().material.mainTexture = textures[29];
                else if (a > 30)
                    uvoffset.y = 0;
            }
            timer = timer + Time.deltaTime;
            yield return null;
        }

        Result4.GetComponent<Renderer>().material.mainTexture = textures[no4];
        changeInterval = 0.0f;
        m_fSpeed = 0f;
        offset = no4 + 1;
        Result4.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, offset));
    }

    /// <summary>
    /// Same steps for Result5 and m_iResult5, running longest at about 2.8 s, with a result of 0
    /// mapped to index 29.
    /// </summary>
    IEnumerator FinalSpin5()
    {
        int no = m_oBingoGameLogic.m_iResult5;

        // 0 gives 29, the last slot a 30-entry array holds, and a final offset of 30; another
        // result n gives n - 1.
        if (no == 0)
            no5 = 29;
        else
            no5 = no - 1;

        float timer = 0.0f;

        // The longest timer, so this object stops last.
        while (timer <= 2.8f)
        {
            changeInterval = 0.33f;
            m_fSpeed = 60f;
            // For its last 0.3 s this is the only spin moving the offset, one step per frame.
            uvoffset += uvAnimationRate * Time.deltaTime * m_fSpeed;

            if (Result5.GetComponent<Renderer>().enabled)
            {
                Result5.GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(texturename, uvoffset);

                float a = uvoffset.y;

                if (a > 0 && a < 1)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[0];
                else if (a > 1 && a < 2)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[1];
                else if (a > 2 && a < 3)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[2];
                else if (a > 3 && a < 4)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[3];
                else if (a > 4 && a < 5)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[4];
                else if (a > 5 && a < 6)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[5];
                else if (a > 6 && a < 7)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[6];
                else if (a > 7 && a < 8)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[7];
                else if (a > 8 && a < 9)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[8];
                else if (a > 9 && a < 10)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[9];
                else if (a > 10 && a < 11)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[10];
                else if (a > 11 && a < 12)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[11];
                else if (a > 12 && a < 13)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[12];
                else if (a > 13 && a < 14)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[13];
                else if (a > 14 && a < 15)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[14];
                else if (a > 15 && a < 16)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[15];
                else if (a > 16 && a < 17)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[16];
                else if (a > 17 && a < 18)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[17];
                else if (a > 18 && a < 19)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[18];
                else if (a > 19 && a < 20)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[19];
                else if (a > 20 && a < 21)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[20];
                else if (a > 21 && a < 22)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[21];
                else if (a > 22 && a < 23)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[22];
                else if (a > 23 && a < 24)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[23];
                else if (a > 24 && a < 25)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[24];
                else if (a > 25 && a < 26)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[25];
                else if (a > 26 && a < 27)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[26];
                else if (a > 27 && a < 28)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[27];
                else if (a > 28 && a < 29)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[28];
                else if (a > 29 && a < 30)
                    Result5.GetComponent<Renderer>().material.mainTexture = textures[29];
                else if (a > 30)
                    uvoffset.y = 0;
            }
            timer = timer + Time.deltaTime;
            yield return null;
        }

        Result5.GetComponent<Renderer>().material.mainTexture = textures[no5];
        // As the last spin to end, this leaves these fields at 0 until the next Play.
        changeInterval = 0.0f;
        m_fSpeed = 0f;
        // Runs last, so this sets the final value of offset.
        offset = no5 + 1;
        Result5.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, offset));
    }
}
