/*
 * Runs one reel of the result plane. Its first child is a column of Image or Text entries moved by
 * a Rigidbody2D, and being kinematic means the reel is stopped. SetTarget writes the wanted result
 * into grandchild 0 and turns physics on. When the column hits an object tagged "Finish",
 * ResetSlot freezes it, copies that result into the last grandchild, moves the column back to its
 * saved position and calls RBGameLogic.OnSlotResult.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RBSlotScript : MonoBehaviour
{
    [SerializeField] private RBGameLogic _gameLogic;
    private GameObject child;
    private Vector3 initialPosition;
    private int Grandchildrens;
    private Transform _firstObject;
    private Transform _lastObject;
    private bool _isImage;
    private Text firstText;
    private Text lastText;
    private Text bonusHighLText;
    public bool gravityStopped;
    private bool isbonusanim;
    public bool bonusSlotList = false;

    void Start()
    {

        if (!child)
        {
            child = transform.GetChild(0).gameObject;
        }

        // gravityStopped mirrors the body's initial kinematic flag, so a reel that starts
        // kinematic counts as stopped and therefore playable.
        gravityStopped = child.GetComponent<Rigidbody2D>().isKinematic;
        initialPosition = child.GetComponent<RectTransform>().localPosition;
        Grandchildrens = child.transform.childCount;
        // This has to run after Grandchildrens is set, because the shuffle loop uses it.
        ShuffleChildImages();


        if (bonusHighLText)
        {
            bonusHighLText.enabled = false;
        }
        if (!_firstObject)
        {
            _firstObject = child.transform.GetChild(Grandchildrens - 1);
        }

        // Last Object is first one
        if (!_lastObject)
        {
            _lastObject = child.transform.GetChild(0);
        }

        // Decides whether SetTarget and SwapImages work on Image.sprite or Text.text; only
        // _firstObject is checked, so the column is treated as one kind throughout.
        _isImage = _firstObject.GetComponent<Image>() != null;
    }

 
    private void ResetPosition()
    {
        child.GetComponent<RectTransform>().localPosition = initialPosition;
    }

    private void ShuffleChildImages()
    {
        // Only the middle entries get random numbers, leaving the first and last, which carry the
        // result. Random.Range with ints excludes its upper bound, so 10 grandchildren give values
        // 1 to 9.
        for (int i = 1; i < Grandchildrens - 1; i++)
        {
            Text textObj = child.transform.GetChild(i).GetComponent<Text>();
            if(textObj != null)
            {
                textObj.text = Random.Range(1,Grandchildrens).ToString();
            }
        }
    }

    private void SwapImages()
    {
        if (_isImage)
        {
            // This copies in one direction only: the result in _lastObject overwrites
            // _firstObject, so both ends then hold it.
            _firstObject.GetComponent<Image>().sprite = _lastObject.GetComponent<Image>().sprite;
        }
        else
        {
            _firstObject.GetComponent<Text>().text = _lastObject.GetComponent<Text>().text;
        }
    }

    private void SlotGravity(bool isBool)
    {
        child.GetComponent<Rigidbody2D>().isKinematic = isBool;

        if (isBool)
        {
            gravityStopped = true;
        }
        else
        {
            gravityStopped = false;
            isbonusanim = false;
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // ResetSlot runs first, so SlotGravity() already returns true when OnSlotResult is called.
        if (coll.gameObject.tag == "Finish")
        {
            ResetSlot();
            _gameLogic.OnSlotResult();
        }
    }

    public void ResetSlot()
    {
        SlotGravity(true);
        SwapImages();
        ResetPosition();
    }

    public void SetTarget(string str, Sprite sprite)
    {
        if (_isImage)
        {
            _lastObject.GetComponent<Image>().sprite = sprite;
        }
        else
        {
            _lastObject.GetComponent<Text>().text = str;
        }

        PlaySlot();
    }

    public bool SlotGravity()
    {
        return gravityStopped;
    }

    private void PlaySlot()
    {
        if (bonusSlotList)
            StopAnimatingBonusSlot();


        // The position is re-read at launch, so ResetPosition returns the column to where this
        // spin started.
        initialPosition = child.GetComponent<RectTransform>().localPosition;
        SlotGravity(false);
    }

    public void StartAnimatingBonusSlot()
    {
        StartCoroutine(HighlightBonusSlot());
    }

    public void StopAnimatingBonusSlot()
    {
        isbonusanim = false;
        StopCoroutine(HighlightBonusSlot());
        if (bonusHighLText)
            bonusHighLText.enabled = false;
    }

    IEnumerator HighlightBonusSlot()
    {
        float timer = 0f;

        timer += Time.deltaTime;

        // Blinks the highlight text, 0.4 s on and 0.4 s off, for as long as isbonusanim stays
        // true. The flag is checked once per full cycle, and timer only exceeds zero if the first
        // frame's deltaTime is positive.
        while (timer > 0 && isbonusanim){
            bonusHighLText.enabled = true;
            yield return new WaitForSeconds(0.4f);
            bonusHighLText.enabled = false;
            yield return new WaitForSeconds(0.4f);
        } 
    }
}
