/*
 * Copies the saved player name, team, gender, age and nation flag from PlayerPrefs onto the driver
 * card UI every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardUpdateSC : MonoBehaviour {
	public Text cardDriverName;
	public Text cardTeamName;
	public Text cardGender;
	public Text cardAge;
	public Image cardNation;
	public Sprite [] cardNationImages;

	void Update () {
		cardDriverName.text = PlayerPrefs.GetString("PlayerName"); // Getting and updating values of player driver card from player Prefs.
		cardTeamName.text = PlayerPrefs.GetString("TeamName");
		cardGender.text = PlayerPrefs.GetString("Gender");
		cardAge.text = PlayerPrefs.GetString("Age");
		// The saved "Nation" number indexes the array directly, so it must be within its bounds.
		cardNation.sprite = cardNationImages [PlayerPrefs.GetInt("Nation")];
	}
}
