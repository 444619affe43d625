/*
 * Drives the player's body from IPlayerInput every frame, keeps facing and ground contact, and
 * holds the teleport switches. One switch freezes all input handling, and the others hide or show
 * the chonkobo or zero its rotation. Ground state comes only from contact messages, and a jump is
 * taken only in the frame the button goes down while grounded.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed;
    public float jumpForce;
    public GameObject chonkobo;

    private Rigidbody2D rb;
    private IPlayerInput playerInput;
    private PlayerTrail playerTrail;
    /// <summary>
    /// Set by a Ground contact entering and cleared by any Ground contact leaving; contacts are not
    /// counted.
    /// </summary>
    private bool isGrounded;
    private bool isLeft;
    private bool isTeleporting;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        playerInput = GetComponent<IPlayerInput>();
        playerTrail = GetComponent<PlayerTrail>();
    }

    void Update()
    {
        // Returning here leaves the body's velocity exactly as it was, so held keys and jumps have
        // no effect until this is cleared.
        if (isTeleporting)
        {
            return;
        }
        float x = playerInput.movementInputVector.x;
        // Only x comes from input: with speed 5, holding left gives -5; y is kept, so a jump's
        // upward speed survives later frames.
        rb.velocity = new Vector2(x * speed, rb.velocity.y);
        // No input keeps the last facing.
        if (x < 0)
        {
            isLeft = true;
        }
        else if (x > 0)
        {
            isLeft = false;
        }
        // jumpInput is true only in the frame the button is pressed, so holding it down does not
        // jump again.
        if (playerInput.jumpInput && isGrounded)
        {
            TeleportJump();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = false;
        }
    }

    public void TeleportJump()
    {
        // Sets y to jumpForce and keeps x; with jumpForce 8 and no key held, the velocity becomes
        // (0, 8).
        rb.velocity = new Vector2(rb.velocity.x, jumpForce);
    }

    public void SetIsTeleporting(bool set)
    {
        isTeleporting = set;
    }

    public void TeleportOut()
    {
        chonkobo.SetActive(false);
    }

    public void TeleportIn()
    {
        chonkobo.SetActive(true);
    }

    public void ResetRotation()
    {
        chonkobo.transform.eulerAngles = Vector3.zero;
    }

    public bool GetIsCarrying()
    {
        return playerTrail.hasSeed;
    }

    public bool GetIsLeft()
    {
        return isLeft;
    }

    public bool GetIsGrounded()
    {
        return isGrounded;
    }

    public GameObject GetChonkobo()
    {
        return chonkobo;
    }
}
