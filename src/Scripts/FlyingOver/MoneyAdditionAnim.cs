/*
 * Plays a pooled particle explosion under explosionParent on each ShowMoneyAddtionAnim call. An
 * inactive explosion is reused, or a new one is made at the parent's origin. Its x stays 0, so the
 * DOLocalMoveX tween only times two seconds before the explosion is deactivated and becomes free
 * again.
 */
using UnityEngine;
using DG.Tweening;

public class MoneyAdditionAnim : MonoBehaviour, ItemPool<GameObject>.IsItemAvailable
{
    [SerializeField]
    GameObject explosionPrefab;
    
    [SerializeField]
    Transform explosionParent;

    ItemPool<GameObject> explosionPool;

    void Awake()
    {
        explosionPool = new ItemPool<GameObject>(1, 3, this);
    }

    public void ShowMoneyAddtionAnim()
    {
        ExplosionEffect();
    }

    void ExplosionEffect()
    {
        var exp = explosionPool.GetAvailableItem(0);
        if (exp == null)
        {
            exp = Instantiate(explosionPrefab, explosionParent);
            exp.transform.localPosition = Vector3.zero;
            explosionPool.PushNewItemInstance(0, exp);
        }

        exp.SetActive(true);
        exp.GetComponent<ParticleSystem>().Play();
        exp.transform.DOLocalMoveX(0, 2).onComplete = () =>
        {
            exp.SetActive(false);
        };
    }

    bool ItemPool<GameObject>.IsItemAvailable.IsItemAvailable(GameObject item)
    {
        return !item.activeSelf;
    }
}
