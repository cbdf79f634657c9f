/*
 * Abstract base for a chip-betting table on a SmartFox connection. Subclasses supply the getters,
 * the server move handler, bet sending, table clearing and the wheel start and stop checks. This
 * base only holds the state they share: bets in allBets and allBetsInfo, running totals, the limit
 * flags, and the key strings for each bet entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public abstract class NERGameManagerMiniTimer : MonoBehaviour
{
    protected NetworkManager networkManager;
    protected SmartFox sfxServer;
    protected SFSArray allBets;

    protected double betAmt;
    protected double totalBet;
    protected double maxTotalBetLimit;
    protected double prevBetTotal;
    public Text totalBetLabel;
    public Button[] betChips;
    protected int lastBetChip = 0;

    public List<Sprite> SpriteChips;

    protected List<betInfo> allBetsInfo;
    public Transform chipPlacedPrefab;

    protected bool bIsWheelRotating;
    protected bool bIsTableMaxBetLimit;

    /// <summary>
    /// These key names are shared by every subclass, so changing one changes the key that all of
    /// them use.
    /// </summary>
    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";
    protected string maxbetlimit = "maxbetlimit";
    public Vector3 ChipScale = Vector3.one;

    /// <summary>
    /// Links one table spot to the chip Transforms stacked on it, its Collider and its maximum bet.
    /// </summary>
    public class betInfo
    {
        public List<Transform> chipsPlaced = new List<Transform>();
        public Collider betCollider;
        public int maxBet;

        public betInfo(List<Transform> _transform, Collider _collider, int _maxbet)
        {
            // Keeps the caller's list object in place of the empty list from the field
            // initializer, so later edits through either reference affect both.
            chipsPlaced = _transform;
            betCollider = _collider;
            maxBet = _maxbet;
        }

        public betInfo(Transform _transform, Collider _collider, int _maxbet)
        {
            // Keeps the initializer's fresh list and seeds it with the single chip.
            chipsPlaced.Add(_transform);
            betCollider = _collider;
            maxBet = _maxbet;
        }
    }

    #region gettersSetters
    public abstract double BetAmt();
    public abstract bool BIsWheelRotating();
    public abstract bool BIsTableMaxBetLimit();
    #endregion

    protected abstract void Start();
    protected abstract void OnGameMoveResponse(BaseEvent evt);
    public abstract void SendBetDetails();
    protected abstract void ClearAllBetOnTable();
    /// <summary>
    /// The two overloads take either raw spot data with minimum and maximum bets, or a whole
    /// NERAllBetsMiniTimer region.
    /// </summary>
    public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);
    public abstract void StartWheelRotation();
    public abstract void CheckIfWheelHasStop();
    public abstract void AddSFSBetObject(NERAllBetsMiniTimer betRegion);
}
