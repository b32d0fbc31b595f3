/*
 * A target character with per-city health. A direct ball hit kills it outright for 500 points.
 * Hits from tagged damaging bodies subtract speed-based damage, swap to a child visual below a
 * threshold and award 800 points at zero health. Each kill plays the object's particle system,
 * lowers the character count on AngryFan_Controller and shows a floating score text for one
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetPlayer : MonoBehaviour
{
    private float Health;
    private float ChangeSpriteHealth;
    void Start()
    {
        Health = ItemsScript.instance.targetsHealth[RTS_GameManager.instance.GetSelectedCityID()-1];
        // The visual swap starts once health falls more than 30 below its starting value; a start
        // of 100 triggers it below 70.
        ChangeSpriteHealth = Health - 30;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // A target killed earlier this step is disabled, waiting for its Destroy at frame end.
        if (col.gameObject.GetComponent<Rigidbody2D>() == null || !enabled)
        {
            return;
        }

        if (col.gameObject.tag == "Ball")
        {
            CameraFlash.instance.PlayOneShotAudio(ItemsScript.instance.ballHittingPlayer);
            PlayerElements();
            ProjectileFollow.instance.LeftRightMovement = true;
            AngryFan_Controller.instance.UpdateScore(500);
            GameObject particleTarget = Instantiate(ItemsScript.instance.scoreParticle, gameObject.transform.position + new Vector3(0, 1.3f, 0), Quaternion.identity) as GameObject;
            particleTarget.GetComponentInChildren<Text>().text = "+500";
            particleTarget.GetComponent<Canvas>().worldCamera = Camera.main;
            Destroy(particleTarget, 1f);
        }
        else if (col.gameObject.tag == "Damager" || col.gameObject.tag == "Cone" || col.gameObject.tag == "Net" || col.gameObject.tag == "Plank")
        {
            // A body moving at 2 units per second deals 20 damage, which passes the 10 threshold
            // and adds 2 points plus a hit sound.
            float damage = col.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude * 10f;
            Health -= damage;
            if (damage >= 10)
            {
                AngryFan_Controller.instance.UpdateScore(2);
                CameraFlash.instance.PlayOneShotAudio(ItemsScript.instance.ballHittingPlayer);
            }
            // Runs on every hit below the threshold; repeating it just nulls the sprite again and
            // reactivates child 0, which must exist.
            if (Health < ChangeSpriteHealth)
            {
                GetComponent<SpriteRenderer>().sprite = null;
                transform.GetChild(0).gameObject.SetActive(true);
            }
            if (Health <= 0)
            {
                PlayerElements();
                AngryFan_Controller.instance.UpdateScore(800);
                GameObject particleTarget = Instantiate(ItemsScript.instance.scoreParticle, gameObject.transform.position + new Vector3(0,1.3f,0), Quaternion.identity) as GameObject;
                particleTarget.GetComponentInChildren<Text>().text = "+800";
                particleTarget.GetComponent<Canvas>().worldCamera = Camera.main;
                Destroy(particleTarget,1f);
            }
        }
    }

    void PlayerElements()
    {
        transform.GetComponent<ParticleSystem>().Play();
        // Disabling the component makes the guard in OnCollisionEnter2D skip any further
        // collisions in the same step, so the kill's score and the character count decrease happen
        // at most once.
        enabled = false;
        AngryFan_Controller.instance.DecreaseCharacterNumber();
        Destroy(gameObject);
    }
}
