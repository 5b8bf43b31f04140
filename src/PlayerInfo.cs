using System;
using UnityEngine.UI;

/// <summary>
/// One side on the board: whether it is on turn, its score and its panel's UI pieces.
/// </summary>
[Serializable]
public class PlayerInfo
{
    public bool playaActive;
    public int playerScore;
    public Text playerText;
    public Image panel;
    public Button playerButton;
}
