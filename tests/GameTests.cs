/*
 * xUnit tests that drive the game through the host engine and check the timer, seed bags, portals,
 * movement, clock, dropping and sound. Each test gets a fresh scene after Engine.Reset, with
 * console output captured so that sound and log lines can be compared. One frame has already been
 * stepped, so Awake and Start have run. Tests run one at a time because the object list, input,
 * clock and Console are static and shared.
 */
using System;
using System.IO;
using TimerFunction;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private const float Frame = 1f / 60f;
    private readonly StringWriter console = new();
    private readonly Scene scene;
    private readonly Rigidbody2D body;
    private readonly Transform chonkobo;

    public GameTests()
    {
        // Reset must come first, or live objects, keys and clock time from an earlier test would
        // carry over; the dropping timings count from 0.
        Engine.Reset();
        Console.SetOut(console);
        scene = new Scene();
        body = scene.player.GetComponent<Rigidbody2D>();
        chonkobo = scene.playerMovement.chonkobo.transform;
        Engine.Step(Frame);
    }

    /// <summary>
    /// Adds a counting listener, then steps the engine and updates the timer by hand once a frame.
    /// It returns only this run's count, although listeners from earlier runs stay attached.
    /// </summary>
    private static int Run(Timer timer, float seconds, bool realtime = false)
    {
        int calls = 0;
        timer.AddListener(() => calls++);
        // Rounding seconds / Frame gives whole frames: 0.45 s is 27 frames.
        for (int frame = 0; frame < Math.Round(seconds / Frame); frame++)
        {
            Engine.Step(Frame);
            if (realtime) timer.UpdateRealtime(); else timer.UpdateTime();
        }
        return calls;
    }

    private static void Touch(Component target, Component other, string message = "OnCollisionEnter2D") =>
        target.gameObject.SendMessage(message, new Collision2D(other.gameObject));

    private void Enter(Component target, string message = "OnTriggerEnter2D") =>
        target.gameObject.SendMessage(message, scene.player.GetComponent<BoxCollider2D>());

    [Fact]
    public void Timer_FiresOnceAtItsTargetTimeOrOncePerPeriodWhenRepeating()
    {
        Timer once = Timer.CreateTimer(null, 0.5f, false), repeating = Timer.CreateTimer(null, 0.5f, true);
        once.StartTimer();
        repeating.StartTimer();
        // The tuple's items run left to right: 0.45 s stays short of the 0.5 s target, and the
        // next second is expected to cross it once and end the timer.
        Assert.Equal((0, 1, true), (Run(once, 0.45f), Run(once, 1f), once.GetIsEnded()));
        // A repeating 0.5 s timer is expected to fire 4 times in 2 s on both scaled and unscaled
        // time.
        Assert.Equal((4, 4), (Run(repeating, 2f), Run(repeating, 2f, realtime: true)));
    }

    [Fact]
    public void Timer_PausedAdjustedAndOverridden()
    {
        Timer timer = Timer.CreateTimer(null, 2f, false);
        // Passing an existing timer to CreateTimer is expected to return that same object,
        // ignoring the new values.
        Assert.Same(timer, Timer.CreateTimer(timer, 9f, true));
        timer.StartTimer();
        timer.DeductTimeRemaining(1.5f);
        timer.PauseTimer();
        // 1.5 s is deducted from the 2 s timer, so 75 expresses 1.5 of 2; while paused, a full
        // second is expected to fire nothing.
        Assert.Equal((0, 75f), (Run(timer, 1f), timer.GetTimePercentage()));
        timer.ResumeTimer();
        timer.AddTimeRemaining(0.5f);
        timer.OverrideTargetTime(1.5f);
        int single = 0;
        timer.OverrideSingleMethod(() => single++);
        // Adding 0.5 s back and moving the target to 1.5 s is expected to leave 0.5 s, so 0.55 s
        // (33 frames) fires once; single is read after Run.
        Assert.Equal((0.5f, 1, 1), (timer.GetTimeRemaining(), Run(timer, 0.55f), single));
    }

    [Fact]
    public void SeedBag_FirstIsPickedUpAndSecondLetsThePlayerThrough()
    {
        PlayerTrail trail = scene.player.GetComponent<PlayerTrail>();
        BoxCollider2D second = scene.secondBag.GetComponent<BoxCollider2D>();
        // Both touches come before any step, so the first bag only leaves the live list at the
        // step after them.
        Touch(scene.firstBag, trail);
        Touch(second, trail);
        Engine.Step(Frame);
        Assert.Same(second.gameObject, GameObject.FindGameObjectWithTag("SeedBag"));
        // The first bag is expected to give the seed, a limit of 40 and scale 1.4, and to turn the
        // remaining bag into a trigger.
        Assert.Equal((true, 40, 1.4f, true), (trail.hasSeed, trail.poopLimit, scene.player.transform.localScale.x, second.isTrigger));
        // Leaving the second bag's trigger is expected to make it solid again.
        Enter(second, "OnTriggerExit2D");
        Assert.False(second.isTrigger);
    }

    [Fact]
    public void Portal_TakesThePlayerToTheOtherPortal()
    {
        // One step with left held sets the facing before the portal is entered.
        Input.SetAxis("Horizontal", -1f);
        Engine.Step(Frame);
        Enter(scene.portalA);
        Scene.Play(1f);
        // With left facing, a second in the portal is expected to bring the player to A's landing
        // point and turn chonkobo to 120.
        Assert.Equal((scene.portalA.landingPoint.position, 120f), (scene.player.transform.position, chonkobo.eulerAngles.z));
        // A ground contact at the landing point is expected to play tp in and hide chonkobo on the
        // next step.
        Touch(body, scene.ground.transform);
        Engine.Step(Frame);
        Assert.Equal(("PlayOneShot: tp in", false), (console.ToString().Trim(), chonkobo.gameObject.activeSelf));
        Input.SetAxis("Horizontal", 1f);
        Scene.Play(0.95f);
        // Portal B is expected to be reached, with chonkobo reset and shown; x is expected to stay
        // -5 although right is held.
        Assert.Equal((scene.portalB.transform.position, 0f, true, -5f), (scene.player.transform.position, chonkobo.eulerAngles.z, chonkobo.gameObject.activeSelf, body.velocity.x));
        Assert.EndsWith("tp out", console.ToString().Trim());
        Scene.Play(0.1f);
        // Another 0.1 s is expected to return control: speed 5 times axis 1.
        Assert.Equal(5f, body.velocity.x);
    }

    [Fact]
    public void Portal_SpinsByFacingButNotWhileCarryingAndLocksTheDestinationUntilLeft()
    {
        Enter(scene.portalA);
        Engine.Step(Frame);
        scene.player.GetComponent<PlayerTrail>().hasSeed = true;
        Engine.Step(Frame);
        body.velocity = new Vector2(0f, 0f);
        Enter(scene.portalB);
        // While carrying, entering the locked destination B is expected to turn chonkobo by -2 and
        // add no upward speed.
        Assert.Equal((-2f, 0f), (chonkobo.eulerAngles.z, body.velocity.y));
        Enter(scene.portalB, "OnTriggerExit2D");
        Enter(scene.portalB);
        // Only after the player has left B's trigger is entering it again expected to launch the
        // player at jumpForce 8.
        Assert.Equal(8f, body.velocity.y);
    }

    [Fact]
    public void PlayerMovement_InputMovesTurnsAndJumpsFromTheGroundUnlessTeleporting()
    {
        // The ground contact is sent by hand before the steps, so the jump two steps later is
        // allowed.
        Touch(body, scene.ground.transform);
        Input.SetAxis("Horizontal", -1f);
        Engine.Step(Frame);
        Assert.Equal(-5f, body.velocity.x);
        Input.SetAxis("Horizontal", 0f);
        Input.PressButton("Jump");
        Engine.Step(Frame);
        // Axis 0 gives x 0 but keeps the left facing; the button pressed this step gives y 8.
        Assert.Equal((new Vector2(0f, 8f), true), (body.velocity, scene.playerMovement.GetIsLeft()));
        body.velocity = new Vector2(0f, 0f);
        Touch(body, scene.ground.transform, "OnCollisionExit2D");
        // The bag is not tagged Ground, so after the exit above the player stays ungrounded.
        Touch(body, scene.firstBag);
        scene.playerMovement.SetIsTeleporting(true);
        Input.SetAxis("Horizontal", 1f);
        Engine.Step(Frame);
        // While teleporting, input is skipped, so x keeps the 0 set above.
        Assert.Equal(0f, body.velocity.x);
        scene.portalA.UnlockMovement();
        Input.PressButton("Jump");
        Engine.Step(Frame);
        // UnlockMovement is expected to clear the lock: x follows input again, while the jump is
        // refused off the ground.
        Assert.Equal(new Vector2(5f, 0f), body.velocity);
    }

    [Fact]
    public void Clock_RunsFromTheStartUntilFinishAndKeepsTheLowestTime()
    {
        Scene.Play(1f);
        // Before StartGame, the clock text is expected to stay unset.
        Assert.Null(scene.timerHandler.timerText.text);
        scene.gameManager.StartGame();
        Scene.Play(75.5f);
        scene.timerHandler.Finish();
        Scene.Play(1f);
        scene.highscoreManager.SetTime(80f);
        // Finish is expected to stop the clock, so the second after it is not counted, and 80 s
        // does not beat 75.5 s.
        Assert.Equal(75.5f, scene.timerHandler.GetFinalTime(), 2);
        Assert.Equal(("01:15.50", "01:15.50"), (scene.timerHandler.timerText.text, scene.highscoreManager.highscoreText.text));
    }

    [Fact]
    public void Dropping_ShrinksAndIsGoneAfterSixtySeconds()
    {
        Scene.Play(30f - Frame);
        Assert.Equal(0.65f, scene.dropping.transform.localScale.y, 3);
        Scene.Play(29.9f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Dropping"));
        // The constructor's frame plus the first play reaches 30 s; 29.9 s more reaches 59.9 s
        // with the dropping still live, and 0.2 s more passes 60 s.
        Scene.Play(0.2f);
        Assert.Null(GameObject.FindGameObjectWithTag("Dropping"));
    }

    [Fact]
    public void Sound_PlaysTheNamedClipOnly()
    {
        scene.audioManager.PlaySFX(scene.audioData, "tp out");
        scene.audioManager.PlaySFX(scene.audioData, "quack");
        // A missing clip only logs its name; the found clip shows up through the stub's
        // PlayOneShot line.
        Assert.Equal("PlayOneShot: tp out\nNo sound named quack", console.ToString().Trim());
    }
}
