/*
 * Keeps a single delegate object alive across scenes. The first instance persists, increments
 * GameInfo.LaunchTimes, runs OnFirstLaunch when the count reaches 1, then OnGameWillLaunch, and
 * later OnGameDidLaunched from Start. Later duplicates destroy themselves.
 */
using UnityEngine;

public class BTGameDelegate : MonoBehaviour
{
    static BTGameDelegate instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            GameInfo.LaunchTimes++;
            if (GameInfo.LaunchTimes == 1)
            {
                OnFirstLaunch();
            }
            OnGameWillLaunch();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        OnGameDidLaunched();
    }

    protected virtual void OnFirstLaunch()
    {
    }

    protected virtual void OnGameWillLaunch()
    {
    }

    protected virtual void OnGameDidLaunched()
    {
    }
}
