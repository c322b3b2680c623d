using UnityEngine;

/// <summary>
/// Reapplies the saved PlayerPrefs values every frame, so menu changes show without any callback.
/// </summary>
public class TextUpdateSC : MonoBehaviour {
	public TextMesh RightDoorPlayerName;
	public TextMesh LeftDoorPlayerName;
	public TextMesh BackWindowTeamName;
	public MeshRenderer RightBumperFlag;
	public MeshRenderer LeftBumperFlag;
	public Texture [] NationImages;

	// Update is called once per frame
	void Update () {

		BackWindowTeamName.text = PlayerPrefs.GetString("TeamName"); // Displaying the current player team name on the back window.
		RightDoorPlayerName.text = PlayerPrefs.GetString("PlayerName"); // Displaying the current player name on Right doors.
		LeftDoorPlayerName.text = PlayerPrefs.GetString("PlayerName");// Displaying the current player name on left doors.
		// An unset "Nation" reads as 0. NationImages needs an entry for every stored nation index,
		// or indexing throws.
		RightBumperFlag.material.mainTexture = NationImages[PlayerPrefs.GetInt("Nation")]; // Displaying the relavent flag on right back bumper .
		LeftBumperFlag.material.mainTexture = NationImages[PlayerPrefs.GetInt("Nation")];// Displaying the relavent flag on left back bumper .

	}
}
