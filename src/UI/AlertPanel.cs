/*
 * Slide-up confirmation dialog. A public ShowAlert places an item in the container, either an
 * instantiated prefab or an image built from a texture. The private overload then sets the texts,
 * stores the confirm callback and slides the panel up from 600 units below in 0.2 s. OnConfirm and
 * OnClose slide it back down; when that slide finishes they destroy the item and hide the panel.
 */
using DG.Tweening;
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AlertPanel : MonoBehaviour
{
    [SerializeField]
    Transform panel;
    [SerializeField]
    Transform itemContainer;
    [SerializeField]
    Text tipsText;
    [SerializeField]
    Text titleText;
    [SerializeField]
    Text confirmText;
    GameObject item;
    Action confirmCallback;

    /// <summary>
    /// Reads and writes the interactable flag of a Button on this same object, so that component
    /// must be present.
    /// </summary>
    public bool Cancelable {
        get {
            return GetComponent<Button>().interactable;
        }

        set {
            GetComponent<Button>().interactable = value;
        }
    }

    public void ShowAlert(GameObject itemPrefab, string title, string tips, string confirm, Action confirmCallback)
    {
        item = Instantiate(itemPrefab, itemContainer);
        ShowAlert(title, tips, confirm, confirmCallback);
    }

    /// <summary>
    /// 弹出面板，提示解锁
    /// </summary>
    public void ShowAlert(Texture2D texture, Vector3 localScale, string title, string tips, string confirm, Action confirmCallback)
    {
        item = new GameObject("Image", typeof(Image));
        item.transform.SetParent(itemContainer);
        // The sprite covers the full texture with its pivot at the centre.
        item.GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector3.one * 0.5f);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = localScale;
        ShowAlert(title, tips, confirm, confirmCallback);
    }
    void ShowAlert(string title, string tips, string confirm, Action confirmCallback)
    {
        this.confirmCallback = confirmCallback;
        titleText.text = title;
        tipsText.text = tips;
        confirmText.text = confirm;
        gameObject.SetActive(true);
        panel.transform.localPosition = Vector3.down * 600;
        panel.DOLocalMove(Vector3.zero, 0.2f);
    }

    public void OnConfirm()
    {
      
        // The callback is copied first because closing can clear the field. It runs immediately,
        // before the slide-down has finished.
        var cacheCallback = this.confirmCallback;
        OnClose();
        if(cacheCallback != null)
        {
            cacheCallback();
        }
        
    }

    public void OnClose()
    {
        // If a new alert opens before the slide ends, item changes. The old item is still
        // destroyed, but the completion returns early, so the new alert keeps its callback and
        // stays visible.
        var closingItem = item;
        panel.DOLocalMove(Vector3.down * 600, 0.2f).onComplete = delegate {
            Destroy(closingItem);
            if (item != closingItem)
            {
                return;
            }
            confirmCallback = null;
            gameObject.SetActive(false);
        };        
    }
}
