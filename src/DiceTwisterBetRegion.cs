/*
 * Clickable bet spot on the Dice Twister table. It registers itself with the game logic when it
 * wakes, opens a highlight and tooltip on hover, passes right clicks to the base class, and shows
 * its payout multiplier.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Requests;
using Sfs2X.Core;

using UnityEngine.UI;
using Sfs2X.Entities.Data;
using UnityEngine.EventSystems;

public class DiceTwisterBetRegion : BetRegion, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {

  

	
	/// <summary>
	/// The numeric values are the bet-type ids the game logic passes to GetBetRegion and
	/// SetBetDetails.
	/// </summary>
	public enum BetType{
		NONE = -1,
		STRAIGHT = 1,
		HI_MID_LOW = 2,
		EVEN_ODD = 3,
		TOTAL = 4


	};




	public   BetType betType= BetType.NONE;

	public Text LblPayout;
	public GameObject moImage;



	protected override void Awake () {
		base.Awake();

		// Registers with the enum value as the type, the object name as the position and the enum
		// name as a label, so the object name must be unique within a type.
		CreateBetInfo((int)betType,this.transform.name,betType.ToString());

	}

   


	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Right) {
			OnRightClick();

		}
	}




 	 public void OnPointerEnter(PointerEventData eventData)
	{
		moImage.SetActive (true);
		callTooltip ((int)betType, this.transform.name,this.transform.position);


	}

	public void OnPointerExit(PointerEventData eventData)
	{
		gameLogic.hideToolTip ();
		moImage.SetActive (false);
		// Clears the UI selection so the button does not stay in its selected tint after the
		// pointer leaves.
		EventSystem.current.SetSelectedGameObject(null);

	}

	public override void SetPayoutDetail(double payout) {
		this.betInfo.payout = payout;
		if (LblPayout != null) {
			// For example, a payout of 3 shows "PAY x3".
			LblPayout.text = "PAY x" + payout.ToString();
		}
	}
}
