/*
 * Manages the second player's name field. It fills in "Player 2" at Start and copies each edit
 * into GM.Instance.playerOInfo, restoring the default when the field is left empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetPlayerOInfo : MonoBehaviour
{

    public PlayersInfo playerOInfo;
    // Use this for initialization
    void Start()
    {
        SetDefualteNames();
    }
    /// <summary>
    /// Sets a black placeholder, standard input and the default name, and pushes that name to GM.
    /// </summary>
    void SetDefualteNames()
    {
        playerOInfo.playerColor = Color.black;
        playerOInfo.playerInputFiled.placeholder.color = playerOInfo.playerColor;
        playerOInfo.playerInputFiled.inputType = InputField.InputType.Standard;
        playerOInfo.playerInputFiled.contentType = InputField.ContentType.Standard;
        playerOInfo.playerInputFiled.text = "Player 2";
        playerOInfo.playerName = playerOInfo.playerInputFiled.text;
        GM.Instance.playerOInfo.playerName = playerOInfo.playerName;
    }
    /// <summary>
    /// Copies the typed name to GM first. The default is restored only offline and when the field
    /// is not focused, so a player can clear the field while typing.
    /// </summary>
    public void SetPlayerONames()
    {
        playerOInfo.playerInputFiled.textComponent.color = playerOInfo.playerColor;
        playerOInfo.playerName = playerOInfo.playerInputFiled.text;
        GM.Instance.playerOInfo.playerName = playerOInfo.playerName;
        bool isFoucesd = playerOInfo.playerInputFiled.isFocused;
        if (playerOInfo.playerInputFiled.text.Equals(string.Empty) && GM.Instance.isOnLineMode == false && isFoucesd == false)
        {
            SetDefualteNames();
        }
    }

}
