/*
 * Holds the ball on the first Jumper it touches after spawning, reports readiness to
 * GameController, and turns gravity off.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerOnRoad : MonoBehaviour
{
    private bool ready = false;

    void OnSpawn()
    {
        this.ready = false;
    }

    void OnTriggerEnter(Collider other)
    {
        //将球停在跳板上
        if (!ready)
        {
            // The ready flag is the real guard, since Unity still sends trigger messages to a
            // disabled component.
            if (other.CompareTag("Jumper"))
            {
                this.ready = true;
                GameController.Instance.SetPlayerReady();
                var rb = this.GetComponent<Rigidbody>();
                rb.useGravity = false;
                this.enabled = false;
            }
        }
    }
}
