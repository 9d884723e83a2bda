/*
 * Selecting this skin prepares the player from its prefab.
 */
using UnityEngine;

public class BallSkinItem : GameSkinItemBase
{
    void OnSkinItemSelected(SkinItem item)
    {
        MainGameController.Instance.PreparePlayer(SkinPrefab);
    }

    void OnSkinItemUnselected(SkinItem item)
    {
    }
}
