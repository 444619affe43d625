// The engine's part: frames, keys, and the contacts that the physics engine would report.
using System;
using UnityEngine;

// Scene's constructor only builds objects and sets fields; every behaviour's Awake waits for the
// first engine step, so nothing may be sent or called before that step.
Scene scene = new Scene();
GameObject player = scene.player;
Rigidbody2D body = player.GetComponent<Rigidbody2D>();
PlayerTrail trail = player.GetComponent<PlayerTrail>();
Collider2D playerCollider = player.GetComponent<BoxCollider2D>();
Transform chonkobo = scene.playerMovement.chonkobo.transform;

// This one frame runs Awake and Start, which fills the fields that PlayerMovement and the static
// instance fields read, before any contact arrives.
Scene.Play(1f / 60f);
player.SendMessage("OnCollisionEnter2D", new Collision2D(scene.ground));
scene.gameManager.StartGame();
// The axis stays set until it is changed, so each frame of the next half second moves the player
// at 5 × -1 = -5.
Input.SetAxis("Horizontal", -1f);
Scene.Play(0.5f);
Console.WriteLine($"Left held: velocity {body.velocity}, facing left {scene.playerMovement.GetIsLeft()}");
// A pressed button lasts for one step only, because Step clears it; the jump also needs the ground
// contact sent above.
Input.PressButton("Jump");
Scene.Play(1f / 60f);
Console.WriteLine($"Jump on the ground: velocity {body.velocity}");

scene.portalA.gameObject.SendMessage("OnTriggerEnter2D", playerCollider);
player.SendMessage("OnCollisionExit2D", new Collision2D(scene.ground));
Scene.Play(1f);
Console.WriteLine($"Into portal A: drawn to {player.transform.position}, chonkobo spun to {chonkobo.eulerAngles}");
player.SendMessage("OnCollisionEnter2D", new Collision2D(scene.ground));
Scene.Play(1f / 60f);
Console.WriteLine($"Grounded there: chonkobo shown {chonkobo.gameObject.activeSelf}");
Scene.Play(0.5f);
Console.WriteLine($"Out at {player.transform.position}, chonkobo shown {chonkobo.gameObject.activeSelf}");
scene.portalB.gameObject.SendMessage("OnTriggerEnter2D", playerCollider);
Input.SetAxis("Horizontal", 1f);
Scene.Play(0.25f);
Console.WriteLine($"Right held in locked portal B: velocity {body.velocity}, at {player.transform.position}");
Scene.Play(0.25f);
Console.WriteLine($"Movement unlocked: velocity {body.velocity}");

// The frame between the two touches lets the first bag leave the live list, so the tag lookup
// below finds the second bag.
scene.firstBag.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player));
Scene.Play(1f / 60f);
scene.secondBag.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player));
Console.WriteLine($"Bag picked up: hasSeed {trail.hasSeed}, poopLimit {trail.poopLimit}, scale {player.transform.localScale}; the other is a trigger: {GameObject.FindGameObjectWithTag("SeedBag").GetComponent<BoxCollider2D>().isTrigger}");

Console.WriteLine($"Clock running: {scene.timerHandler.timerText.text}");
scene.timerHandler.Finish();
Scene.Play(1f);
Console.WriteLine($"A second after Finish: clock {scene.timerHandler.timerText.text}, highscore {scene.highscoreManager.highscoreText.text}");
// Time.time already counts every frame so far, so this runs only what is left until 30 s; Play
// rounds the time to whole frames.
Scene.Play(30f - Time.time);
Console.WriteLine($"Dropping scale at {Time.time:F2} s: {scene.dropping.transform.localScale}");
Scene.Play(30.1f);
Console.WriteLine($"Dropping left at {Time.time:F2} s: {GameObject.FindGameObjectWithTag("Dropping") != null}");
