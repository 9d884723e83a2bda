/**
 * HUD
 * 游戏界面的HUD，显示得分和金币统计
 * */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameHUD : MonoBehaviour
{
    [SerializeField]
    Text scoreText;
    [SerializeField]
    Text moneyText;

    public int Score { get; private set; }
    public int Money { get; private set; }
    public int Combo { get; private set; }

    /// <summary>
    /// Calling AddScore(0) and AddMoney(0) refreshes both labels from zero without changing the
    /// saved money.
    /// </summary>
    void Start()
    {
        Score = 0;
        AddScore(0);
        Money = 0;
        AddMoney(0);
    }

    public void AddScore(int scoreAddition)
    {
        Score += scoreAddition;
        if (scoreText != null)
        {
            scoreText.text = Score.ToString();
        }
    }

    public void AddMoney(int moneyAddition)
    {
        Money += moneyAddition;
        // Each gain is also written at once to the saved PlayerWarehouse total.
        PlayerWarehouse.PlayerMoney += moneyAddition;
        if (moneyText != null)
        {
            moneyText.text = Money.ToString();
        }
    }

    /// <summary>
    /// Keeps the highest combo of the run; a lower value is ignored, so 5 followed by 3 leaves 5.
    /// </summary>
    public void UpdateCombo(int combo)
    {
        if (combo > Combo)
        {
            Combo = combo;
        }
    }
}
