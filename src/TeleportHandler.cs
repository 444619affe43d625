/*
 * Moves the player between paired portals in timed stages. Entering an available portal marks the
 * player as teleporting, blocks the partner portal and starts a jump. Update then slides the
 * player toward landingPoint. Once the player is close and grounded, the countdown starts; when it
 * ends, TeleportTo moves the player to teleportLocation and starts a second timer. When that timer
 * ends, UnlockMovement releases movement. The partner becomes available again when the player
 * leaves its trigger.
 */
using UnityEngine;
using TimerFunction;

public class TeleportHandler : MonoBehaviour
{

    private bool isAvailable = true;
    public Transform teleportLocation;
    public Transform landingPoint;
    public float timer;
    public float speed;

    public AudioData audioData;
    private AudioManager audioManager;

    private GameObject player;
    private PlayerMovement playerMovement;

    private Timer countdown;
    private Timer teleportComplete;
    private bool isEntering;

    private TeleportHandler secondPortal;


    private void Awake()
    {
        // Both timers are one-shot and share the same timer duration, so the full sequence takes
        // twice that value after landing.
        countdown = Timer.CreateTimer(countdown, timer, false);
        teleportComplete = Timer.CreateTimer(teleportComplete, timer, false);
        countdown.AddListener(TeleportTo);
        teleportComplete.AddListener(UnlockMovement);

    }

    private void Start()
    {
        audioManager = AudioManager.instance;
        player = GameObject.FindGameObjectWithTag("Player");
        playerMovement = player.GetComponent<PlayerMovement>();
        secondPortal = teleportLocation.GetComponent<TeleportHandler>();
    }

    void Update()
    {
        countdown.UpdateTime();
        teleportComplete.UpdateTime();

        // The countdown reports ended while stopped, so this resets rotation only while it is
        // running, between landing and the jump out.
        if (!countdown.GetIsEnded())
        {

            playerMovement.ResetRotation();
        }
        
        if (isEntering)
        {
            // Step is scaled per second, e.g. speed 2 over a 0.02 s frame moves 0.04 units.
            float step = speed * Time.deltaTime;
            player.transform.position = Vector3.MoveTowards(player.transform.position, landingPoint.position, step);
            if (!playerMovement.GetIsCarrying())
            {
                if (playerMovement.GetIsLeft())
                {
                    // Spins 2 degrees per frame, with the direction chosen by facing, so the spin
                    // speed depends on frame rate.
                    playerMovement.GetChonkobo().transform.Rotate(Vector3.forward * 2);
                }
                else
                {
                    playerMovement.GetChonkobo().transform.Rotate(Vector3.forward * -2);
                }
            }
            
            // Arrival needs both closeness and grounding; clearing isEntering makes the countdown
            // start only once per entry.
            if (Vector3.Distance(player.transform.position, landingPoint.position) < 0.01f)
            {
                if (playerMovement.GetIsGrounded())
                {
                    playerMovement.TeleportOut();
                    audioManager.PlaySFX(audioData, "tp in");
                    countdown.StartTimer();
                    isEntering = false;
                }
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            if (isAvailable)
            {
                isEntering = true;
                playerMovement.SetIsTeleporting(true);
                // The player arrives inside the partner's trigger, and this flag keeps that
                // arrival from sending them straight back.
                secondPortal.SetIsAvailable(false);
                playerMovement.TeleportJump();
            }


        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isAvailable = true;
        }
    }

    public void TeleportTo()
    {
        playerMovement.TeleportIn();
        audioManager.PlaySFX(audioData, "tp out");
        teleportComplete.StartTimer();
        player.transform.position = teleportLocation.position;
    }

    public void UnlockMovement()
    {
        playerMovement.SetIsTeleporting(false);
    }

    public void SetIsAvailable(bool set)
    {
        isAvailable = set;
    }
}
