/*
 * Passes a click on this item to the nearest SkinPanel found from it upward.
 */
using UnityEngine;

public class SkinItem : MonoBehaviour
{
    public void OnClick()
    {
        GetComponentInParent<SkinPanel>().OnSkinItemClick(this);
    }
}
