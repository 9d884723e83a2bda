/*
 * A tips overlay built by GetPanel under a canvas and opened by ShowPanel; any key press or touch
 * while it is active hides it, runs the stored callback and destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TipsPanel : MonoBehaviour
{
    Action closeCallback;

    protected virtual void Update()
    {
        // touchCount includes held touches, so a finger still down closes the panel on its first
        // active frame.
        if (Input.anyKeyDown || Input.touchCount > 0)
        {
            ClosePanel();
        }
    }

    private void ClosePanel()
    {
        this.gameObject.SetActive(false);
        if (closeCallback != null) closeCallback();
        Destroy(this.gameObject);
    }

    public void ShowPanel(Action closeCallback = null)
    {
        this.closeCallback = closeCallback;

        this.gameObject.SetActive(true);
    }

    static public TipsPanel GetPanel(GameObject tipsPanelPrefab, Canvas canvas)
    {
        return Instantiate(tipsPanelPrefab, canvas.transform).GetComponent<TipsPanel>();
    }
}
