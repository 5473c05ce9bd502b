/*
 * Counts whole seconds on a background thread while recording is on, so the main thread can read
 * the count at any time. Recording follows enable, disable and application pause. The thread
 * starts in Awake and ends after OnDestroy clears keepalive. Shared flags are read and written
 * under locks, and the count itself through Interlocked.
 */
using UnityEngine;


using System.Threading;

public class Timer : MonoBehaviour
{
    private ulong seconds;
    private bool recording;
    private bool pausedRecording;

    private bool keepalive = true;

    /// <summary>
    /// Static, so these locks are shared by every Timer instance.
    /// </summary>
    private static readonly object RECORDING_MUTEX = new object();
    private static readonly object KEEPALIVE_MUTEX = new object();

    public void StartRecording()
    {
        lock (RECORDING_MUTEX)
        {
            recording = true;
        }
    }

    /// <summary>
    /// Stops counting while the app is paused and resumes when it comes back, if it was counting.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        lock (RECORDING_MUTEX)
        {
            if (recording && paused)
            {
                recording = false;
                pausedRecording = true;
            }
            else if (pausedRecording && !paused)
            {
                recording = true;
                pausedRecording = false;
            }
        }
    }

    public void StopRecording()
    {
        lock (RECORDING_MUTEX)
        {
            recording = false;
        }
    }

    public void Reset()
    {
        StopRecording();
        // Zeroes the count and leaves recording on, even if it was off before.
        Interlocked.Exchange(ref seconds, 0);
        StartRecording();
    }

    public ulong Seconds()
    {
        return Interlocked.Read(ref seconds);
    }

    private void Awake()
    {
        new Thread(new ThreadStart(timerThread)).Start();
    }

    private void OnEnable()
    {
        StartRecording();
    }

    private void OnDisable()
    {
        StopRecording();
    }

    private void OnDestroy()
    {
        StopRecording();

        lock (KEEPALIVE_MUTEX)
        {
            keepalive = false;
        }
    }

    private void timerThread()
    {
        Debug.Log("timerThread starting");

        while (true)
        {
            // Sleeps before each check, so the thread can run up to a second after OnDestroy. A
            // second is counted only if recording is on at the moment it ends.
            Thread.Sleep(1000);

            if (shouldExit())
            {
                break;
            }

            if (isRecording())
            {
                // Reset may zero seconds meanwhile, so both write it atomically.
                Interlocked.Increment(ref seconds);
            }
        }

        Debug.LogFormat("timerThread exiting. Seconds: {0}", seconds);
    }

    private bool shouldExit()
    {
        bool result = false;

        lock (KEEPALIVE_MUTEX)
        {
            result = !keepalive;
        }

        return result;
    }

    private bool isRecording()
    {
        bool result = false;

        lock (RECORDING_MUTEX)
        {
            result = recording;
        }

        return result;
    }
}
