/*
 * Handles a pickup that, on the player's first contact, destroys itself, grows the player by 0.4
 * on each axis, raises PlayerTrail's poopLimit by 40 and sets hasSeed. If the player already has a
 * seed, the bag turns into a trigger so the player passes through. It turns solid again on exit or
 * on contact with anything else.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SeedBag : MonoBehaviour
{
    public PlayerTrail playerTrail;
    public GameObject player;
    private void Awake()
    {
        playerTrail = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerTrail>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            if(playerTrail.hasSeed == false)
            {
                // Destroy with zero delay still takes effect at the end of the frame, so the lines
                // after it run normally.
                Destroy(gameObject,0f);
                playerTrail.hasSeed = true;
                playerTrail.poopLimit = playerTrail.poopLimit + 40;
                player.transform.localScale += new Vector3(0.4f,0.4f,0.4f);
            }
            else
            {
                // The collision has already happened this frame, so only later overlaps pass
                // through.
                gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
            }
        }
        else
        {
            gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        }

    }

    // The player has passed through: the bag is solid again.
    private void OnTriggerExit2D(Collider2D other)
    {
        gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
    }
}
