/*
 * Tracks one selected component and notifies both sides of a change by message. For a T named X,
 * the old item gets OnXUnselected and the new one gets OnXSelected, each with itself as the
 * argument. Reselecting the same item still sends both messages.
 */
using UnityEngine;

public class CollectionView<T> : MonoBehaviour where T : Component
{
    T selectedItem;

    public T SelectedItem
    {
        get { return selectedItem; }
        set
        {
            if (selectedItem != null)
            {
                selectedItem.SendMessage("On" + typeof(T).Name + "Unselected", selectedItem, SendMessageOptions.DontRequireReceiver);
            }
            selectedItem = value;
            selectedItem.SendMessage("On" + typeof(T).Name + "Selected", selectedItem, SendMessageOptions.DontRequireReceiver);
        }
    }
}
