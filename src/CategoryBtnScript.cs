/*
 * A category button in the lobby; SetLobby must run before a click.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryBtnScript : MonoBehaviour {

	LobbyScript lobby;
	CategoryInfo category;

	public void SetLobby(LobbyScript script, CategoryInfo cat){
		lobby = script;
		category = cat;
	}

	/// <summary>
	/// Clears the other selections, sets the scroll bar to 1, highlights this button, records the
	/// category on NetworkManager and builds that category's game menu.
	/// </summary>
	public void CategoryBtnClicked(){
		lobby.ResetCategorySelection();
		lobby._ScrollBar.value = 1;
		if (GetComponent<Image>().enabled == false)
		GetComponent<Image>().enabled = true;
		
		FindObjectOfType<NetworkManager> ().lastcat = category;

		lobby.CreateGameMenu (category);
	}

	public void GameBtnClicked(){
		Debug.Log ("Write your logic here");
	}

}
