/*
 * Exposes a 2D movement vector and a jump flag as read-only input.
 */
using UnityEngine;

public interface IPlayerInput
{
    Vector2 movementInputVector { get; }
    bool jumpInput { get; }
}
