/*
 * Builds the game's objects in code with the values that a scene file would hold, and runs the
 * engine through Play. The two portals lead to each other and share one AudioData, so either
 * portal finds both teleport clips. Behaviours get Awake and Start only on the first Engine.Step
 * after they are added, so anything they fill there stays unset until a frame has run.
 */
using System;
using TMPro;
using UnityEngine;

// The scene as its file would hold it, with the fields that the Inspector would set.
public class Scene
{
    /// <summary>
    /// Behaviours and FindGameObjectWithTag match on these tags; PlayerMovement counts only
    /// contacts with a Ground-tagged object.
    /// </summary>
    public GameObject player = new GameObject { tag = "Player" };
    public GameObject ground = new GameObject { tag = "Ground" };
    public AudioData audioData = new();
    public PlayerMovement playerMovement;
    public TeleportHandler portalA, portalB;
    public SeedBag firstBag, secondBag;
    public poopBehavior dropping;
    public AudioManager audioManager;
    public GameManager gameManager;
    public TimerHandler timerHandler;
    public HighscoreManager highscoreManager;

    public Scene()
    {
        // PlayerMovement's Awake looks up the body, the trail and the IPlayerInput component, so
        // all of them must be on the player by the first step.
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerTrail>();
        player.AddComponent<PlayerInput>();
        playerMovement = player.AddComponent<PlayerMovement>();
        playerMovement.speed = 5f;
        playerMovement.jumpForce = 8f;
        // A plain object whose active flag and euler angles stand for the player's visible form;
        // PlayerMovement hides it, shows it and zeroes its rotation.
        playerMovement.chonkobo = new GameObject();

        // PlaySFX matches these names exactly, so a caller that asks for any other name only gets
        // a log line.
        audioData.clips = new[] { new AudioClip { name = "tp in" }, new AudioClip { name = "tp out" } };
        portalA = Portal(new Vector3(4f, 0f));
        portalB = Portal(new Vector3(-6f, 0f));
        // Each portal's destination is the other portal's transform, which makes a round trip
        // possible.
        portalA.teleportLocation = portalB.transform;
        portalB.teleportLocation = portalA.transform;
        audioManager = new GameObject().AddComponent<AudioManager>();
        audioManager.sfxSource = audioManager.gameObject.AddComponent<AudioSource>();
        gameManager = new GameObject().AddComponent<GameManager>();
        timerHandler = new GameObject().AddComponent<TimerHandler>();
        timerHandler.timerText = timerHandler.gameObject.AddComponent<TextMeshProUGUI>();
        highscoreManager = new GameObject().AddComponent<HighscoreManager>();
        highscoreManager.highscoreText = highscoreManager.gameObject.AddComponent<TextMeshProUGUI>();

        firstBag = new GameObject { tag = "SeedBag" }.AddComponent<BoxCollider2D>().gameObject.AddComponent<SeedBag>();
        secondBag = new GameObject { tag = "SeedBag" }.AddComponent<BoxCollider2D>().gameObject.AddComponent<SeedBag>();
        dropping = new GameObject { tag = "Dropping" }.AddComponent<poopBehavior>();
    }

    // Runs that many seconds at 60 frames a second.
    public static void Play(float seconds)
    {
        // Math.Round makes the count whole: 0.5 s is 30 frames, 1/60 s is one frame, and anything
        // under half a frame runs none.
        for (int frame = 0; frame < Math.Round(seconds * 60f); frame++)
        {
            Engine.Step(1f / 60f);
        }
    }

    /// <summary>
    /// The landing point sits one unit above the portal; the tests' timings depend on the 0.5 timer
    /// and the speed of 5.
    /// </summary>
    private TeleportHandler Portal(Vector3 position)
    {
        TeleportHandler portal = new GameObject().AddComponent<TeleportHandler>();
        portal.transform.position = position;
        portal.landingPoint = new GameObject().transform;
        portal.landingPoint.position = position + new Vector3(0f, 1f);
        portal.timer = 0.5f;
        portal.speed = 5f;
        portal.audioData = audioData;
        return portal;
    }
}
