/*
 * Shows a floating "+N" label for each score gain, and a pooled particle explosion for centre
 * passes. Each call re-enables this object, resets the text to the origin and raises it 10 units
 * in 0.5. Then the object hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScoreAdditionAnim : MonoBehaviour, ItemPool<GameObject>.IsItemAvailable {

    [SerializeField]
    GameObject explosionPrefab;

    [SerializeField]
    Transform explosionParent;

    ItemPool<GameObject> explosionPool;

    [SerializeField]
    Text scoreAddtionText;

    Tweener scoreTwenner;

    void Awake()
    {
        explosionPool = new ItemPool<GameObject>(1, 3, this);
    }

    public void ShowScoreAddtion(int scoreAddtion, bool trigCenter)
    {
        // DOTween's Kill skips the old completion callback, so it can't hide the object during the
        // new label's rise.
        if (scoreTwenner != null)
        {
            scoreTwenner.Kill();
        }
        gameObject.SetActive(true);
        scoreAddtionText.text = "+" + scoreAddtion;
        scoreAddtionText.transform.localPosition = Vector3.zero;
        scoreTwenner = scoreAddtionText.transform.DOLocalMoveY(10, 0.5f);
        scoreTwenner.onComplete = () =>
        {
            gameObject.SetActive(false);
        };

        if (trigCenter)
        {
            ExplosionEffect();
        }
    }

    void ExplosionEffect()
    {
        var exp = explosionPool.GetAvailableItem(0);
        if (exp == null)
        {
            // With no inactive explosion free, a new one is created at the parent's origin and
            // registered in slot 0.
            exp = Instantiate(explosionPrefab, explosionParent);
            exp.transform.localPosition = Vector3.zero;
            explosionPool.PushNewItemInstance(0, exp);
        }

        exp.SetActive(true);
        exp.GetComponent<ParticleSystem>().Play();
        // X is already 0, so the tween only times two seconds; deactivation returns the explosion
        // to the pool.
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
