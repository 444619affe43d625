/*
 * Reads the raw horizontal axis and the Jump button again each time its properties are read.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour, IPlayerInput
{
    public Vector2 movementInputVector => new Vector2(Input.GetAxisRaw("Horizontal"), 0f);
    public bool jumpInput => Input.GetButtonDown("Jump");
}
