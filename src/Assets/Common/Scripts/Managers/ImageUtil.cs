/*
 * A coroutine that waits for the end of the frame, after rendering, copies the whole screen into a
 * new Texture2D and passes it to the callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class ImageUtil
{
    /// <summary>
    /// 帧结束后截屏，生成屏幕大小的贴图
    /// </summary>
    public static IEnumerator CreateScreenshotTexture2D(Action<Texture2D> callback)
    {
        yield return new WaitForEndOfFrame();
        var texture = new Texture2D(Screen.width, Screen.height);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        callback(texture);
    }
}
