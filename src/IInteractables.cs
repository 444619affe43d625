/*
 * Declares a single parameterless Interact action for implementers to provide.
 */
using UnityEngine;

public interface IInteractables
{
    public void Interact();
}
