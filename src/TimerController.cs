/*
 * Drives the round countdown label from the game manager's timer value Tot: values up to 40 mean
 * the betting countdown, and larger values mean the round has not started yet. The manager pushes
 * values through two subscribed events. TimerCountUpdate either starts the one-second count-up
 * coroutine or hands off to a delay. TimerStart waits out the delay, requests fresh time with
 * getTime, and waits for canUpdateTimer before restarting the count. The count-up locks betting at
 * fixed ticks and resets round flags once it passes 40.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TimerController : MonoBehaviour
{
    //when game started tot is 40

    [SerializeField] TextMeshProUGUI countTxt;

    float previousTot;

    float outOFocusTime;

    Coroutine countUpCoroutine;

    bool firstOccuremce = true;
    bool isShown = false;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable stops the handlers from firing on a disabled
    /// object; both steps need the manager's Instance to exist.
    /// </summary>
    private void OnEnable()
    {
        AndharBaharGameManager.Instance.timerSubScription += TimerCountUpdate;
        AndharBaharGameManager.Instance.DelayTimerSubScription += TimerStartDelay;

    }

    private void OnDisable()
    {
        AndharBaharGameManager.Instance.timerSubScription -= TimerCountUpdate;
        AndharBaharGameManager.Instance.DelayTimerSubScription -= TimerStartDelay;
    }

    /// <summary>
    /// Unity passes true when the app pauses, so the pause moment is recorded then; on resume, a
    /// running countdown is stopped and restarted from a Tot requested through getTime rather than
    /// from its stale value.
    /// </summary>
    private void OnApplicationPause(bool focus)
    {
        if (focus)
        {
            outOFocusTime = Time.realtimeSinceStartup;
        }
        else if (countUpCoroutine != null)
        {
            StopCoroutine(countUpCoroutine);
            countUpCoroutine = null;
            AndharBaharGameManager.Instance.canUpdateTimer = false;
            AndharBaharGameManager.Instance.getTime();
            StartCoroutine(UpateTimerOnFocus(Time.realtimeSinceStartup - outOFocusTime));
        }
    }

    IEnumerator UpateTimerOnFocus(float elapsedTime)
    {
        // canUpdateTimer was cleared before getTime was called, so the countdown resumes only
        // after it is set again.
        yield return new WaitUntil(() => AndharBaharGameManager.Instance.canUpdateTimer == true);

        Debug.Log("ABTOT" + AndharBaharGameManager.Instance.Tot);

        TimerCountUpdate(AndharBaharGameManager.Instance.Tot);
    }

    void TimerStartDelay(float timerValue)
    {
        // Delays arrive in milliseconds and are converted to seconds for WaitForSecondsRealtime.
        StartCoroutine(TimerStart(timerValue/1000));
    }

    IEnumerator TimerStart(float timerValue)
    {
        
        Debug.Log("timerValue is" + timerValue);

        // The label stays blank and interaction stays off for the whole delay.
        countTxt.text = "";

        AndharBaharGameManager.Instance.canUpdateTimer = false;

        AndharBaharGameManager.Instance.TurnInteractionOnandOff(false);

        yield return new WaitForSecondsRealtime(timerValue);
        AndharBaharGameManager.Instance.getTime();
        AndharBaharGameManager.Instance.TurnInteractionOnandOff(true);

        yield return new WaitUntil(() => AndharBaharGameManager.Instance.canUpdateTimer == true);


        var timer = AndharBaharGameManager.Instance.Tot;

        Debug.Log("getTime1" + timer);


        countTxt.color = Color.white;
        Debug.Log("getTime2" + timer);

        AndharBaharGameManager.Instance.ClearAllCards();
        TimerCountUpdate(timer);
    }

    void TimerCountUpdate(float timerValue)
    {

        if (timerValue > 40)
        {

            AndharBaharGameManager.Instance.TurnInteractionOnandOff(false);

            // The delay shrinks by 1000 ms for each unit Tot is above 40; e.g. Tot 42 gives (4200
            // - 4000) * 10 = 2000, so the wait is delayAtStartCount minus 2000 ms.
            TimerStartDelay(AndharBaharGameManager.delayAtStartCount - ((timerValue*100) - 4000)*10);
            previousTot = timerValue;
        }
        else
        {
            Debug.Log("timer value" + timerValue);

            // The handle is kept so that resuming from a pause can stop this coroutine.
            countUpCoroutine = StartCoroutine(TimerCountUp(timerValue));
            previousTot = timerValue;
        }
    }

    IEnumerator TimerCountUp(float timeValue)
    {


        while (timeValue <= 40)
        {
            // These float equality checks only match when the start value is whole, since it
            // advances in steps of 1.
            if (timeValue == 1)
            {
                if (AndharBaharGameManager.Instance.handPlayed)
                {
                    Debug.Log("did it entered here");
                    AndharBaharGameManager.Instance.RaycastBlocker.SetActive(false);
                }
            }
            if (timeValue == 1 || timeValue < 40)
            {
                AndharBaharGameManager.Instance.ClearAllCards();
                UiManager.Instance.SetWinAmount("");
            }

            // Shows the seconds left; e.g. Tot 25 shows 15, and the label reaches 0 when the value
            // hits 40.
            float timeValueCalculated = Mathf.Abs(timeValue - 40);

            countTxt.text = timeValueCalculated.ToString();
            timeValue += 1;

            if (timeValue == 34 || timeValue == 35)
            {
                AndharBaharGameManager.Instance.isStarted = false;
            }

            yield return new WaitForSecondsRealtime(1f);
            // Tick 36 is the cut-off: action buttons are disabled, the raycast blocker covers the
            // table, bet details may be sent and the history window is closed.
            if(timeValue == 36)
            {
                AndharBaharGameManager.Instance.checkIfActiveOrNot();

                UiManager.Instance.EnableDisableBtn(false, Buttons.Rebet);
                UiManager.Instance.EnableDisableBtn(false, Buttons.Clear);
                UiManager.Instance.EnableDisableBtn(false, Buttons.History);
                UiManager.Instance.EnableDisableBtn(false, Buttons.Exit);

                //stopping bets, so closing the raycast blocker
                AndharBaharGameManager.Instance.RaycastBlocker.SetActive(true);

                AndharBaharGameManager.Instance.canSendBetDetails = true;

                if (AndharBaharGameManager.Instance.IsWindowOpened)
                {
                    AndharBaharGameManager.Instance.TurnHistoyWindowOn(false);
                }

            }

            if (timeValue > 36f && timeValue <= 40)
            {
                AndharBaharGameManager.Instance.RaycastBlocker.SetActive(true);


                Debug.Log(System.Reflection.MethodInfo.GetCurrentMethod().Name + "was called first");
                // firstOccuremce limits the alert to once per round and is reset after 40; isShown
                // is never cleared in this class, so interaction is switched off here only on the
                // first such tick.
                if (firstOccuremce)
                {
                    AndharBaharGameManager.Instance.ShowAlert("Betting Time is over, Please wait", true, 1);
                    firstOccuremce = false;
                }

                if (!isShown)
                {
                    AndharBaharGameManager.Instance.TurnInteractionOnandOff(false);
                }

                countTxt.color = Color.red;

                isShown = true;
            }

            // This last pass, after 0 was shown, ends the round: the label is cleared, isStarted
            // is reset and the alert is re-armed before the loop exits.
            if (timeValue > 40)
            {
                AndharBaharGameManager.Instance.RaycastBlocker.SetActive(true);
                countTxt.text = "";
                if (AndharBaharGameManager.Instance.BisRebet && AndharBaharGameManager.Instance.isCleared)
                {
                    AndharBaharGameManager.Instance.DisableRebetFlag(false);
                }
                AndharBaharGameManager.Instance.isStarted = false;

                firstOccuremce = true;
                Debug.Log("it switched isStarted to false");
            }
        }
        // Cleared so OnApplicationPause sees no running countdown.
        countUpCoroutine = null;
    }
}
