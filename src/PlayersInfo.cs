/*
 * Serializable bundle of one player's color, name input field and entered name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class PlayersInfo
{
    public Color playerColor;
    public InputField playerInputFiled;
    public string playerName;
}
