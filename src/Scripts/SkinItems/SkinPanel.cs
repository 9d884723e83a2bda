/*
 * Shows the ball and stage skin lists and routes item clicks. An unlocked item becomes the
 * selection of its enclosing SkinCollectionView. A locked item raises onLockedSkinItemClick.
 * ShowPanel stores one close callback and ClosePanel consumes it.
 */
using System;
using UnityEngine;

public class SkinPanel : MonoBehaviour
{
    public delegate void LockedSkinItemClickHandler(SkinPanel sender, GameSkinItemBase skinItem);

    public event LockedSkinItemClickHandler onLockedSkinItemClick;

    public Transform ballsContent;
    public Transform stagesContent;

    Action onClose;

    public GameSkinItemBase[] BallSkins
    {
        // true includes items on inactive objects, so hidden skins are still listed.
        get { return ballsContent.GetComponentsInChildren<GameSkinItemBase>(true); }
    }

    public GameSkinItemBase[] StageSkins
    {
        get { return stagesContent.GetComponentsInChildren<GameSkinItemBase>(true); }
    }

    public void ShowPanel(Action onClose)
    {
        this.onClose = onClose;
        gameObject.SetActive(true);
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
        var callback = onClose;
        // The field is cleared before the call. The callback then runs once per ShowPanel, and a
        // callback that reopens the panel keeps its new onClose.
        onClose = null;
        if (callback != null)
        {
            callback();
        }
    }

    public void OnSkinItemClick(SkinItem item)
    {
        var skin = item.GetComponent<GameSkinItemBase>();
        if (skin.SkinLockState == GameSkinItemBase.LockState.Unlocked)
        {
            item.GetComponentInParent<SkinCollectionView>().SelectedItem = item;
        }
        else if (onLockedSkinItemClick != null)
        {
            onLockedSkinItemClick(this, skin);
        }
    }
}
