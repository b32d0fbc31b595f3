using UnityEngine;

public class Flappy_Coins : MonoBehaviour {
    //score coins will add to the total score if character hit them
    public static int coinsToAdd;

	/// <summary>
	/// Reads Flappy_Controller.instance, which is assigned in that script's Awake.
	/// </summary>
	void Start () {
        //assigned  coinsToAdd  with Controllers scoreToAddCoin  
        coinsToAdd = Flappy_Controller.instance.scoreToAddCoin;
	}
}
