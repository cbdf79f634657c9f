/*
 * Abstract base for bingo scene managers. It holds the server connection references, bet arrays
 * and bet totals that derived classes share. It also declares the betting, server-response and
 * animation hooks that each derived class must provide.
 */
using System;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Animations;
using UnityEngine.UI;
using TMPro;

public abstract class BingoGameManager : MonoBehaviour
{
    protected NetworkManager networkManager;
    protected Sfs2X.SmartFox sfxServer;
    /// <summary>
    /// These two fields hold key strings, not values; the numeric bet is kept in betAmt.
    /// </summary>
    protected String betAmount = "betamount";
    protected String bettype = "bettype";
    protected SFSArray allBets;
    protected SFSArray cloneArray;
    protected double betAmt = 0.0;
    protected double totalBet;
    protected double maxTotalBetLimit;

    // Texts
    public Text totalBetLabel;


    //Voids that will used in derived classes
    public abstract double BetAmt();

    public abstract void AddSFSBetObject(int _betType, double betAmt);

    protected abstract void Start();

    protected abstract void OnGameMoveResponse(BaseEvent evt);

    protected abstract void SendBetDetails();

    public abstract void PlayAnimation();
}
