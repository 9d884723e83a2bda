/*
 * Shows the child icon whose name matches a skin's lock info and keeps its index for
 * ShareIconName.
 */
using UnityEngine;

public class LockLabelShareToSns : MonoBehaviour
{
    public string ShareIconName
    {
        get
        {
            return transform.GetChild(shareIconIndex).gameObject.name;
        }
    }

    int shareIconIndex;

    /// <summary>
    /// Empty lock info shows only child 0. Otherwise the child named like the lock info is shown;
    /// if no name matches, all are hidden and the index stays 0.
    /// </summary>
    void OnRefresh(GameSkinItemBase skinItem)
    {
        shareIconIndex = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (string.IsNullOrEmpty(skinItem.SkinLockInfo))
            {
                transform.GetChild(i).gameObject.SetActive(i == shareIconIndex);
            }
            else if (transform.GetChild(i).gameObject.name == skinItem.SkinLockInfo)
            {
                shareIconIndex = i;
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
