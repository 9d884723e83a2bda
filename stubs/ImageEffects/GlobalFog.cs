// Stand-in for Unity's Standard Assets GlobalFog image effect: keeps its height; the effect itself is a renderer's and is not rebuilt.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class GlobalFog : MonoBehaviour
    {
        public float height = 1.0f;
    }
}
