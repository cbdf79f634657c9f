/*
 * Drives a five-reel slot display. It builds a vertical strip of icon objects under each reel,
 * scrolls the strips in Update past a target height and eases them back, then cycles the winning
 * lines and writes win, balance and history to the SlotGameLogic found in Awake. PopulateReel has
 * to run before Play or the first Update, since both read the reels and face arrays it allocates.
 * Strips are built from slotLogic.slotsIndex, which holds fifteen face symbols in row-major order:
 * index % 5 is the reel and index / 5 is the row from the top. Coroutines are started by name so
 * that StopBlinkLine can stop ShowResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class SlotAnimation : MonoBehaviour
{

	/// <summary>
	/// Member order sets each symbol's int value, and these values are compared with
	/// slotLogic.slotsIndex entries; _MB_SCATTER is 9, the value getResult returns for "S".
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
		_MB_SCATTER,
		_MB_TEN,
		_MB_KARNA,
		_MB_YUDHISHTHIRA,
		_MB_BHEEMA,
	};

	public Vector2 uvAnimationRate = new Vector2(1.0f,0.0f);
	public string texturename="_MainTex";
	public float m_fSpeed=60;
	private Vector2 uvOffset =Vector2.zero;
	public  float changeInterval = 0.33f;
	private Animator anim;
	private SpriteRenderer ren;
	/// <summary>
	/// Seconds ShowResult waits before each winning line; ShowLineResult sets it to 2.5, and Update
	/// zeroes it when isLinerun is raised.
	/// </summary>
	private float ltime=2.4f;
	public int materialIndex=0;
	public Texture[] textures;
	public float offset = 0;

	public GameObject[] slots;
	private double winAmt=0;
	private double dBalance=0;
	private double scatterAmt = 0;
	private string[] resLines;

	private SlotsResults m_oSlotsResults;
	private SlotGameLogic slotLogic;
	public bool isLinerun=false;
	private bool runline=false;
	private bool isElse=false;
	public GameObject[] go;
	public GameObject LineSymbols;

	public float reboundAmount = 50f;
	public float reboundSpeed = 30f;
	public GameObject m_gWildCommet1;
	public GameObject m_gWildCommet2;
	/// <summary>
	/// Eases toward spinSpeed every frame while spinning and is reset to 0 when the last reel
	/// stops, so each spin starts from rest.
	/// </summary>
	private float currSpinSpeed;
	private string[] m_sVideoLine;

	public class ReelInfo
	{
		public GameObject reel;
		public SlotInfo[] slots;
		public bool spinning;
		public float targetPosY;
	}

	public class SlotInfo
	{
		public int ID;
		public GameObject slot;
	}

	private bool spinning=false;
	private bool isSymbols = false;
	/// <summary>
	/// The current line's 1-based symbol positions, kept so ShowResult can switch their animations
	/// off before it shows the next line.
	/// </summary>
	private int [] tempSymbols;
	private int handCount = 0;
	private bool isfirsttime = true;


	/// <summary>
	/// Strip length of reel 0; reel i gets iconsPerReel + i * iconDiffPerReel icons, so with 10 and
	/// 5 reel 4 has 30.
	/// </summary>
	[Range(10, 30)]
	public int iconsPerReel;
	[Range(5, 10)]
	public int iconDiffPerReel;
	public Sprite[] Icons;

	public float spinSpeed = 10f;
	private float distInIcon = 140f;
	private ReelInfo[] reels;

	/// <summary>
	/// Fifteen-entry arrays for a 5 by 3 face; prevFaceIcons is row-major like slotsIndex, while
	/// faceIcons and faceSprites are reel-major (reel * 3 + k).
	/// </summary>
	private int[] prevFaceIcons, faceIcons, faceSprites;

	private bool iconsSet=false;

	public GameObject[] goReels;
	public GameObject pfSlotIcon;

	private bool flag=false;


	private void Awake()
	{
	 slotLogic= GameObject.FindWithTag ("GameController").GetComponent<SlotGameLogic> ();
		m_oSlotsResults = slotLogic.GetComponent<SlotsResults> ();
	}

	void Start()
    {
		ren = GetComponent <SpriteRenderer>();
		anim = GetComponent<Animator>();
		foreach (GameObject obj in go) {
			obj.SetActive (false);
		}
    }

    void Update()
	{
		// While spinning, each moving reel is pushed down past its target by reboundAmount at the
		// eased speed, and reaching that overshoot stops it.
		if (spinning) {
			currSpinSpeed = Mathf.Lerp (currSpinSpeed, spinSpeed, Time.deltaTime);
			for (int i = 0; i < reels.Length; i++) {
				if (reels [i].spinning) {
					RectTransform reelTransform = (RectTransform)reels [i].reel.transform;
					reelTransform.anchoredPosition = new Vector2 (reelTransform.anchoredPosition.x, Mathf.MoveTowards (reelTransform.anchoredPosition.y, (reels [i].targetPosY - reboundAmount), currSpinSpeed * Time.deltaTime));
					if (reelTransform.anchoredPosition.y <= (reels [i].targetPosY - reboundAmount)) {
						stopReel (i);
					}
				}
			}
		}

		// Stopped reels below their target are lerped back up, which gives the rebound; with
		// reboundSpeed 30 at 60 fps the gap halves each frame.
		for (int i = 0; i < reels.Length; i++) {
			if (!reels [i].spinning) {
				RectTransform reelTransform = (RectTransform)reels [i].reel.transform;
				if (reelTransform.anchoredPosition.y < reels [i].targetPosY) {
					reelTransform.anchoredPosition = new Vector2 (reelTransform.anchoredPosition.x, Mathf.Lerp (reelTransform.anchoredPosition.y, reels [i].targetPosY, reboundSpeed * Time.deltaTime));
				}
			}
		}

		// Raising isLinerun ends the ShowResult loop after its current wait and zeroes the delay;
		// key A raises it, and key B stops ShowResult outright.
		if (isLinerun) {
			runline = false;
			ltime = 0;
			isLinerun = false;

		}

		if (Input.GetKeyDown (KeyCode.A)) {
			isLinerun = true;
		}
		if (Input.GetKeyDown (KeyCode.B)) {
			StopBlinkLine ();
		}
	}
		
	void OnClick()
	{
		// A name such as "P3" splits into "" and "3", so go[2] is shown with the texture currently
		// on this renderer.
		string[] pieces = System.Text.RegularExpressions.Regex.Split(gameObject.name, "P");
		for (int i = 0; i < textures.Length; i++)
		{
			if (gameObject.GetComponent<Renderer>().material.mainTexture == textures[i])
			{
				foreach (GameObject obj in go) {
					obj.SetActive (false);
				}
				if (gameObject.name == "P" + pieces[1])
				{
					int index = int.Parse(pieces[1]) - 1;
					go[index].SetActive(true);
					go[index].GetComponent<Renderer>().material.mainTexture = textures[i];
				}
			}
		}
	}

	public void Play (string[] slotslist, double scatterwinamt, double winamt, string scatterstring,
		SFSArray wononlist, double dBalance,bool iswildthere)
	{
		// On the first call the current slotsIndex is saved as the previous faces before the
		// strips are rebuilt; GenerateNewReels itself saves slotsIndex only after building, for
		// use by the next build.
		if (isfirsttime) {
			StorePreviousFaceIcons ();
			GenerateNewReels ();
			isfirsttime = false;
		} else {
			GenerateNewReels ();
		}
		// The reels start moving here, while line cycling and the delayed totals are only
		// scheduled, so Play returns at once.
		spinReels ();
		ShowLineResult(scatterwinamt,winamt,scatterstring,wononlist,dBalance,iswildthere);
	}
		
	void spinReels()
	{
		spinning = true;
		for (int i = 0; i < reels.Length; i++) {
			reels [i].spinning = true;
		}
	}
		
	void stopReel(int i)
	{
		reels [i].spinning = false;
		// Only the last reel clears the shared flag, because each later reel has iconDiffPerReel
		// more icons to travel at the same speed and so lands last.
		if (i==reels.Length - 1) {
			currSpinSpeed = 0;
			spinning = false;
		}
	}

	void ShowLineResult(double scatterwinamt, double winamt,string scatterstring,
		SFSArray wononlist,double dBalance, bool iswildthere)
	{
				Debug.Log ("calling show lines");
				setWinAmt(winamt,dBalance,scatterwinamt);
				Debug.Log ("winon list"+wononlist);
				// Line cycling starts only for a non-empty list, which keeps the modulo in
				// ShowResult from dividing by zero.
				if (wononlist.Size () > 0) {
					runline = true;
					ltime = 2.5f;
					StartCoroutine ("ShowResult",wononlist);
				}
				startShowData ();
	}
		
	IEnumerator ShowResult(SFSArray resLines)
	{
		// i starts at -1 so the first pass shows entry 0, and the modulo then wraps; with 3 lines
		// it shows 0, 1, 2, 0 and so on until runline goes false.
		int len = resLines.Size ();
		int i = -1;
		while (runline) {
			i++;
			i %=  len;
			yield return new WaitForSeconds (ltime);
			if (isSymbols) {
				stopSymbols (tempSymbols);
			}
			ISFSObject res =  resLines.GetSFSObject (i);
			int line = res.GetInt("line");
			Debug.Log ("index: " + i + ", line result: " + line);
			slotLogic.resLine.sprite = slotLogic.lines [line-1].GetComponent<Image> ().sprite;
			Debug.Log ("line activated: " + slotLogic.resLine.sprite);

			slotLogic.resLine.enabled = true;
			double amt = res.GetDouble ("winamount");
			m_oSlotsResults.WinLine.text ="Won on Line " + line+" :"+ string.Format("{0:0.00}",amt);
			showSymbols (res.GetIntArray("lineindexes"));



		}
		StopBlinkLine ();
		slotLogic.resLine.enabled = false;
	}






	void showSymbols(int[] symbols)
	{
		tempSymbols = symbols;
		for (int i = 0; i<symbols.Length; i++) {
			Debug.Log ("symbols :" + symbols[i] + "bool :" + slotLogic.m_bPayTable);
			// Positions are 1-based, so 8 becomes face index 7, which is reel 2 in the middle row.
			animSlot (symbols[i]-1,true);
		}
		isSymbols = true;
	}

	void stopSymbols(int[] symbols)
	{
		for (int i = 0; i<symbols.Length; i++) {
			Debug.Log ("Stop symbols :" + symbols[i]);
			animSlot (symbols[i]-1,false);
		}
		isSymbols = false;
	}

	void setWinAmt(double win,double dbalance, double scat)
	{
		winAmt = win;
		dBalance = dbalance;
		scatterAmt = scat;
	}

	void startShowData()
	{
		StartCoroutine ("showData");

	}

	/// <summary>
	/// Waits 2.4 seconds, independently of the line cycle, then records the hand, shows the totals
	/// and clears IsGameInProgress.
	/// </summary>
	IEnumerator showData()
	{
		yield return new WaitForSeconds (2.4f);
		UpdateHistory ();
		if (winAmt > 1) {
			foreach (GameObject obj in slotLogic.lines) {
				obj.SetActive (false);
			}
		}
		slotLogic.m_gClearBetbutton.SetActive (true);
		if (scatterAmt >0) {
			slotLogic.scatterlabel.text = "Win on Scatter :" + string.Format ("{0:00.00}", scatterAmt);
		}
		slotLogic.lblHandId.text = slotLogic.HandId;
		// "00.00" pads the value to two integer digits, so 5.5 shows as "05.50".
		slotLogic.winLabel.text = String.Format ("{0:00.00}", winAmt);	
		slotLogic.balanceLabel.text= String.Format ("{0:00.00}", dBalance);
		Debug.Log ("real chips is :" + dBalance);
		slotLogic.IsGameInProgress = false;
	}

	public void UpdateHistory()
	{
		handCount = handCount + 1;
		List<string> m_sHistoryStatus = new List<string> ();
		string result="DEAL";
		m_sHistoryStatus.Add (handCount.ToString ());
		m_sHistoryStatus.Add (slotLogic.HandId);
		m_sHistoryStatus.Add (result);
		m_sHistoryStatus.Add (slotLogic.betLabel.text);
		// With a scatter win the entry joins both amounts, so a win of 12.5 and a scatter of 3
		// give "12.5+3".
		if (scatterAmt > 0) {
			m_sHistoryStatus.Add (Math.Round(winAmt,2)+"+"+scatterAmt);
		} else {
			m_sHistoryStatus.Add (Math.Round(winAmt, 2).ToString());
		}
		slotLogic.historyPanel.UpdateHistory (m_sHistoryStatus);
	}

	void StartBlink(string resline)
	{
		StartCoroutine ("BlinkResultLines",resline);
	}

	public void StopBlinkLine()
	{
		StopCoroutine("ShowResult");
	}

	void InitializedResult(string[] slot)
	{
		for (int i = 0; i < slot.Length; i++) {
			slot [i] = getResult (slot [i]).ToString();	
		}
	}

	/// <summary>
	/// "S" maps to _MB_SCATTER (9); any other string must be an integer, so "4" gives 4, and a
	/// non-numeric string makes int.Parse throw.
	/// </summary>
	public int getResult(string slotValue)
	{
		if(slotValue.Equals("S"))
		{
			return (int) UtilConstants._MB_SCATTER;
		}
		else
		{
			return int.Parse(slotValue);
		}
	}

	/// <summary>
	/// Scrolls the material's UV offset for time seconds, swapping mainTexture to textures[l] where
	/// l is the rounded Y offset, then settles on textures[no] with offset no + 1. With the default
	/// rate (1, 0) only X moves, so l stays 0 and textures[0] is shown until the end.
	/// </summary>
	IEnumerator FinalSpin(GameObject TestObj, int no, float time)
	{
		float timer = 0.0f;
		while (timer <= time)
		{

			changeInterval=0.33f;
			uvOffset += (uvAnimationRate * Time.deltaTime*m_fSpeed);
			if (TestObj.GetComponent<RawImage> ().enabled) {
				TestObj.GetComponent<RawImage> ().material.SetTextureOffset (texturename, uvOffset);
				float i = uvOffset.y;
				int l = int.Parse (Math.Round(i).ToString());
				// A rounded Y of 14 or more wraps the offset back to 0 instead of indexing
				// textures.
				if (l >= 14) {
					uvOffset.y = 0;
				} else {
					TestObj.GetComponent<RawImage> ().material.mainTexture = textures[l];
				}
				TestObj.GetComponent<RawImage> ().enabled = false;
				TestObj.GetComponent<RawImage> ().enabled = true;
			}
			timer += Time.deltaTime;
			yield return null;
		}
		TestObj.GetComponent<RawImage>().material.mainTexture = textures[no];
		changeInterval = 0;
		offset = no+1;
		TestObj.GetComponent<RawImage>().material.SetTextureOffset ("_MainTex",new Vector2(0.0f,offset));
		TestObj.GetComponent<RawImage> ().enabled = false;
		TestObj.GetComponent<RawImage> ().enabled = true;
	}

	/// <summary>
	/// Activates go after one second, then after another second puts sprite on go1 when go1 is
	/// given.
	/// </summary>
	IEnumerator StartWildAnimation(GameObject go, GameObject go1,Sprite sprite)
	{
		yield return new WaitForSeconds(1f);
		go.SetActive(true);
		yield return new WaitForSeconds(1);
		if (go1!=null) {
			go1.GetComponent<Image> ().sprite = sprite;
		}

	}

	public void PopulateReel()
	{

		faceIcons = new int[15];
		faceSprites = new int[15];
		prevFaceIcons = new int[15];

		distInIcon = GetDistInIcon ();
		for (int i = 0; i < slots.Length; i++) {
			RectTransform imgRect = slots [i].transform as RectTransform;
			// Each face object is placed by its row i / 5: row 0 at +distInIcon, row 1 at 0 and
			// row 2 at -distInIcon.
			int part = i / 5;
			if (part == 0) {
				imgRect.anchoredPosition = new Vector2 (imgRect.anchoredPosition.x, distInIcon);
			} else if (part == 1) {
				imgRect.anchoredPosition = new Vector2 (imgRect.anchoredPosition.x, 0);
			} else {
				imgRect.anchoredPosition = new Vector2 (imgRect.anchoredPosition.x, -distInIcon);
			}
			RawImage image = slots [i].GetComponent<RawImage> ();
			// Each image gets its own material copy, so texture offsets set on one face do not
			// move the others.
			image.material = Instantiate(slots [i].GetComponent<RawImage>().material);
			image.enabled = false;
		}

		spinSpeed = 3000;
		// iconsSet is still false at this point, so this first build fills every strip with random
		// icons; later builds use the previous and new faces.
		InitializeReels ();
		GenerateNewReels ();
		iconsSet = true;
	}


	private void GenerateNewReels()
	{
		RemovePreviousReels ();
		UpdateIconsPerReel ();
		StorePreviousFaceIcons ();
		PopulateFaceIcons ();
	}

	private void StorePreviousFaceIcons()
	{
		// Skipped until PopulateReel finishes; slotsIndex must hold no more than 15 entries to fit
		// prevFaceIcons.
		if (iconsSet) {
			for (int i = 0; i < slotLogic.slotsIndex.Length; i++) {
				prevFaceIcons [i] = slotLogic.slotsIndex [i];
			}
		}
	}

	private void RemovePreviousReels()
	{
		if (reels.Length == 0) {
			return;
		}
		foreach (ReelInfo reel in reels) {
			if (reel.slots != null) {
				for (int j = 0; j < reel.slots.Length; j++) {
					// DestroyImmediate removes the icons at once, so old children are gone before
					// new strips are parented to the same reel in this call chain.
					DestroyImmediate (reel.slots [j].slot);

				}
			}
		}
		// After the first removal this runs GenerateNewReels once more, which calls back in here;
		// alreadyGenerated stops that from repeating, and ClearSlots sets it back. The strips that
		// run makes are removed again, since the caller builds its own next.
		if (!alreadyGenerated) {
			alreadyGenerated = true;
			GenerateNewReels ();
			RemovePreviousReels ();
		}
	}
		

	private void InitializeReels()
	{
		

		// Fixed at five reels, one per goReels entry, so goReels needs at least five elements.
		reels = new ReelInfo[5];
		for (int i = 0; i < reels.Length; i++) {
			reels [i] = new ReelInfo ();
			Debug.Log ("goReels[" + i + "]: " + goReels [i]);
			reels [i].reel = goReels [i];
		}
	}

	private void UpdateIconsPerReel()
	{
		for (int i = 0; i < reels.Length; i++) {
			int totalIcons = iconsPerReel + (i * iconDiffPerReel);
			reels [i].slots = new SlotInfo[totalIcons];
			for (int j = 0; j < totalIcons; j++) {
				reels [i].slots [j] = new SlotInfo ();
				GameObject iconObj = Instantiate (pfSlotIcon, Vector3.zero, Quaternion.identity);
				iconObj.transform.SetParent (reels [i].reel.transform);
				iconObj.transform.localScale = Vector3.one;
				iconObj.name = "Slot " + j;
				iconObj.transform.localPosition = new Vector3 (reels [i].reel.transform.localPosition.x, j * distInIcon,
					reels [i].reel.transform.localPosition.z);
				reels [i].slots [j].slot = iconObj;
				if (!iconsSet) {
					int randIndex = UnityEngine.Random.Range (0,Icons.Length);
					reels [i].slots [j].ID = randIndex;
				} else {
					// The bottom three icons take prevFaceIcons and are in view at the start
					// position, with j 0, 1, 2 taking rows 2, 1, 0. The top three take slotsIndex
					// and are in view at the target, with j = totalIcons - 1 taking row 0.
					if (j < 3) {
						reels [i].slots [j].ID = prevFaceIcons [i + (5 * (2 - j))];
						flag = true;
					} else if (j >= (totalIcons - 3)) {
						reels [i].slots [j].ID = slotLogic.slotsIndex [i + (5 * ((totalIcons - 1) - j))];
					} else {
						// When the middle row's first or last reel (indexes 5 and 9) holds a
						// scatter, the filler icons exclude the scatter symbol.
						if (slotLogic.slotsIndex [5] == (int)UtilConstants._MB_SCATTER
						    || slotLogic.slotsIndex [9] == (int)UtilConstants._MB_SCATTER) {
							reels [i].slots [j].ID = GetRandomNumber (0, Icons.Length, (int)UtilConstants._MB_SCATTER);
							flag = true;
						} else {
							int randIndex = UnityEngine.Random.Range (0,Icons.Length);
							reels [i].slots [j].ID = randIndex;
						}
					}
				}
				Debug.Log("icondif:"+iconDiffPerReel+" iconperreel:"+iconsPerReel+" reel length: "+reels.Length+"reels count slots:"+reels[i].slots.Length);
				Debug.Log ("count :i is :" + i+ ":" + j);
				// If the ID does not index Icons, the exception is logged and the icon keeps the
				// prefab's sprite.
				try{
				reels [i].slots [j].slot.GetComponent<Image> ().sprite = Icons [reels [i].slots [j].ID];

				}catch(Exception){
					Debug.Log("came");
				}
			}

			RectTransform reelTransform = (RectTransform)reels [i].reel.transform;
			// Starting at -distInIcon puts icon 1 in the middle row, and the target (totalIcons -
			// 2) * -distInIcon puts icon totalIcons - 2 there; with 20 icons and a spacing of 140
			// the target is -2520.
			reelTransform.anchoredPosition = new Vector2 (reelTransform.anchoredPosition.x, -distInIcon);
			reels [i].targetPosY = ((totalIcons - 2) * -distInIcon);
		}
	}

	/// <summary>
	/// Draws again until the value differs from exception, so Range(0, 14) with 9 excluded never
	/// returns 9.
	/// </summary>
	int GetRandomNumber(int min, int maxExcluded, int exception)
	{
		int randomIndex = UnityEngine.Random.Range (min, maxExcluded);
		if (randomIndex == exception) {
			randomIndex = GetRandomNumber (min, maxExcluded, exception);
		}
		return randomIndex;
	}

	private void PopulateFaceIcons()
	{
		for (int i = 0; i < reels.Length; i++) {
			int totalIcons = iconsPerReel + (i * iconDiffPerReel);
			// k = 0, 1 and 2 read the top, middle and bottom icons, which end at +distInIcon, 0
			// and -distInIcon.
			faceIcons [i * 3] = reels [i].slots [totalIcons - 1].ID;
			faceSprites [i * 3] = totalIcons - 1;
			faceIcons [(i * 3) + 1] = reels [i].slots [totalIcons - 2].ID;
			faceSprites [(i * 3) + 1] = totalIcons - 2;
			faceIcons [(i * 3) + 2] = reels [i].slots [totalIcons - 3].ID;
			faceSprites [(i * 3) + 2] = totalIcons - 3;
		}
	} 



	/// <summary>
	/// Maps a 0-based face index to its strip object: index % 5 picks the reel, and index / 5 picks
	/// the row counted down from the strip's last icon. Index 7 with iconsPerReel 10 and
	/// iconDiffPerReel 5 gives reel 2, 20 icons and inSlot 18.
	/// </summary>
	GameObject GetSlot(int index)
	{
		int count = index % 5;
		int totalIcons = iconsPerReel + (count * iconDiffPerReel);
		int inSlot = (totalIcons - 1) - (index / 5);
		Debug.Log ("count - " + count + ", totalIcons: " + totalIcons + ", iSLot: " + inSlot);
		return reels [count].slots [inSlot].slot;
	}

	/// <summary>
	/// Uses the same mapping as GetSlot, then switches the Image and Animator on a child named
	/// "Image" on or off together.
	/// </summary>
	void animSlot(int index,bool flag)
	{
		int count = index % 5;
		int totalIcons = iconsPerReel + (count * iconDiffPerReel);
		int inSlot = (totalIcons - 1) - (index / 5);
		Debug.Log ("count - " + count + ", totalIcons: " + totalIcons + ", iSLot: " + inSlot);
		var go1 = reels [count].slots [inSlot].slot.GetComponentInChildren<Transform> ().Find ("Image").gameObject;
		var anim = go1.GetComponent<Animator>();
		var rend = go1.GetComponent<Image> ();

		if (flag) {
			rend.enabled = flag;
			anim.enabled = flag;
		} else {
			rend.enabled = flag;
			anim.enabled = flag;
		}
	}

	/// <summary>
	/// Resetting alreadyGenerated after the removal lets the next RemovePreviousReels run its extra
	/// pass again.
	/// </summary>
	public void ClearSlots()
	{
		RemovePreviousReels ();
		alreadyGenerated = false;
	}

	bool alreadyGenerated = false;

	/// <summary>
	/// Picks the icon spacing from the camera aspect: 1920 by 1080 (about 1.78) gives 125, and 1024
	/// by 768 (about 1.33) gives 140.
	/// </summary>
	float GetDistInIcon()
	{
		if (Camera.main.aspect >= 1.7) {
			//16 : 9
			Debug.Log ("16:9");
			return 125;
		} else if (Camera.main.aspect >= 1.5) {
			//3 : 2
			Debug.Log ("3:2");
			return 135;
		} else {
			//4 : 3
			Debug.Log ("4:3");
			return 140;
		}
	}

}
