/*
 * Pooled collectible coin: a player trigger turns off its collider and model, adds 1 money to the
 * HUD and plays a sound and pickup effect. OnReset, broadcast when the generator reuses the coin,
 * restores the visible, collidable state and stops any following.
 */
using UnityEngine;
using DG.Tweening;

public class Coin : MonoBehaviour
{
    [SerializeField]
    AudioClip collectionEffect;
    [SerializeField]
    GameObject collectionAnim;
    [SerializeField]
    GameObject coin;

    void Awake()
    {
        OnReset();
    }

    void OnReset()
    {
        collectionAnim.SetActive(false);
        coin.SetActive(true);
        GetComponent<Collider>().enabled = true;
        GetComponent<TargetFollow>().StopFollow();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The collider goes off before scoring so further trigger contacts on this coin can't
            // add money again.
            GetComponent<Collider>().enabled = false;
            coin.SetActive(false);
            CurvyMainGameController.Instance.gameHUD.AddMoney(1);
            PlayCollectAnim();
        }
    }

    void PlayCollectAnim()
    {
        GetComponent<TargetFollow>().StopFollow();
        AudioManager.PlayEffect(collectionEffect, 1);
        collectionAnim.SetActive(true);
        coin.SetActive(false);
        // The callback hides the effect and detaches the coin from any parent that it followed.
        this.DelayInvoke(3, () =>
        {
            collectionAnim.SetActive(false);
            transform.SetParent(null);
        });
    }

    public void StartFollow(Transform transform)
    {
        GetComponent<TargetFollow>().StartFollow(transform);
    }
}
