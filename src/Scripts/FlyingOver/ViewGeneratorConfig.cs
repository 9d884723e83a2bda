/*
 * Inspector settings for one scenery kind: prefab, minimum spacing, spawn interval range and
 * random offset box.
 */
using UnityEngine;

public class ViewGeneratorConfig : MonoBehaviour
{
    [SerializeField]
    public GameObject prefab;

    [SerializeField]
    public float minViewDistance;

    [SerializeField]
    public RangeFloatSerializable generateTimeInterval;

    [SerializeField]
    public Vector3 positionAdditionStart;

    [SerializeField]
    public Vector3 positionAdditionEnd;
}
