/*
 * Provides a frame-driven countdown that invokes its listeners when elapsed time reaches
 * targetTime. Timers start stopped; StartTimer resets and runs them, and the owner must call
 * UpdateTime or UpdateRealtime every frame, because nothing advances on its own. A non-repeating
 * timer stops after firing, and a repeating one resets to zero and keeps running. Ended means
 * stopped, which is also true before the first start and while paused.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TimerFunction
{
    public class Timer
    {
        private float duration;
        private float targetTime;
        private bool isRepeat;
        private bool isStop;

        private Timer timer;
        private UnityEvent executeEvent;

        public Timer(Timer t, float _targetTime, bool _isRepeat)
        {
            duration = 0;
            targetTime = _targetTime;
            isRepeat = _isRepeat;
            isStop = true;
            executeEvent = new UnityEvent();
            timer = t;
        }

        /// <summary>
        /// Builds a timer only when the given reference is null; otherwise it logs and returns the
        /// existing timer unchanged, ignoring the new target and repeat flag.
        /// </summary>
        public static Timer CreateTimer(Timer t, float _targetTime, bool _isRepeat)
        {
            if(t == null) return new Timer(t, _targetTime, _isRepeat);
            Debug.Log("This Timer Already In Used!");
            return t;
        }

        /// <summary>
        /// Unlike ResumeTimer, this discards any elapsed time.
        /// </summary>
        public void StartTimer()
        {
            isStop = false;
            duration = 0;
        }

        public void EndTimer()
        {
            isStop = true;
            duration = 0;
        }

        public void UpdateTime()
        {
            if (isStop) return;
            duration += Time.deltaTime;
            // A non-repeating timer stops after firing and keeps its elapsed duration until the
            // next StartTimer.
            // A repeating one starts its count over.
            if (duration >= targetTime)
            {
                // Listeners run before the stop or restart. A repeating restart drops any
                // overshoot, e.g. target 1 and elapsed 1.03 restart at 0, not 0.03.
                executeEvent.Invoke();
                if (!isRepeat) isStop = true;
                else Restart();
            }
        }

        /// <summary>
        /// Uses unscaled delta, so counting continues while Time.timeScale is zero.
        /// </summary>
        public void UpdateRealtime()
        {
            if (isStop) return;
            duration += Time.unscaledDeltaTime;
            if (duration >= targetTime)
            {
                executeEvent.Invoke();
                if (!isRepeat) isStop = true;
                else Restart();
            }
        }

        public void PauseTimer()
        {
            isStop = true;
        }

        public void ResumeTimer()
        {
            isStop = false;
        }

        public void AddListener(UnityAction a)
        {
            executeEvent.AddListener(a);
        }
        public void RemoveListener(UnityAction a)
        {
            executeEvent.RemoveListener(a);
        }

        /// <summary>
        /// Lowering elapsed lengthens the wait, e.g. target 5, elapsed 3, AddTimeRemaining(2)
        /// leaves 4 remaining; elapsed may go negative.
        /// </summary>
        public void AddTimeRemaining(float time)
        {
            duration -= time;
        }

        /// <summary>
        /// Can push elapsed past the target, which fires on the next update call.
        /// </summary>
        public void DeductTimeRemaining(float time)
        {
            duration += time;
        }

        public void OverrideTargetTime(float time)
        {
            targetTime = time;
        }

        public void Restart()
        {
            duration = 0;
        }

        /// <summary>
        /// Refuses only when more than one persistent listener exists; RemoveAllListeners clears
        /// runtime listeners, so any persistent ones keep firing alongside the new one.
        /// </summary>
        public void OverrideSingleMethod(UnityAction a)
        {
            if(executeEvent.GetPersistentEventCount() > 1)
            {
                Debug.Log("Has more than 2 registered persistent listeners");
                return;
            }
            executeEvent.RemoveAllListeners();
            executeEvent.AddListener(a);
        }

        public static float GetTimeElapsed(Timer t)
        {
            return t.duration;
        }

        public static float GetTimeRemaining(Timer t)
        {
            return t.targetTime - t.duration;
        }

        public static float GetTimePercentage(Timer t)
        {
            // Scale is 0 to 100, e.g. 1.5 of 3 seconds gives 50; a zero target yields infinity or
            // NaN.
            return (t.duration / t.targetTime) * 100;
        }

        public static bool GetIsEnded(Timer t)
        {
            return t.isStop;
        }

        public float GetTimeElapsed()
        {
            return duration;
        }

        public float GetTimeRemaining()
        {
            return targetTime - duration;
        }

        public float GetTimePercentage()
        {
            return (duration / targetTime) * 100;
        }

        public bool GetIsEnded()
        {
            return isStop;
        }
    }
}
