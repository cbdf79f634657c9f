/*
 * Tracks which entry in BetChips is selected. SetChipIndex must run before SelectedChip. A new
 * selection raises the static onSelectedChip event, disables the chosen button and re-enables the
 * previous one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChipsController : MonoBehaviour, IPointerEnterHandler
{
	[SerializeField]
	private Transform[] BetChips;

	/// <summary>
	/// The value -1 means no chip has been selected yet.
	/// </summary>
	private int lastSelectedChip = -1;

	private int chipsIndex;

	private bool isSelected;

	public delegate void OnSelectedChip(GameObject gameObject);

	public static event OnSelectedChip onSelectedChip;

	// Start is called before the first frame update
	void Start()
	{

	}

	public void SelectedChip(GameObject go)
	{
		// Choosing the chip that is already selected does nothing.
		if (lastSelectedChip != this.chipsIndex)
		{
			onSelectedChip?.Invoke(go);

			BetChips[this.chipsIndex].GetComponent<Button>().interactable = false;
			if (lastSelectedChip != -1)
			{
				BetChips[lastSelectedChip].GetComponent<Button>().interactable = true;
			}
			lastSelectedChip = chipsIndex;
			isSelected = true;
		}
	}

	public void SetChipIndex(int index)
	{
		chipsIndex = index;
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
	}
}
