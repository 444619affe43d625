/*
 * Records that the game has started and begins the timer; StartGame needs TimerHandler.instance to
 * be set already.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    private bool isStart;

    private void Awake()
    {
        instance = this;
    }

    public void StartGame()
    {
        isStart = true;
        TimerHandler.instance.Begin();
    }

    public bool GetIsStart()
    {
        return isStart;
    }
}
