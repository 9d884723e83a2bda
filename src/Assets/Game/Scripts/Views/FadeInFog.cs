/*
 * Eases a GlobalFog's height toward targetFogHight, or toward this object's own Y when
 * targetOnSelf is set. Reset restores initFogHight and disables the component, and StartFadeIn
 * enables it. Update turns itself off once the height exactly equals the target.
 */
using UnityEngine;

using UnityStandardAssets.ImageEffects;

public class FadeInFog : MonoBehaviour {
    GlobalFog gf;
    public float initFogHight;
    public float targetFogHight;

    public bool targetOnSelf;
    
    public float duration;
	// Use this for initialization
	void Awake () {
        gf = GetComponent<GlobalFog>();
        Reset();
	}
	
	// Update is called once per frame
	void Update () {
        if(targetOnSelf)
        {
            targetFogHight = transform.position.y;
        }
        if(gf.height != targetFogHight)
        {
            // Each frame closes Time.deltaTime / duration of the remaining gap, for example 0.02 /
            // 2 = 1%.
            gf.height = Mathf.Lerp(gf.height, targetFogHight, Time.deltaTime / duration);
        }else{
            this.enabled = false;
        }
	}

    public void Reset()
    {
        gf.height = initFogHight;
        this.enabled = false;
    }

    public void StartFadeIn()
    {
        this.enabled = true;
    }
}
