using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class Flappy_Controller : MonoBehaviour {

    //access controller variables and functions directly in other scripts
    public static Flappy_Controller instance;

    //get obstacles spawn object
    public GameObject obstaclesSpawn;

    //get tap to start object
    public GameObject tapToStart;

    //current score of player
    public int currentScore;

    //score coins will add to the total score if character hit them
    public int scoreToAddCoin;

    //List of obstacles that will be instantiated
    public List<GameObject> Obstacles = new List<GameObject>();

    //List of coins that will be instantiated
    public List<GameObject> Coins = new List<GameObject>();

    //check if game is interrrupted while generating obstacles
    private bool isGameInterrupted; 

    //true if you need spawning obstacles
    public bool generateObstacles = true; 

    //true if you need spawning coins
    public bool generateCoins = true; 

    //orignal obstacles velocity
    //obstacles move toward character at this  velocity
    private float speedOfObstacles;

    //temp obstacle to store instantiated obstacle
    private GameObject tempObstacle;

    //temp coin to store instantiated coin
    private GameObject tempCoin;
   
    //Ensures there is always a game controller when needed
    void Awake()
    {
        //if instance is null
        //assign instance with this script
        if (!instance)
        {
            // Only the first controller registers; a duplicate stays in the scene but is never
            // referenced through instance.
            instance = this;
        }
        //else return to avoid multiple instances of this script
        else
        {
            return;
        }
    }
    /// <summary>
    /// Coroutine waits here use scaled time, so timeScale must be 1 for spawning to run.
    /// </summary>
    void Start () {

        //initialize our score with 0
        currentScore = 0;

        //resume the time
        Time.timeScale = 1;

        //initialize the coins score with 50
        scoreToAddCoin = 50;

    }

    //when game starts, call coroutines to generate coind and obstacles
    public void GameStart()
    {
        // The spawners start before the player's movement is enabled, in the same call.
        StartCoroutine("GenerateCoins");
        StartCoroutine("GenerateObstacles");
        Flappy_PlayerController.instance.EnableMovement();
    }

    //move coins toward character
    IEnumerator MoveCoins(GameObject coins)
    {
        // A destroyed coin tests false, which ends the recursion. Each 0.01-unit step waits at
        // least one frame, so the speed follows the frame rate.
        if (coins)
        {
            //move coins
            coins.transform.Translate(Vector3.left * 0.01f);
            //wait for small time
            yield return new WaitForSeconds(0.001f);
            //recursive function
            StartCoroutine("MoveCoins", coins);
        }
    }

    //generating obstacles
    IEnumerator GenerateObstacles()
    {
        //init obstacles poistion
        int position = 1;
        //while we need to generate obstacles
        while (generateObstacles)
        {
            // Team 2 and cities below 7 use index city - 1; everyone else uses index 8, so the
            // list needs at least nine entries.
            if (RTS_GameManager.instance.teamID == 2)
                tempObstacle = Instantiate(Obstacles[RTS_GameManager.instance.GetSelectedCityID() - 1], obstaclesSpawn.transform.position, obstaclesSpawn.transform.rotation) as GameObject;
            else if (RTS_GameManager.instance.GetSelectedCityID() < 7)
                tempObstacle = Instantiate(Obstacles[RTS_GameManager.instance.GetSelectedCityID() - 1], obstaclesSpawn.transform.position, obstaclesSpawn.transform.rotation) as GameObject;
            else
                tempObstacle = Instantiate(Obstacles[8], obstaclesSpawn.transform.position, obstaclesSpawn.transform.rotation) as GameObject;
            // Parenting under the spawn lets GameFinished find and stop every obstacle.
            tempObstacle.transform.SetParent(obstaclesSpawn.transform);

				//randomize the spawn points
				// position 1 at top or position 2 at bottom
            if (position == 1)
            {
                // Position 1 is tilted within ±6 degrees and placed at local y between -4 and
                // -3.2.
                float randomRotation = UnityEngine.Random.Range(-6f, 6f);
                tempObstacle.transform.rotation = Quaternion.Euler(0f, 0f, randomRotation);
                float rand = UnityEngine.Random.Range(-3.2f, -4f);
                tempObstacle.transform.localPosition = new Vector3(0, rand, 0);
            }
            else if (position == 2)
            {
                // Position 2 is flipped 180 degrees about X and placed at local y between 2.4 and
                // 3.2.
                float randomRotation = UnityEngine.Random.Range(-6f, 6f);
                tempObstacle.transform.rotation = Quaternion.Euler(180, 0, randomRotation);
                float rand = UnityEngine.Random.Range(2.4f, 3.2f);
                tempObstacle.transform.localPosition = new Vector3(0, rand, 0);
            }
            //Randomized the position between 1 and 2
            position = UnityEngine.Random.Range(1, 3);

            //move obstacles
            float vel = (5 - RTS_GameManager.instance.GetSelectedCityID() * 0.1f) * -1;
            // For city 3 this is -(5 - 0.3) = -4.7 units per second, moving leftward.
            tempObstacle.rigidbody2D.velocity = new Vector2(vel, 0);

            //call function after this time
            yield return new WaitForSeconds(1.5f);
        }
    }

	//generating the coins 
    IEnumerator GenerateCoins()
    {
        // The first coin appears 3 to 6 seconds after the start.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 6f));
        while (generateCoins)
        {
            // create a vector at the center of our cam and above the screen
            float randomY = UnityEngine.Random.Range(-4f, 4f);
            Vector3 newPos = new Vector3(obstaclesSpawn.transform.position.x, randomY, obstaclesSpawn.transform.position.z);

            // Cities up to 6 and team 2 use index city - 1; other players use city + 1, so city 7
            // uses index 8.
            if (RTS_GameManager.instance.GetSelectedCityID() <= 6)
                tempCoin = Instantiate(Coins[RTS_GameManager.instance.GetSelectedCityID() - 1], newPos, obstaclesSpawn.transform.rotation) as GameObject;
            else if (RTS_GameManager.instance.teamID == 2)
                tempCoin = Instantiate(Coins[RTS_GameManager.instance.GetSelectedCityID() - 1], newPos, obstaclesSpawn.transform.rotation) as GameObject;
            else
                tempCoin = Instantiate(Coins[RTS_GameManager.instance.GetSelectedCityID() + 1], newPos, obstaclesSpawn.transform.rotation) as GameObject;
            // Parented like obstacles, so GameFinished stops coins too.
            tempCoin.transform.SetParent(obstaclesSpawn.transform);

            //move coins
            float vel = (8 - RTS_GameManager.instance.GetSelectedCityID() * 0.1f) * -1;
            // For city 3 this is -7.7 units per second, faster than obstacles.
            tempCoin.rigidbody2D.velocity = new Vector2(vel, 0);

            //randomizing in range of 3 and 6 sec
            float r = UnityEngine.Random.Range(3f, 6f);

            //call function after this time
            yield return new WaitForSeconds(r);
        }
    }

    #region HelperFunctions
    public void Rematch()
    {
        currentScore = 0;
        Application.LoadLevel("FlappyBall");
    }
    public void UpdateScore(int scoreToAdd)
    {
        
        currentScore += scoreToAdd;
        //Updating text of current score
        CommonUI.instance.score_txt.text = currentScore.ToString();
    }
    // When game finished
    // Stop generating obstacles and coins
    public void GameFinished()
    {
        // Both loops exit at their next check, after the current wait, without spawning again.
        generateObstacles = false;
        generateCoins = false;

        //Loop through all obstacles in the obstacles spawn and stop velocity.
        foreach (Transform child in obstaclesSpawn.transform)
        {
            // Every child of the spawn needs a Rigidbody2D; coin score texts are detached so they
            // are not among them.
            child.gameObject.rigidbody2D.velocity = Vector2.zero;
        }
        //Open the popup
        CommonUI.instance.OpenEndPopup(currentScore);
    }

    #endregion
}
