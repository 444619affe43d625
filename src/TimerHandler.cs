/*
 * Shows a running clock from Begin while the game has started, then freezes it on Finish and
 * passes the last shown time to the highscore manager.
 */
using System;
using TMPro;
using UnityEngine;

public class TimerHandler : MonoBehaviour
{
    public static TimerHandler instance;
    private HighscoreManager highscoreManager;
    private GameManager gameManager;
    public TextMeshProUGUI timerText;
    public float startTimer;
    float time;

    private float finalTime;
    private bool isEnd;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        highscoreManager = HighscoreManager.instance;
        gameManager = GameManager.instance;
    }

    // Update is called once per frame
    void Update()
    {
        if (isEnd == true || gameManager.GetIsStart() == false) {
            return;
        }
        // Until Begin is called, startTimer keeps its Inspector value.
        time = Time.time - startTimer;

        // For example, 75.5 seconds shows 01:15.50; the minutes field wraps after an hour.
        timerText.text = TimeSpan.FromSeconds(time).ToString(@"mm\:ss\.ff");
    }

    public void Begin()
    {
        startTimer = Time.time;
    }

    public void Finish()
    {
        isEnd = true;
        // Uses the value from the last Update, so it can lag the true finish by a frame.
        finalTime = time;
        highscoreManager.SetTime(finalTime);
    }

    public float GetFinalTime()
    {
        return finalTime;
    }
}
