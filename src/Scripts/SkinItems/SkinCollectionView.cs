/*
 * A CollectionView of SkinItem entries that adds no members.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinCollectionView : CollectionView<SkinItem>
{
}
