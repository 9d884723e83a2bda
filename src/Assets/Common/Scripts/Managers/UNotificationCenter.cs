/*
 * Keeps one instance across scene loads. The first instance to wake becomes Instance and survives
 * loads, and any later copy destroys its own GameObject.
 */
using UnityEngine;

public class UNotificationCenter : MonoBehaviour
{
    static UNotificationCenter instance;

    public static UNotificationCenter Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

}
