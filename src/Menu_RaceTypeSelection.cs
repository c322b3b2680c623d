/*
 * Holds the race setup values (race type, laps, opponents), which menu buttons change, and writes
 * them into input fields every frame. The race type name is written only while the MenuScript on
 * the same object is in the track-selection state. Every button handler plays the button sound
 * first.
 */
using UnityEngine.UI;
using UnityEngine;


[RequireComponent(typeof(MenuScript))]
public class Menu_RaceTypeSelection : MonoBehaviour {
    MenuScript ms;

    public InputField raceTypeField;
    public InputField lapField;
    public InputField opponentField;

    public int raceType = 1;
    public int laps = 3;
    public int opponents = 19;
    public int maxOpponents = 19;

    void Start () {
        // Each button handler uses ms, so they must not run before Start.
        ms = GetComponent<MenuScript>();
    }

    void Update () {
        // The race type handlers have no bounds, so clamping here keeps the value at 1–5. For
        // example, Next at 5 gives 6, and this line sets it back to 5.
        raceType = Mathf.Clamp(raceType, 1, 5);
        if (ms.menuState == MenuScript.MenuState.TrackSelection){
            switch (raceType){
                case 1:
                    raceTypeField.text = "Circuit";
                    break;
                case 2:
                    raceTypeField.text = "Lap KO";
                    break;
                case 3:
                    raceTypeField.text = "Time Trial";
                    break;
                case 4:
                    raceTypeField.text = "Speed Trap";
                    break;
                case 5:
                    raceTypeField.text = "Checkpoint";
                    break;
            }
        }

        lapField.text = laps.ToString();
        opponentField.text = opponents.ToString();

    }

    public void NextRaceType()
    {
        ms.PlayButtonSFX();        
        raceType++;        
    }
     
    public void PrevRaceType()
    {
        ms.PlayButtonSFX();
        raceType--;
    }

    public void AddLap()
    {
        ms.PlayButtonSFX();
        laps++;
    }

    public void MinusLap()
    {
        ms.PlayButtonSFX();
        // Laps never go below 1; AddLap has no upper limit.
        if (laps > 1)
        {
            laps--;
        }
    }

    public void AddOpponent()
    {
        ms.PlayButtonSFX();
        // Opponents stay between 0 and maxOpponents.
        if (opponents < maxOpponents)
        {
            opponents++;
        }
    }

    public void MinusOpponent()
    {
        ms.PlayButtonSFX();
        if (opponents > 0)
        {
            opponents--;
        }
    }
}
