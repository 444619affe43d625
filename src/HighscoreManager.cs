/*
 * Keeps the lowest time ever passed to SetTime and shows it as minutes, seconds and hundredths.
 */
using System;
using TMPro;
using UnityEngine;

public class HighscoreManager : MonoBehaviour
{
    public static HighscoreManager instance;
    public TextMeshProUGUI highscoreText;
    /// <summary>
    /// MaxValue lets the first time always win.
    /// </summary>
    private float bestTime = float.MaxValue;

    private void Awake()
    {
        instance = this;
    }

    public void SetTime(float time)
    {
        if (time < bestTime)
        {
            bestTime = time;
            // For example, 75.5 s shows as 01:15.50; a time equal to the best one changes nothing.
            highscoreText.text = TimeSpan.FromSeconds(bestTime).ToString(@"mm\:ss\.ff");
        }
    }
}
