/*
 * Configures the stadium scene at startup from the selected city and team. It activates one left
 * and one right stadium object, sets the sky material on this object's Image and sets the icon
 * sprite. Team 1 or 2 in city 7 or 8 uses dedicated objects, materials and sprites. Every other
 * case indexes the per-city arrays.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class SkyImage : MonoBehaviour
{
    /// <summary>
    /// Indexed by city ID minus one, like mySkyMaterial and Icons, so each needs an entry for every
    /// city that reaches the fallback branch.
    /// </summary>
    public GameObject[] LeftStadium, RightStadium;

    public Material[] mySkyMaterial;

    public Material level71, level72, level81, level82;

    public GameObject iconImage;

    /// <summary>
    /// This script only activates these objects; any that are not chosen keep whatever active state
    /// they already have in the scene.
    /// </summary>
    public GameObject level71Left, level72Left, level81Left, level82Left;
    public GameObject level71Right, level72Right, level81Right, level82Right;

    public Sprite level7_1, level7_2, level8_1, level8_2;

    public List<Sprite> Icons = new List<Sprite>();
    // Start is called before the first frame update
    void Start()
    {
        if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 7)
        {
            level71Left.SetActive(true);
            level71Right.SetActive(true);
            iconImage.GetComponent<Image>().sprite = level7_1;
            gameObject.GetComponent<Image>().material = level71;
        }
        else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 7)
        {
            level72Left.SetActive(true);
            level72Right.SetActive(true);
            iconImage.GetComponent<Image>().sprite = level7_2;
            gameObject.GetComponent<Image>().material = level72;
        }
        else if (RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 8)
        {
            level81Left.SetActive(true);
            level81Right.SetActive(true);
            iconImage.GetComponent<Image>().sprite = level8_1;
            gameObject.GetComponent<Image>().material = level81;
        }
        else if (RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 8)
        {
            level82Left.SetActive(true);
            level82Right.SetActive(true);
            iconImage.GetComponent<Image>().sprite = level8_2;
            gameObject.GetComponent<Image>().material = level82;
        }
        else
        {
            // For example, city 3 with any team activates LeftStadium[2] and RightStadium[2] and
            // uses mySkyMaterial[2] and Icons[2]. City 7 with a team ID other than 1 or 2 also
            // lands here and uses index 6.
            LeftStadium[RTS_GameManager.instance.GetSelectedCityID()-1].SetActive(true);
            RightStadium[RTS_GameManager.instance.GetSelectedCityID() - 1].SetActive(true);
            gameObject.GetComponent<Image>().material = mySkyMaterial[RTS_GameManager.instance.GetSelectedCityID() - 1];
            iconImage.GetComponent<Image>().sprite = Icons[RTS_GameManager.instance.GetSelectedCityID() - 1];
        }
    }

}
