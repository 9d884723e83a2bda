/*
 * Inspector holder for a single road material reference.
 */
using UnityEngine;

public class RoadConfig : MonoBehaviour
{
    public Material roadMaterial;
}
