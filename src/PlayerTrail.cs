/*
 * Holds whether the player carries a seed and its drop limit; PlayerMovement.GetIsCarrying reads
 * hasSeed.
 */
using UnityEngine;

public class PlayerTrail : MonoBehaviour
{
    public bool hasSeed;
    public int poopLimit;
}
