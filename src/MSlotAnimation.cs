/*
 * Drives the slot reels and the result presentation. PopulateReel places the 15 face slots in
 * three rows and builds five reels. On each Play, every reel gets a new icon strip whose first
 * three icons repeat the earlier face and whose last three hold the result from
 * slotLogic.slotsIndex. Update scrolls each strip past its target and then eases it back.
 * ShowLineResult stores the amounts, schedules the wild overlays and videos, and cycles through
 * the winning lines. showData updates the labels and history after 2.4 s. IsGameInProgress is
 * cleared either by showData or by PlayVideoFullScreen.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;
using Sfs2X.Entities.Data;
using UnityEngine.Video;
using System.Text.RegularExpressions;

public class MSlotAnimation : MonoBehaviour
{
    public int materialIndex;
    public Texture[] textures;
    public float offset;
    public GameObject[] slots;
    public GameObject[] videoSlots;
    private double winAmt, dBalance, scatterAmt;
    private string[] resLines;
    private MSlotsResults m_oSlotsResults;
    /// <summary>
    /// Members take the values 0 to 13, which are used as icon indices. getResult maps "S", "K",
    /// "Y" and "B" to 10 to 13, the positions of the last four members.
    /// </summary>
    public enum UtilConstants
    {
        _MB_WILD,

        _MB_ARJUNA,

        _MB_BHISHMA,

        _MB_DURYODHANA,

        _MB_SHAKUNI,

        _MB_ACE,

        _MB_KING,

        _MB_QUEEN,

        _MB_JACK,

        _MB_TEN,

        _MB_SCATTER,

        _MB_KARNA,

        _MB_YUDHISHTHIRA,

        _MB_BHEEMA
    }

    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string texturename = "_MainTex";
    public float m_fSpeed=60f;
    Vector2 uvoffset = Vector2.zero;
    public float changeInterval = 0.33f;
    MSlotGameLogic slotLogic;
    public bool isLinerun = false;
    private bool runline = false;
    bool isElse = false;
    private float ltime = 2.4f;

    public VideoPlayer[] movies;
    public string[] videoNames;
    public GameObject[] go;
    public GameObject LineSymbols;
    public GameObject[] LineSymbolAnim;
    public GameObject[] WildAnim;
    public GameObject m_gWildCommet1,m_gWildCommet2;
    private string[] m_sVideoLine ;
    int[] tempSymbols;
    int handCount;

    void Awake()
    {
        slotLogic = GameObject.FindWithTag("GameController").GetComponent<MSlotGameLogic>();
        m_oSlotsResults = slotLogic.GetComponent<MSlotsResults>();
    }

    void Start()
    {
        slotLogic.movieFullScreen.SetActive(true);

        // The object is activated first because GetComponentInChildren skips inactive objects.
        // Copying the material keeps texture changes from reaching the shared asset.
        slotLogic.movieFullScreen.GetComponentInChildren<RawImage>().material = Instantiate(slotLogic.movieFullScreen.GetComponentInChildren<RawImage>().material);

        slotLogic.movieFullScreen.SetActive(false);

        foreach(GameObject objects in WildAnim)
        {
            objects.SetActive(false);
        }

        foreach (GameObject line in LineSymbolAnim)
        {
            line.SetActive(false);
        }

        foreach (GameObject pics in go)
        {
            pics.SetActive(false);
        }

        foreach (GameObject c in videoSlots)
        {
            c.SetActive(false);
        }

    }

    public void StopWildAnimation()
    {
        StartCoroutine("DeactivateWildAnimation");
    }

    private IEnumerator DeactivateWildAnimation()
    {
       
        yield return new WaitForSeconds(4.0f);

        foreach (GameObject line in WildAnim)
        {
            line.SetActive(false);
        }
    }

    [Range(10, 30)]
    public int iconsPerReel = 15;
    [Range(5, 10)]
    public int iconDiffPerReel = 5;
    public Sprite[] Icons;
    [System.Serializable]
    public class ReelInfo
    {
        public GameObject reel;
        public SlotInfo[] slots;
        public bool spinning;
        public float targetPosY;
    }

    [System.Serializable]
    public class SlotInfo
    {
        public int ID;
        public GameObject slot;
    }

    public float reboundAmount = 50;
    public float reboundSpeed = 30f;
    public float spinSpeed = 10;
    /// <summary>
    /// Vertical spacing between strip icons; PopulateReel replaces it with the value from
    /// GetDistInIcon.
    /// </summary>
    float distInIcon = 140f;
    private float currSpinSpeed;
    ReelInfo[] reels;
    int[] prevFaceIcons;
    int[] faceIcons, faceSprites;
    bool spinning, iconsSet;
    public GameObject[] goReels;
    public GameObject pfSlotIcon;
    bool alreadyGenerated;
    bool isSymbols;

    /// <summary>
    /// Runs every frame. A spinning reel moves down toward targetPosY minus reboundAmount and stops
    /// once it gets there. A stopped reel that sits below its target is pulled back up.
    /// </summary>
    void Update()
    {
        if (spinning)
        {
            // Speed eases toward spinSpeed: from 0 with spinSpeed 3000 and a 0.02 s frame, the
            // first frame moves at 60 units per second.
            currSpinSpeed = Mathf.Lerp(currSpinSpeed, spinSpeed, Time.deltaTime);

            for (int i = 0; i < reels.Length; i++)
            {
                if (reels[i].spinning)
                {
                    RectTransform t = (RectTransform)reels[i].reel.transform;
                    t.anchoredPosition = new Vector2(t.anchoredPosition.x, Mathf.MoveTowards(t.anchoredPosition.y, reels[i].targetPosY - reboundAmount, currSpinSpeed * Time.deltaTime));

                    if (t.anchoredPosition.y <= reels[i].targetPosY - reboundAmount)
                    {
                        stopReel(i);
                    }
                }
            }
        }

        for (int i = 0; i < reels.Length; i++)
        {
            if (!reels[i].spinning)
            {
                RectTransform t = (RectTransform)reels[i].reel.transform;
                // Rebound: with reboundSpeed 30 and a 0.02 s frame, Lerp closes 60% of the gap
                // each frame, so 50 below becomes 20, then 8.
                if (t.anchoredPosition.y < reels[i].targetPosY)
                {
                    t.anchoredPosition = new Vector2(t.anchoredPosition.x, Mathf.Lerp(t.anchoredPosition.y, reels[i].targetPosY, (reboundSpeed) * Time.deltaTime));
                }
            }
        }
        // Setting runline false and ltime to 0 makes ShowResult leave its loop after the step it
        // is waiting on.
        if (isLinerun)
        {
            
            runline = false;
            ltime = 0.0f;
            isLinerun = false;
        }

        // Keyboard shortcuts: A ends the line cycling, B stops it at once, and L stops all videos.
        if (Input.GetKeyDown(KeyCode.A))
        {
            isLinerun = true;
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            StopBlinkLine();
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            StopAllVideo();
        }
    }

    /// <summary>
    /// Splits the object name on "P", so "P3" gives ["", "3"]. If the renderer shows one of
    /// textures, that texture is copied onto go[2].
    /// </summary>
    void OnClick()
    {
        string[] vals = Regex.Split(gameObject.name, "P");
        for (int i = 0; i < textures.Length; ++i)
        {
            if (this.gameObject.GetComponent<Renderer>().material.mainTexture == textures[i])
            {
                foreach (GameObject c in go)
                {
                    c.SetActive(false);
                }

                if (gameObject.name == ("P" + vals[1]))
                {
                    print("Gameobject Name is :" + "P" + vals[1]);
                    int gameobjectindex = int.Parse(vals[1]) - 1;
                    go[gameobjectindex].SetActive(true);
                    go[gameobjectindex].GetComponent<Renderer>().material.mainTexture = textures[i];
                }
            }
        }
    }

    /// <summary>
    /// GenerateNewReels reads slotLogic.slotsIndex, so the new result must be stored there before
    /// Play is called.
    /// </summary>
    public void Play(string[] slotslist, double scatterwinamt, double winamt, string scatterstring, SFSArray wononlist, double dBalance, bool iswildthere)
    {
        GenerateNewReels();
        spinReels();
        ShowLineResult(scatterwinamt, winamt, scatterstring, wononlist, dBalance, iswildthere);
    }

    void spinReels()
    {
        spinning = true;
        for (int i = 0; i < reels.Length; i++)
        {
            reels[i].spinning = true;
        }
    }

    /// <summary>
    /// The whole spin ends only when the last reel stops; earlier reels stop on their own.
    /// </summary>
    void stopReel(int i)
    {
        reels[i].spinning = false;
        if (i == (reels.Length - 1))
        {
            currSpinSpeed = 0;
            spinning = false;
        }
    }

    /// <summary>
    /// With a win, after 2.1 s the line symbols are hidden and movie no plays once full screen; 5 s
    /// later it closes and the game is released. Without a win, the game is released after 3.1 s.
    /// </summary>
    IEnumerator PlayVideoFullScreen(int no)
    {
        if (winAmt > 0)
        {
            yield return new WaitForSeconds(2.1f);
            LineSymbols.SetActive(false);
            slotLogic.movieFullScreen.SetActive(true);
            RawImage tex = slotLogic.movieFullScreen.GetComponentInChildren<RawImage>();
            tex.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
            tex.material.mainTexture = movies[no].texture;
            movies[no].isLooping = false;
            movies[no].Play();
            yield return new WaitForSeconds(4.0f);
            yield return new WaitForSeconds((float)1.0f);
            slotLogic.movieFullScreen.SetActive(false);
            LineSymbols.SetActive(true);
            slotLogic.IsGameInProgress = false;
        }
        else
        {
            yield return new WaitForSeconds(3.1f);
            slotLogic.IsGameInProgress = false;
        }
    }

    IEnumerator PlayVideo(GameObject TestObj, int no)
    {
        yield return new WaitForSeconds(3.1f);
        TestObj.SetActive(true);
        RawImage tex = TestObj.GetComponent<RawImage>();
        tex.material.mainTexture = movies[no].texture;
        // Turning the image off and on again makes it redraw with the new texture.
        tex.enabled = false;
        tex.enabled = true;
        movies[no].Play();
        movies[no].isLooping = true;

    }

    /// <summary>
    /// Stops every movie and hides every slot video image, which PopulateReel had created disabled.
    /// </summary>
    public void StopAllVideo()
    {
        for (int i = 0; i < movies.Length; i++)
        {
            movies[i].isLooping = false;
            movies[i].Stop();
        }

        for (int i = 0; i < slots.Length; i++)
        {
            var tex = slots[i].GetComponent<RawImage>();
            tex.enabled = false;
        }
    }

    /// <summary>
    /// Amounts are stored first because showData and PlayVideoFullScreen read them later.
    /// </summary>
    void ShowLineResult(double scatterwinamt, double winamt, string scatterstring, SFSArray wononlist, double dBalance, bool iswildthere)
    {
        Debug.Log("calling show lines");
        setWinAmt(winamt, dBalance, scatterwinamt);
        if (iswildthere == true)
        {
            replaceWildSlots();
        }
        
        if (wononlist.Size() > 0)
        {
            runline = true;
            ltime = 2.5f;
            // Started by name so that StopBlinkLine can stop it with StopCoroutine("ShowResult").
            StartCoroutine("ShowResult", wononlist);
        }
        startShowData();
    }

    /// <summary>
    /// Cycles the winning lines: with three lines, i runs 0, 1, 2, 0. Each step waits ltime, hides
    /// the previous symbols, and shows the line image lines[line - 1], the line's win and its
    /// symbols. Line numbers are 1-based.
    /// </summary>
    IEnumerator ShowResult(SFSArray resLines)
    {
        int len = resLines.Size();
        int i = -1;
        while (runline)
        {
            i = ++i % len;
            yield return new WaitForSeconds(ltime);
            if (isSymbols == true)
            {
                stopSymbols(tempSymbols);
            }
            ISFSObject _resLine = resLines.GetSFSObject(i);
            int line = _resLine.GetInt("line");
            Debug.Log("index: " + i + ", line result: " + line);
            slotLogic.resLine.sprite = slotLogic.lines[line - 1].GetComponent<Image>().sprite;
            Debug.Log("line activated: " + slotLogic.resLine.sprite);
            slotLogic.resLine.enabled = true;
            double winamount = _resLine.GetDouble("winamount");
            m_oSlotsResults.WinLine.text = ("Won on Line " + String.Format("{0:0.00}", winamount));
            showSymbols(_resLine.GetIntArray("lineindexes"));
        }
        StopBlinkLine();
        slotLogic.resLine.enabled = false;
    }

    /// <summary>
    /// Slot numbers are 1-based, so 1 turns on LineSymbolAnim[0]. The array is kept so that
    /// stopSymbols can undo it on the next step, even when the pay table suppressed the animations.
    /// </summary>
    void showSymbols(int[] symbols)
    {
        tempSymbols = symbols;
        for(int j = 0; j < symbols.Length; j++)
        {
            Debug.Log("symbols :" + symbols[j]);
            if (slotLogic.m_bPayTable == false)
            {
                LineSymbolAnim[symbols[j] - 1].SetActive(true);
            }           
        }
        isSymbols = true;
    }

    void stopSymbols(int[] symbols)
    {
        for (int j = 0; j < symbols.Length; j++)
        {
            Debug.Log("Stop symbols :" + symbols[j]);
            LineSymbolAnim[symbols[j] - 1].SetActive(false);
        }
        isSymbols = false;
    }

    void setWinAmt(double win, double dbalance, double scat)
    {
        winAmt = win;
        dBalance = dbalance;
        scatterAmt = scat;
    }

    void startShowData()
    {
        StartCoroutine("showData");
    }

    /// <summary>
    /// Runs 2.4 s after the result. It adds a history row, hides the payline objects when the win
    /// is over 1, re-enables the buttons and writes the labels.
    /// </summary>
    IEnumerator showData()
    {
        yield return new WaitForSeconds(2.4f);
        UpdateHistory();

        if(winAmt > 1)
        {
            foreach (GameObject line in slotLogic.lines)
            {
                line.SetActive(false);
            }
        }

        slotLogic.m_gClearBetbutton.SetActive(true);
        slotLogic.m_portalOpenButton.SetActive(true);
        slotLogic.m_gPayTablebutton.SetActive(true);



        if (scatterAmt > 0)
        {
            // The "00.00" format pads to two integer digits, so 5.5 shows as "05.50".
            slotLogic.scatterlabel.text = ("Win on Scatter :" + String.Format("{0:00.00}", scatterAmt));
        }
        slotLogic.lblHandId.text = slotLogic.HandId;
        slotLogic.winLabel.text = string.Format("{0:00.00}", winAmt) ?? "";
        slotLogic.balanceLabel.text = string.Format("{0:00.00}", dBalance) ?? "";

        Debug.Log("real chips is :" + dBalance);

        // The game is released here only when the wild replacer string is "-1"; otherwise the
        // full-screen video coroutine releases it.
        if (getResult(slotLogic.GetWildReplacer()) == -1)
        {
            slotLogic.IsGameInProgress = false;
        }

        StartCoroutine(stopShowData());
    }

    IEnumerator stopShowData()
    {
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Row columns: a count of calls on this instance, the hand id, "DEAL", the bet label text and
    /// the win.
    /// </summary>
    public void UpdateHistory()
    {
        handCount++;
        List<string> row = new List<string>();
        string dealType = "DEAL";
        row.Add(handCount.ToString());
        row.Add(slotLogic.HandId);
        row.Add(dealType);
        row.Add(slotLogic.betLabel.text);
        row.Add(winAmt.ToString());
        slotLogic.historyPanel.UpdateHistory(row);
    }

    void StartBlink(string resline)
    {
        StartCoroutine("BlinkResultLines", resline);
    }

    /// <summary>
    /// Stopping the coroutine skips its cleanup at the end, so resLine and the last shown symbols
    /// stay as they are.
    /// </summary>
    public void StopBlinkLine()
    {
        StopCoroutine("ShowResult");
    }

    /// <summary>
    /// Replaces each entry in place with its numeric form as a string.
    /// </summary>
    void InitializedResult(string[] slot)
    {
        for (int i = 0; i < slot.Length; i++)
        {
            slot[i] = getResult(slot[i]).ToString();
        }
    }

    /// <summary>
    /// "S", "K", "Y" and "B" map to 10 to 13; any other string must be an integer, or int.Parse
    /// throws.
    /// </summary>
    public int getResult(string slotValue)
    {
        if (slotValue.Equals("S"))
        {
            //speicial
            return 10;
        }
        else if (slotValue.Equals("K"))
        {
            return 11;
        }
        else if (slotValue.Equals("Y"))
        {
            return 12;
        }
        else if (slotValue.Equals("B"))
        {
            return 13;
        }
        else
        {

            return int.Parse(slotValue);
        }
    }

    /// <summary>
    /// For time seconds, shifts the texture offset by uvAnimationRate × m_fSpeed per second. When
    /// the rounded offset.y is under 14, it shows textures at that index (3.6 shows textures[4]);
    /// otherwise it resets y to 0. At the end it shows textures[no] with a y offset of no + 1.
    /// </summary>
    private IEnumerator FinalSpin(GameObject TestObj, int no, float time)
    {
        var timer = 0.0f;
        while (timer <= time)
        {
            changeInterval = 0.33f;
            uvoffset += (uvAnimationRate * Time.deltaTime) * m_fSpeed;

            if (TestObj.GetComponent<RawImage>().enabled == true)
            {
                TestObj.GetComponent<RawImage>().material.SetTextureOffset(texturename, uvoffset);
                var currentoffset = uvoffset.y;
                var lastParsingValue = int.Parse(Math.Round(currentoffset).ToString());
                if (lastParsingValue >= 14)
                {
                    uvoffset.y = 0;
                }
                else
                {
                    TestObj.GetComponent<RawImage>().material.mainTexture = textures[int.Parse(Math.Round(currentoffset).ToString())];
                }
                TestObj.GetComponent<RawImage>().enabled = false;
                TestObj.GetComponent<RawImage>().enabled = true;
            }
            timer += Time.deltaTime;
            yield return null;
        }
        TestObj.GetComponent<RawImage>().material.mainTexture = textures[no];
        changeInterval = 0;
        offset = (no + 1.0f);
        TestObj.GetComponent<RawImage>().material.SetTextureOffset("_MainTex", new Vector2(0, offset));
        TestObj.GetComponent<RawImage>().enabled = false;
        TestObj.GetComponent<RawImage>().enabled = true;
    }

    void replaceWildSlots()
    {
        Debug.Log("Replace Wild Slots");
        int[] wildslotsindex = slotLogic.getWildSlots();

        StartCoroutine("wildslots", wildslotsindex);
    }

    void WildCommet()
    {
        StartCoroutine("Commet");
    }

    IEnumerator Commet()
    {
       yield break;
    }

    /// <summary>
    /// After 3.1 s, converts the replacer string into an icon index. It then schedules the wild
    /// overlays to hide 4 s later, starts an overlay and a video for each wild slot, and finally
    /// plays that icon's full-screen movie.
    /// </summary>
    private IEnumerator wildslots(int[] wildSlots)
    {
        yield return new WaitForSeconds(3.1f);
        slotLogic.getIswildScatter();
        string wildReplaceValue = slotLogic.GetWildReplacer();

      
        int wildarryindex = getResult(wildReplaceValue);

        StopWildAnimation();

        WildCommet();


        if (wildSlots.Length != 0)
        {
            for (int j = 0; j < wildSlots.Length; j++)
            {
                Debug.Log("Wild value : " + wildSlots[j]);
                placeWild(wildSlots[j], Icons[wildarryindex], wildarryindex);
            }

            StartCoroutine(PlayVideoFullScreen(wildarryindex));
        }
    }

    /// <summary>
    /// Slot numbers are 1-based: slot 7 uses GetSlot(6), WildAnim[6] and slots[6].
    /// </summary>
    void placeWild(int iWildSlot, Sprite sprite, int wildNo)
    {
        GameObject _obj = GetSlot(iWildSlot - 1);

        StartCoroutine(StartWildAnimation(WildAnim[iWildSlot-1], _obj, sprite));
        StartCoroutine(PlayVideo(slots[iWildSlot - 1], wildNo));
    }

    /// <summary>
    /// Shows the overlay after 1 s, then puts the replacement sprite on the strip icon 1 s later.
    /// </summary>
    IEnumerator StartWildAnimation(GameObject go,GameObject go1,Sprite sprite)
    {
        yield return new WaitForSeconds((float)1.0f);
        go.SetActive(true);
        yield return new WaitForSeconds((float)1.0f);

        if(go1!= null)
        {
            go1.GetComponent<Image>().sprite = sprite;
        }
    }

    /// <summary>
    /// Each slot's row is i / 5: slots 0–4 go at +distInIcon, slots 5–9 at 0 and slots 10–14 at
    /// -distInIcon. distInIcon must be set before InitializeReels and GenerateNewReels. iconsSet is
    /// set last, so the first strips get random icons.
    /// </summary>
    public void PopulateReel()
    {
        faceIcons = new int[15];
        faceSprites = new int[15];
        prevFaceIcons = new int[15];

        distInIcon = GetDistInIcon();

        for (int i = 0; i < slots.Length; i++)
        {
            RectTransform temp = slots[i].transform as RectTransform;
            int rNo = i / 5;
            if (rNo == 0)
            {
                temp.anchoredPosition = new Vector2(temp.anchoredPosition.x, distInIcon);
            }
            else if (rNo == 1)
            {
                temp.anchoredPosition = new Vector2(temp.anchoredPosition.x, 0);
            }
            else
            {
                temp.anchoredPosition = new Vector2(temp.anchoredPosition.x, -distInIcon);
            }

            RawImage rawImg = slots[i].GetComponent<RawImage>();
            // Each slot gets its own material copy, so changing one slot's texture or offset
            // leaves the others alone.
            rawImg.material = Instantiate(slots[i].GetComponent<RawImage>().material);
            rawImg.enabled = false;
        }

        spinSpeed = 3000;
        InitializeReels();
        GenerateNewReels();
        iconsSet = true;
    }

    /// <summary>
    /// UpdateIconsPerReel reads prevFaceIcons before StorePreviousFaceIcons overwrites them with
    /// the current slotsIndex. A strip's first three icons therefore come from the values stored by
    /// the preceding generation.
    /// </summary>
    void GenerateNewReels()
    {
        RemovePreviousReels();
        UpdateIconsPerReel();
        StorePreviousFaceIcons();
        PopulateFaceIcons();
    }

    void StorePreviousFaceIcons()
    {
        if (iconsSet)
        {
            // prevFaceIcons has 15 entries, so slotsIndex may not be longer.
            for (int i = 0; i < slotLogic.slotsIndex.Length; i++)
            {
                prevFaceIcons[i] = slotLogic.slotsIndex[i];
            }
        }
    }

    void RemovePreviousReels()
    {
        // Calls GenerateNewReels once more after the first cleanup; alreadyGenerated stops further
        // recursion, and ClearSlots resets it. The strips that call makes are removed again, since
        // the caller builds its own next.
        if (reels.Length == 0)
            return;
        foreach (ReelInfo reel in reels)
        {
            if (reel.slots != null)
            {
                for (int i = 0; i < reel.slots.Length; i++)
                {
                    DestroyImmediate(reel.slots[i].slot);
                }
            }
        }
        if (!alreadyGenerated)
        {
            alreadyGenerated = true;
            GenerateNewReels();
            RemovePreviousReels();
        }
    }

    void InitializeReels()
    {
        reels = new ReelInfo[5];
        for (int i = 0; i < reels.Length; i++)
        {
            reels[i] = new ReelInfo();
            reels[i].reel = goReels[i];
        }
    }

    /// <summary>
    /// Strip lengths grow by iconDiffPerReel for each reel: 15, 20, 25, 30 and 35 with the
    /// defaults. Icon j is placed at j × distInIcon.
    /// </summary>
    void UpdateIconsPerReel()
    {
        for (int i = 0; i < reels.Length; i++)
        {
            int iconsPerThisReel = i * iconDiffPerReel + iconsPerReel;
            reels[i].slots = new SlotInfo[iconsPerThisReel];
            for (int j = 0; j < iconsPerThisReel; j++)
            {
                reels[i].slots[j] = new SlotInfo();
                GameObject obj = (GameObject)Instantiate(pfSlotIcon, Vector3.zero, Quaternion.identity);
                obj.transform.SetParent(reels[i].reel.transform);
                obj.transform.localScale = Vector3.one;
                obj.name = "Slot " + j;

                obj.transform.localPosition = new Vector3(reels[i].reel.transform.localPosition.x, j * (distInIcon), reels[i].reel.transform.localPosition.z);
                reels[i].slots[j].slot = obj;

                if (!iconsSet)
                {
                    reels[i].slots[j].ID = UnityEngine.Random.Range(0, Icons.Length);
                }
                else if (j < 3)
                {
                    reels[i].slots[j].ID = prevFaceIcons[i + 5 * (2 - j)];
                }
                else if (j >= iconsPerThisReel - 3)
                {
                    reels[i].slots[j].ID = slotLogic.slotsIndex[i + 5 * (iconsPerThisReel - 1 - j)];
                }
                else
                {
                    // When slot 5 or slot 9 of the result is a scatter, the filler icons exclude
                    // scatter.
                    if (slotLogic.slotsIndex[5] == (int)UtilConstants._MB_SCATTER || slotLogic.slotsIndex[9] == (int)UtilConstants._MB_SCATTER)
                    {
                        reels[i].slots[j].ID = GetRandomNumber(0, Icons.Length, (int)UtilConstants._MB_SCATTER);
                    }
                    else
                    {
                        reels[i].slots[j].ID = UnityEngine.Random.Range(0, Icons.Length);
                    }
                }
                reels[i].slots[j].slot.GetComponent<Image>().sprite = Icons[reels[i].slots[j].ID];
            }

            // Reel 0 with distInIcon 125 starts at -125 and ends at -1625. Icons 12 to 14 then sit
            // at -125, 0 and 125, the places icons 0 to 2 held at the start.
            RectTransform tempT = (RectTransform)reels[i].reel.transform;
            tempT.anchoredPosition = new Vector2(tempT.anchoredPosition.x, -distInIcon);
            reels[i].targetPosY = ((iconsPerThisReel) - 2) * -distInIcon;
        }
    }

    /// <summary>
    /// Draws again, recursively, until the value differs from exception.
    /// </summary>
    int GetRandomNumber(int min, int maxExcluded, int exception)
    {
        int rNo = UnityEngine.Random.Range(min, maxExcluded);
        if (rNo == exception)
        {
            rNo = GetRandomNumber(min, maxExcluded, exception);
        }
        return rNo;
    }

    /// <summary>
    /// For reel i, entries 3i to 3i+2 hold the last, second-last and third-last strip icons (top,
    /// middle and bottom rows). faceIcons keeps their IDs and faceSprites their strip indices.
    /// </summary>
    void PopulateFaceIcons()
    {
        for (int i = 0; i < reels.Length; i++)
        {
            int iconsForThisReel = i * iconDiffPerReel + iconsPerReel;

            faceIcons[i * 3] = reels[i].slots[iconsForThisReel - 1].ID;
            faceSprites[i * 3] = iconsForThisReel - 1;

            faceIcons[i * 3 + 1] = reels[i].slots[iconsForThisReel - 2].ID;
            faceSprites[i * 3 + 1] = iconsForThisReel - 2;

            faceIcons[i * 3 + 2] = reels[i].slots[iconsForThisReel - 3].ID;
            faceSprites[i * 3 + 2] = iconsForThisReel - 3;
        }
    }

    /// <summary>
    /// Maps a 0-based slot index to a strip icon: index % 5 is the reel and index / 5 the row.
    /// Index 7 gives reel 2 (25 icons), row 1, and returns slots[23], the middle icon.
    /// </summary>
    GameObject GetSlot(int index)
    {
        int index1 = index % 5;
        int iconsPerThisReel = index1 * iconDiffPerReel + iconsPerReel;
        int iSLot = iconsPerThisReel - (index / 5);
        Debug.Log("count - " + index1 + ", totalIcons: " + iconsPerThisReel + ", iSLot: " + iSLot);
        return reels[index1].slots[iSLot - 1].slot;
    }

    /// <summary>
    /// Destroys the strip objects. reels keeps references to them until the next GenerateNewReels,
    /// and the next RemovePreviousReels runs the extra generation again.
    /// </summary>
    public void ClearSlots()
    {
        RemovePreviousReels();
        alreadyGenerated = false;
    }

    /// <summary>
    /// Aspect is width over height: 1920×1080 (1.78) gives 125, 1440×960 (1.5) gives 135 and
    /// 1024×768 (1.33) gives 140.
    /// </summary>
    private float GetDistInIcon()
    {
        if (Camera.main.aspect >= 1.7f)
        {
            Debug.Log("16:9");
            return 125;
        }
        else if (Camera.main.aspect >= 1.5f)
        {
            Debug.Log("3:2");
            return 135;
        }
        else
        {
            Debug.Log("4:3");
            return 140;
        }
    }
}
