/*
 * Once at startup, sets the sprite of the UI Image on every object tagged "Crowd". The sprite
 * depends on the selected city and, for cities 7 and 8, also on the team.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrowdImage : MonoBehaviour
{
    /// <summary>
    /// Indexed by city ID minus one, so city 1 uses element 0; only used when no team-specific case
    /// below matches.
    /// </summary>
    public List<Sprite> myCrowds = new List<Sprite>();
    public Sprite level71;
    public Sprite level72;
    public Sprite level81;
    public Sprite level82;
    // Start is called before the first frame update
    void Start()
    {
        GameObject[] AllObjects = GameObject.FindGameObjectsWithTag("Crowd");
        foreach (GameObject g in AllObjects)
        {
            // Team 1 or 2 in city 7 or 8 gets one of the four dedicated sprites; any other team
            // and city combination falls through to myCrowds.
            if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 7)
            {
                g.GetComponent<Image>().sprite = level71;
            }
            else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 7)
            {
                g.GetComponent<Image>().sprite = level72;
            }
            else if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 8)
            {
                g.GetComponent<Image>().sprite = level81;
            }
            else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 8)
            {
                g.GetComponent<Image>().sprite = level82;
            }
            else
            {
                g.GetComponent<Image>().sprite = myCrowds[RTS_GameManager.instance.GetSelectedCityID() - 1];
            }
        }
    }
}
