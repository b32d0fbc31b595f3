/*
 * Tracks a plank's health, set per city at Start, and lowers it on 2D collisions by ten times the
 * incoming body's speed, destroying the plank at zero. Contact with anything except the two ground
 * tags also clears the plank's sprite and activates its first child.
 */
using UnityEngine;

public class PlankCollision : MonoBehaviour
{
    private float health;
    // Start is called before the first frame update
    void Start()
    {
        health = ItemsScript.instance.PlanksHealth[RTS_GameManager.instance.GetSelectedCityID() - 1];
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.GetComponent<Rigidbody2D>() == null)
        {
            return;
        }
        if (col.gameObject.tag == "Ball")
        {
            // Nulling the sprite makes this check false afterwards, so the swap runs once; the
            // child count check keeps GetChild(0) from being reached on a plank with no children.
            if (gameObject.GetComponent<SpriteRenderer>().sprite != null && transform.childCount != 0)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = null;
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
            ProjectileFollow.instance.LeftRightMovement = true;
            float damage = col.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude * 10f;
            health -= damage;
            if (health <= 0)
            {
                Destroy(gameObject);
            }
            // Runs even on the hit that destroys the plank, because Destroy only takes effect at
            // the end of the frame.
            AngryFan_Controller.instance.UpdateScore(3);
        }
        else if(col.gameObject.tag!="Gound2" && col.gameObject.tag !="Gound")
        {
            float damage = col.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude * 10f;
            if (gameObject.GetComponent<SpriteRenderer>().sprite != null && transform.childCount != 0)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = null;
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
            if (damage >= 10)
            {
            }
            else if (health <= 30)
            {
                AngryFan_Controller.instance.UpdateScore(2);
            }
            health -= damage;
            if (health <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

}
