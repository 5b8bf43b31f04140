/*
 * Fills each player's on-board panel with the name from GM, the player's color and the current
 * score from LineControllerChecker2.Instance. Start fills both panels. UpdatePlayerScore later
 * refreshes only the score text of whichever player is active.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Inspector-set UI references and cached name and score for one side's panel.
/// </summary>
[System.Serializable]
public class GameBoardPanelInfo
{
    public Image playerImage;
    public string playerName;
    public int playerScore;
    public Text text;
    public Text playerNameText;
    public Text scoreText;
}
public class GameBoardInfo : MonoBehaviour
{
    public GameBoardPanelInfo playerXPanelInfo;
    public GameBoardPanelInfo playerOPanelInfo;
    // Use this for initialization
    void Start()
    {
        SetGameBoardPlayerInfo();
    }

    public void SetGameBoardPlayerInfo()
    {
        SetPlayerXBoardInfo();
        SetPlayerOBoardInfo();
    }

    /// <summary>
    /// The name gets a leading space, and the name and score texts copy the color from the panel's
    /// text field.
    /// </summary>
    void SetPlayerXBoardInfo()
    {

        playerXPanelInfo.playerName = GM.Instance.playerXInfo.playerName;
        playerXPanelInfo.text.color = GM.Instance.playerXColor;
        playerXPanelInfo.playerNameText.text = " " + playerXPanelInfo.playerName;
        playerXPanelInfo.playerNameText.color = playerXPanelInfo.text.color;
        playerXPanelInfo.scoreText.color = playerXPanelInfo.text.color;
        playerXPanelInfo.scoreText.text = "Score : " + LineControllerChecker2.Instance.playerX.playerScore.ToString();


    }

    void SetPlayerOBoardInfo()
    {

        playerOPanelInfo.playerName = GM.Instance.playerOInfo.playerName;
        playerOPanelInfo.text.color = GM.Instance.playerOColor;
        playerOPanelInfo.playerNameText.text = " " + playerOPanelInfo.playerName;
        playerOPanelInfo.playerNameText.color = playerOPanelInfo.text.color;
        playerOPanelInfo.scoreText.color = playerOPanelInfo.text.color;
        playerOPanelInfo.scoreText.text = "Score : " + LineControllerChecker2.Instance.playerO.playerScore.ToString();



    }

    /// <summary>
    /// X is checked first. If X is active, only X's score is redrawn. If neither player is flagged
    /// active, nothing changes.
    /// </summary>
    public void UpdatePlayerScore()
    {
        if (LineControllerChecker2.Instance.playerX.playaActive)
        {
            playerXPanelInfo.scoreText.text = "Score : " + LineControllerChecker2.Instance.playerX.playerScore.ToString();
        }
        else if (LineControllerChecker2.Instance.playerO.playaActive)
        {
            playerOPanelInfo.scoreText.text = "Score : " + LineControllerChecker2.Instance.playerO.playerScore.ToString();
        }
    }


}
