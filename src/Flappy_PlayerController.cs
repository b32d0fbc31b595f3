using UnityEngine;
using System.Collections;

public class Flappy_PlayerController : MonoBehaviour {

    //To Access this script directly from other scripts also ensures there is always a player controller instance to manipulate
    public static Flappy_PlayerController instance;

    //if player died
    public bool b_hasDied;

    //flappy bird wing sound
    public AudioClip audio_wingSound;

    //sound when flappy hit the barrier
    public AudioClip audio_HitBarrier;

    //animator
    public Animator flappyAnimator;

    //check if player can move after taptostart or not
    private bool enableMove = false;

    //gravity force on FlappyBird
    public float fl_gravityForce = 2f;

    void Awake()
    {
        //if instance is null
        //assign instance with this script
        if (!instance)
        {
            // Only the first player controller registers as instance.
            instance = this;
        }
        //else return to avoid multiple instances of this script
        else
        {
            return;
        }
    }
    void Start()
    {
        //initializing animator
        flappyAnimator = GetComponent<Animator>();        
    }
    public void EnableMovement()
    {
        //enable fly animation
        flappyAnimator.SetBool("fly", true);
        //enable movement
        enableMove = true;
    }
    void Update()
    {
        //if player can move
        if (enableMove)
        {
            CanMove();
        }
    }
    
    // When player click on screen, call coroutine
    public void TouchButton()
    {
        if (!b_hasDied)
        {
            StartCoroutine("Flap");
        }
    }

    //get force of gravity and execute it
    // to update our game object position
    private void CanMove()
    {
        if (!b_hasDied)
        {
            // The impulse is scaled by deltaTime, so the pull per second doesn't depend on frame
            // rate. With the default of 2 and mass 1, velocity drops by 2 units each second.
            rigidbody2D.AddForce(-Vector2.up * Time.deltaTime * fl_gravityForce, ForceMode2D.Impulse);
        }
    }
    private IEnumerator Flap()
    {
        //play wing sound
        audio.PlayOneShot(audio_wingSound);

        // Sleep is applied so that the BIRD goes up in y by a fixed amount
        //if gravity is still as it is it will make it run hight when tapping always
        //If the BIRD is feeling a heavy downward force, when he tries to move up, it will feel like BIRD is moving against some kind of force

        //sleep our rigidbody
        rigidbody2D.Sleep();

        //wait for small time
        yield return new WaitForSeconds(0.02f);

        //moving our rigidbody up and down as a pattern
        Vector2 forceup = new Vector3(0, 9);

        // Assigning velocity replaces any built-up fall speed, so every tap gives the same upward
        // speed of 9.
        rigidbody2D.velocity = forceup;
        
    }

    //check if player win or not
    bool didWin()
    {
        //if current score is more than of equal required score
        if (Flappy_Controller.instance.currentScore >= RTS_GameManager.instance.GetRequiredScore())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Touching the ground always ends the game; didWin only adds the log line.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        //if collider with ground
        if (other.gameObject.tag == "ground" && !b_hasDied && !didWin())
        {
            //Finish Game
            StartCoroutine(GameFinish());
        }
        else if (other.gameObject.tag == "ground" && didWin())
        {
            Debug.Log("Win");
            //player won
            //Finish Game
            StartCoroutine(GameFinish());
        }
    }

    //on collision with other game objects
    void OnTriggerEnter2D(Collider2D other)
    {
        //if obstacle hit player
        if (other.gameObject.tag == "hand" && !b_hasDied && !didWin())
        {
            //disable our collider until touching ground
            other.GetComponent<PolygonCollider2D>().enabled = false;
            //Finish Game
            StartCoroutine(GameFinish());
        }
        else if (other.gameObject.tag == "hand" && didWin())
        {
            // Either branch disables the hand's PolygonCollider2D so it can't trigger again;
            // GameFinish ignores repeat calls.
            Debug.Log("Win");
            //player won
            //diable our collider
            other.GetComponent<PolygonCollider2D>().enabled = false;
            //Finish Game
            StartCoroutine(GameFinish());
        }

        //if player hit a score trigger
        if (other.gameObject.tag == "hit")
        {
            //Destroy the trigger
            Destroy(other.gameObject);
            //update our score
            Flappy_Controller.instance.UpdateScore(10);
        }

        //if player collect coins
        if (other.gameObject.tag == "coins")
        {
            //update our score
            Flappy_Controller.instance.UpdateScore(Flappy_Controller.instance.scoreToAddCoin);
            
            //display coins add points text and animate it
            GameObject scoreText = other.gameObject.transform.FindChild("TextScore").gameObject;
            scoreText.SetActive(true);
            // Detaching keeps the text alive after the coin is destroyed and out of the spawn's
            // children.
            scoreText.transform.SetParent(null);

            //Destroy coin and score text
            Destroy(other.gameObject);
            Destroy(scoreText,2.5f);
        }
    }

    //When collision event happens, finish the game 
    IEnumerator GameFinish()
    {
        // b_hasDied is set before the first yield, so a second hit in the same step finds it true
        // and does nothing.
        if (!b_hasDied)
        {
            //stop fly animation
            flappyAnimator.SetBool("fly", false);
            //game end
            Flappy_Controller.instance.GameFinished();            
            //play audio sound
            audio.PlayOneShot(audio_HitBarrier);
            //set died to true
            b_hasDied = true;

            // After this, gravityScale 1 lets the body fall, since CanMove stops once the script
            // is disabled.
            yield return new WaitForSeconds(0.007f);

            //set the gravity scale to 1
            rigidbody2D.gravityScale = 1;
            
            //disable this script to make sure that we won't call update and CanMove methods
            this.enabled = false;
        }
    }
}
