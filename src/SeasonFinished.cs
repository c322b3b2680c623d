/*
 * Shows the season summary: each frame it reads player name, nation, chosen sponsor and points
 * from PlayerPrefs and writes them into the assigned UI images and texts. Nothing is cached, so
 * changes to those keys show on the next frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SeasonFinished : MonoBehaviour
{
    [Header("PLAYER")]
    public String PlayerName;
    public int PlayerPoint;
    public Image PlayerFlag;
    public List<Sprite> PlayerFlags = new List<Sprite>();
    public Text PlayerNameText;
    public Text PlayerPointText;

    [Header("TEAM")]
    public String TeamName;
    public int TeamPoint;
    public Image TeamLogo;
    public List<Sprite> TeamLogos = new List<Sprite>();
    public Text TeamNameText;
    public Text TeamPointText;
    void Start()
    {
       
    }
    void Update()
    {
        PlayerName = PlayerPrefs.GetString("PlayerName");
        TeamName = PlayerPrefs.GetString("TeamName");
        // Nation is used directly as an index, so it must be below the PlayerFlags count.
        PlayerFlag.sprite = PlayerFlags[PlayerPrefs.GetInt("Nation")];

        // Checked in order, so if several sponsor flags are 1, the highest-numbered wins; with
        // none set the logo keeps its sprite.
        if (PlayerPrefs.GetInt("SPONSOR1CHOOSEN") == 1)
        {
            TeamLogo.sprite = TeamLogos[0];
        }
        if (PlayerPrefs.GetInt("SPONSOR2CHOOSEN") == 1)
        {
            TeamLogo.sprite = TeamLogos[1];
        }
        if (PlayerPrefs.GetInt("SPONSOR3CHOOSEN") == 1)
        {
            TeamLogo.sprite = TeamLogos[2];
        }
        if (PlayerPrefs.GetInt("SPONSOR4CHOOSEN") == 1)
        {
            TeamLogo.sprite = TeamLogos[3];
        }

       
        TeamPoint = PlayerPrefs.GetInt("team9points") ;
        PlayerPoint = PlayerPrefs.GetInt("opponent18points");

        PlayerNameText.text = PlayerName;
        PlayerPointText.text ="Point : "+PlayerPoint.ToString() ;
        TeamNameText.text = TeamName;
        TeamPointText.text ="Point : "+TeamPoint.ToString();
    }
}
