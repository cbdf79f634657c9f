/*
 * Sits on each result pocket, which is named by its number, and uses trigger events to settle the
 * ball and stop the reels in order. When the slowed ball touches the target pocket, it is parented
 * there, the first result is reported and the base wheel is told to stop. After the base wheel
 * stops, a Reel2-tagged trigger snaps reel 2 into line and a Reel3-tagged trigger then snaps reel
 * 3. Each of these steps reports results, and the last one highlights the winning number.
 */
using UnityEngine;

public class TW_CollisionForce : MonoBehaviour
{
    TW_BallSpinManager BallManager;
    TW_WheelRotationReel2 reel2;
    TW_WheelRotation reel3;

    float twoObjDistance;
    float twoObjDistance1;
    /// <summary>
    /// Angle offsets for each trigger event, indexed 0 for enter, 1 for stay and 2 for exit.
    /// </summary>
    float[] wheelAdjust = new float[] {7.3f,6.5f,-7.3f };
    float[] wheelAdjust1 = new float[] {7.8f,6.5f,-7.8f};
    public GameObject testGo;


    void Start()
    {

        BallManager = TW_BallSpinManager.Instance;
        reel2 = TW_WheelRotationReel2.Instance;
        reel3 = TW_WheelRotation.Instance;
    }

    void Update()
    {
    }

    private void OnTriggerStay(Collider other)
    {

        // Matches only the ball, only in the pocket named after numberToStop, and only once ball
        // speed is below 1.1.
        if (other.tag == Constraints.PlayerBallTag && BallManager.numberToStop.ToString() == this.transform.name && BallManager.ballSpeed < 1.1f)
        {
            BallManager.isBallMovementStoped = false;

            other.transform.parent = this.transform;
            // Places the ball on the pocket's first child, so every pocket needs at least one
            // child.
            other.transform.position = this.transform.GetChild(0).position;

            if (!(reel2.isReel2Stop))
            {
                TW_CloseCam.Instance.SetCamPosition(this.transform.position);
            }

            // Runs once per round, because bHasBallCollider is set to true at the end of this
            // block.
            if (!(TW_BaseRotation.Instance.bHasBallCollider))
            {
                BallManager.ballRB.freezeRotation = true;
                BallManager.GetResults(BallManager.numberToStop);
            }
            if (!(reel2.isReel2Stop) && (TW_BaseRotation.Instance.bIsWheelStop) && !(reel2.isReel2ReadytoStop))
            {
                twoObjDistance1 = Vector3.Distance(this.gameObject.transform.position, reel2.innerWheel.GetChild(reel2.numberToStop).transform.position);
                // The sign of the cross product's y tells which side of this pocket the reel 2
                // target is on. Reel 2 is marked ready when the target is over 10 units away on
                // the negative side, or when it lies at positive local x.
                int dirN2 = Vector3.Cross(this.gameObject.transform.position, reel2.innerWheel.GetChild(reel2.numberToStop).transform.position).y < 0 ? -1 : 1;
                if (twoObjDistance1 > 10f && dirN2 == -1)
                {
                    reel2.isReel2ReadytoStop = true;
                }

                var localpos = this.transform.InverseTransformPoint(reel2.innerWheel.GetChild(reel2.numberToStop).transform.position);
                var distance = Vector3.Distance(this.gameObject.GetComponent<BoxCollider>().bounds.center, reel2.innerWheel.GetChild(reel2.numberToStop).GetComponent<BoxCollider>().bounds.center);

                if (localpos.x > 0)
                {
                    reel2.isReel2ReadytoStop = true;
                }
            }
            // Reel 3 becomes ready only after reel 2 has stopped and reel 3's target is more than
            // 8 units away.
            if (reel2.isReel2Stop && !(reel3.isReel3ReadytoStop))
            {

                twoObjDistance = Vector3.Distance(this.gameObject.transform.position, reel3.innerWheel.GetChild(reel3.numberToStop).transform.position);
                if (twoObjDistance > 8.0f)
                {
                    reel3.isReel3ReadytoStop = true;
                }
            }

            // Ends the base wheel's Rotate loop and starts its final slow-down.
            TW_BaseRotation.Instance.bHasBallCollider = true;
        }
        // Runs on every stay event for any collider, so reel triggers passing through also reach
        // CommonCollider.
        CommonCollider(other, wheelAdjust[1], wheelAdjust1[1]);
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.tag == Constraints.PlayerBallTag && BallManager.numberToStop.ToString() == this.transform.name && BallManager.ballSpeed < 1.1f)
        {
            BallManager.isBallMovementStoped = false;

            other.transform.parent = this.transform;
            other.transform.position = this.transform.GetChild(0).position;
        }
        CommonCollider(other, wheelAdjust[0], wheelAdjust1[0]);
    }

    private void OnTriggerExit(Collider other)
    {
        CommonCollider(other, wheelAdjust[2], wheelAdjust1[2]);
    }

    /// <summary>
    /// Lines a reel's target number up with the ball. The indices of the ball number and of the
    /// reel's target are looked up in reel2.StoreWheelNum. The reel angle becomes the base wheel
    /// angle plus StoreWheelPos at the index gap when the ball's index is larger, and minus it
    /// otherwise. For example, indices 5 and 2 give plus StoreWheelPos[3], while 2 and 5 give minus
    /// StoreWheelPos[3].
    /// </summary>
    private void CommonCollider(Collider other, float val, float val1)
    {
        if (!(reel2.isReel2Stop) && (TW_BaseRotation.Instance.bIsWheelStop) && other.tag == Constraints.Reel2Tag)
        {
            reel2.transform.localEulerAngles = new Vector3(reel2.transform.localEulerAngles.x, reel2.transform.localEulerAngles.y + val, reel2.transform.localEulerAngles.z);
            int curr = -1;
            int next = -1;
            int diff = -1;
            float position = 0;

            for (int i = 0; i < reel2.StoreWheelNum.Length; i++)
            {
                if (reel2.StoreWheelNum[i] == BallManager.numberToStop)
                {
                    curr = i;
                }
                if (reel2.StoreWheelNum[i] == reel2.numberToStop)
                {
                    next = i;
                }

            }
            diff = curr - next;
            if (diff > 0)
            {
                position = TW_BaseRotation.Instance.transform.localEulerAngles.y + reel2.StoreWheelPos[diff];
            }
            else
            {
                diff = Mathf.Abs(diff);
                position = TW_BaseRotation.Instance.transform.localEulerAngles.y - reel2.StoreWheelPos[diff];
            }


            reel2.transform.localEulerAngles = new Vector3(reel2.transform.localEulerAngles.x, position, reel2.transform.localEulerAngles.z);

            BallManager.GetResults(BallManager.numberToStop, reel2.numberToStop);

            // Keeps this block from running again and opens the reel 3 block below.
            reel2.isReel2Stop = true;

        }
        if (!(reel3.isReel3Stop) && reel2.isReel2Stop && other.tag == Constraints.Reel3Tag && reel3.isReel3ReadytoStop)
        {

            reel3.transform.localEulerAngles = new Vector3(reel3.transform.localEulerAngles.x, reel3.transform.localEulerAngles.y + val1, reel3.transform.localEulerAngles.z);
            int curr = -1;
            int next = -1;
            int diff = -1;
            float position = 0;
            for (int i = 0; i < reel2.StoreWheelNum.Length; i++)
            {
                if (reel2.StoreWheelNum[i] == BallManager.numberToStop)
                {
                    curr = i;
                }
                if (reel2.StoreWheelNum[i] == reel3.numberToStop)
                {
                    next = i;
                }
            }
            diff = curr - next;
            if (diff > 0)
            {
                position = TW_BaseRotation.Instance.transform.localEulerAngles.y + reel2.StoreWheelPos[diff];
            }
            else
            {
                diff = Mathf.Abs(diff);
                position = TW_BaseRotation.Instance.transform.localEulerAngles.y - reel2.StoreWheelPos[diff];
            }



            reel3.transform.localEulerAngles = new Vector3(reel3.transform.localEulerAngles.x, position, reel3.transform.localEulerAngles.z);

            // Passing a reel 3 value lets the game logic check whether the round has finished.
            BallManager.GetResults(BallManager.numberToStop, reel2.numberToStop, reel3.numberToStop);
            // childshowHilightWheel is indexed by the result number, so it needs an entry for
            // every number that can win.
            BallManager.childshowHilightWheel[BallManager.numberToStop].SetActive(true);

            reel3.isReel3Stop = true;
        }
    }
}
