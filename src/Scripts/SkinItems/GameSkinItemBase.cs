/*
 * A skin entry with a prefab, a price and a lock label. Lock state is derived, not stored here. A
 * skin is unlocked when its price is 0 or when PlayerWarehouse records its prefab's name. Setting
 * Unlocked records it. Setting Locked never relocks and only refreshes. Each refresh shows the
 * lock label while locked and broadcasts OnRefresh to this object and its children.
 */
using UnityEngine;

public class GameSkinItemBase : MonoBehaviour
{
    public enum LockState
    {
        Locked,
        Unlocked,
    }

    [SerializeField]
    GameObject skinPrefab;
    [SerializeField]
    string skinLockInfo;
    [SerializeField]
    int price;
    [SerializeField]
    GameObject lockLabel;

    public GameObject SkinPrefab
    {
        get { return skinPrefab; }
    }

    public string SkinLockInfo
    {
        get { return skinLockInfo; }
    }

    public int Price
    {
        get { return price; }
    }

    public LockState SkinLockState
    {
        get
        {
            // Price 0 counts as unlocked regardless of the warehouse. Renaming the prefab changes
            // the key that is checked.
            return price == 0 || PlayerWarehouse.IsSkinUnlocked(skinPrefab.name) ? LockState.Unlocked : LockState.Locked;
        }
        set
        {
            if (value == LockState.Unlocked)
            {
                PlayerWarehouse.UnlockItemSkin(skinPrefab.name);
            }
            Refresh();
        }
    }

    void OnEnable()
    {
        Refresh();
    }

    void Refresh()
    {
        lockLabel.SetActive(SkinLockState == LockState.Locked);
        BroadcastMessage("OnRefresh", this, SendMessageOptions.DontRequireReceiver);
    }
}
