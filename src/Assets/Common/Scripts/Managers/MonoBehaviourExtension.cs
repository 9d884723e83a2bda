/*
 * DelayInvoke runs an action after a number of seconds of scaled game time, in a coroutine owned
 * by the given behaviour. It therefore stops if that object is deactivated first. The RandomRange
 * helpers ignore the behaviour; the int version excludes max.
 */
using System;
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExtension
{
    /// <summary>
    /// 延迟一段游戏时间后执行
    /// </summary>
    public static Coroutine DelayInvoke(this MonoBehaviour behaviour, float seconds, Action action)
    {
        return behaviour.StartCoroutine(Delay(seconds, action));
    }

    static IEnumerator Delay(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    public static int RandomRange(this MonoBehaviour behaviour, int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    public static float RandomRange(this MonoBehaviour behaviour, float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }
}
