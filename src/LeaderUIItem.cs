/*
 * One leaderboard row that writes its rank, player name and best score into three UI Text labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderUIItem : MonoBehaviour
{
    [SerializeField] private Text orderText;
    [SerializeField] private Text playerNameText;
    [SerializeField] private Text bestScoreText;
    
    
    public void SetInfo(string order, string playerName, string best)
    {
        orderText.text = order;
        playerNameText.text = playerName;
        bestScoreText.text = best;
    }
}
