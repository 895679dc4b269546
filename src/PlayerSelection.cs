/*
 * Activates the player model for the selected team code when the object wakes. Each of the
 * fourteen codes maps to a fixed slot in players, in the order listed, and an unmatched code
 * activates none.
 */
using UnityEngine;

public class PlayerSelection : MonoBehaviour {

    /// <summary>
    /// Must be ordered to match the team codes in Awake and hold at least fourteen entries, since
    /// the last code uses index 13.
    /// </summary>
    public GameObject[] players;

    void Awake()
    {
        if (GameManager._obj.SELECTED_TEAM == "IND")
        {
            players[0].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "PAK")
        {
            players[1].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "AUS")
        {
            players[2].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "ENG")
        {
            players[3].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "NZ")
        {
            players[4].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "SA")
        {
            players[5].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "SL")
        {
            players[6].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "WI")
        {
            players[7].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "BAN")
        {
            players[8].SetActive(true);
        }
        else if (GameManager._obj.SELECTED_TEAM == "IRE")
        {
            players[9].SetActive(true);
        }
		else if (GameManager._obj.SELECTED_TEAM == "ZIM")
		{
			players[10].SetActive(true);
		}
		else if (GameManager._obj.SELECTED_TEAM == "AFG")
		{
			players[11].SetActive(true);
		}
		else if (GameManager._obj.SELECTED_TEAM == "SCO")
		{
			players[12].SetActive(true);
		}
		else if (GameManager._obj.SELECTED_TEAM == "UAE")
		{
			players[13].SetActive(true);
		}
    }
}
