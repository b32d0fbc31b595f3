/*
 * Sets the gameplay background sprite at Start and, on Android, its scale. Tournaments 3, 4 and 7
 * have fixed scales, and tournament 3 also gets a fixed position. Only other tournaments fall back
 * to the resolution check. Cities 7 and 8 use a sprite chosen by team.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class GameBackgrounds : MonoBehaviour
{
    public Sprite level71, level72, level81, level82;
    public List<Sprite> myBackgrounds = new List<Sprite>();

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (RTS_GameManager.instance.tournamentID == 3)
            {
                transform.localPosition = new Vector3(5, 25, 0);
                transform.localScale = new Vector3(5.538111f, 5.538111f, 5.538111f);
            }
            else if (RTS_GameManager.instance.tournamentID == 4)
            {
                transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            }
            else if (RTS_GameManager.instance.tournamentID == 7)
            {
                transform.localScale = new Vector3(1.635984f, 1.635984f, 1.635984f);
            }
            else if ((Screen.width == 1280 && Screen.height == 720) || (Screen.width == 1920 && Screen.height == 1080))
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
        }
        if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 7)
        {
            gameObject.GetComponent<Image>().sprite = level71;
        }
        else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 7)
        {
            gameObject.GetComponent<Image>().sprite = level72;
        }
        else if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 8)
        {
            gameObject.GetComponent<Image>().sprite = level81;
        }
        else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 8)
        {
            gameObject.GetComponent<Image>().sprite = level82;
        }
        else
        {
            // Any other city, or a team other than 1 or 2, indexes by city ID minus one. For
            // example, city 3 uses myBackgrounds[2].
            gameObject.GetComponent<Image>().sprite = myBackgrounds[RTS_GameManager.instance.GetSelectedCityID() - 1];
        }
    }
}
