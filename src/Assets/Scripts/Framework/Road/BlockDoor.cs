/*
 * A blocking door: while a game is running, the Player entering its trigger ends the game and
 * plays the player's own AudioSource.
 */
using UnityEngine;

public class BlockDoor : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (!GameController.Instance.IsGaming)
            return;

        if (other.CompareTag("Player"))
        {
            // 退出游戏
            CurvyMainGameController.Instance.GameOver();
            AudioManager.PlayEffect(other.GetComponent<AudioSource>());
            return;
        }
    }
}
