/*
 * Gives a destructible object a health value, taken per city from ItemsScript, and reacts to 2D
 * collisions with it. A ball hit destroys it at once for 2 points. Other tagged bodies subtract
 * speed-based damage and destroy it at zero health, with a sound and a one-second explosion.
 */
using UnityEngine;

public class OtherElements : MonoBehaviour
{
    private float Health;
    void Start()
    {
        Health = ItemsScript.instance.conesHealth[RTS_GameManager.instance.GetSelectedCityID()-1];
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Only bodies with a Rigidbody2D count, because the damage below is read from their
        // velocity.
        if (col.gameObject.GetComponent<Rigidbody2D>() == null)
        {
            return;
        }

        if (col.gameObject.tag == "Ball")
        {
            ProjectileFollow.instance.LeftRightMovement = true;

            AngryFan_Controller.instance.UpdateScore(2);
            PlayerElements();
        }
        else if (col.gameObject.tag == "Damager" || col.gameObject.tag == "Cone" || col.gameObject.tag=="Net" || col.gameObject.tag=="Plank")
        {
            // Damage is ten times the other body's speed; a body moving at 1.5 units per second
            // deals 15, which also clears the 10 threshold for one score point.
            float damage = col.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude * 10f;
            Health -= damage;
            if (damage >= 10)
            {
                AngryFan_Controller.instance.UpdateScore(1);
            }
            if (Health <= 0)
            {
                PlayerElements();
            }
        }
    }

    void PlayerElements()
    {
        CameraFlash.instance.PlayOneShotAudio(ItemsScript.instance.ballHittingCone);
        gameObject.GetComponent<SpriteRenderer>().sprite = null;
        GameObject explosionObj = Instantiate(AngryFan_Controller.instance.ballexplosionObject, gameObject.transform.position + new Vector3(0, 1f, 0), Quaternion.identity) as GameObject;
        Destroy(explosionObj, 1f);
        Destroy(gameObject);
    }

    
}
