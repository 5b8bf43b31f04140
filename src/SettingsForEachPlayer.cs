/*
 * Sets the X and O panel and text colors from a palette read in pairs. Even entries supply panel
 * colors and odd entries supply text colors. Each chosen text color is mirrored into GM.Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class Player
{
    public Image panel;
    public Text text;
    public Button button;

}

[Serializable]
public class PlayerColor
{
    public Color panelColor;
    public Color textColor;

}
public class SettingsForEachPlayer : MonoBehaviour
{
    public Player playerX;
    public Player playerO;
    /// <summary>
    /// Palette read in pairs. Start reads entries 0 to 3, so at least four are needed.
    /// </summary>
    public PlayerColor[] plaersColors;
    int plaersColorsLenght;

    /// <summary>
    /// One cursor shared by both change methods, so alternating X and O presses walk through the
    /// same palette cycle.
    /// </summary>
    int index;
    // Use this for initialization
    void Start()
    {
        index = 0;
        plaersColorsLenght = plaersColors.Length;
        Debug.Log("Legnth : " + plaersColorsLenght);


        playerX.panel.color = plaersColors[0].panelColor;
        playerX.text.color = plaersColors[1].textColor;
        playerO.panel.color = plaersColors[2].panelColor;
        playerO.text.color = plaersColors[3].textColor;
        Debug.Log(plaersColors[0].panelColor.ToString() + "\n" + plaersColors[1].textColor.ToString() + "\n" + plaersColors[2].panelColor.ToString() + "\n" + plaersColors[3].textColor.ToString());
        //chaning player x settings
        playerX.text.text = "X";
        playerO.text.text = "O";

        GM.Instance.playerXColor = playerX.text.color;
        GM.Instance.playerOColor = playerO.text.color;



    }

    //for player X text and panal color overlap
    public void ChangePlayerXColor()
    {

        // Wraps when no full pair remains. With six entries the cursor goes 0, 2, 4, 6 and then
        // back to 0, so it uses pairs (0,1), (2,3) and (4,5).
        if (index >= plaersColorsLenght - 1)
        {
            index = 0;
        }
        playerX.panel.color = plaersColors[index].panelColor;
        playerX.text.color = plaersColors[index + 1].textColor;

        GM.Instance.playerXColor = playerX.text.color;
        index += 2;
    }

    //for player O text and panal color overlap
    public void ChnagePlayerOColor()
    {

        // Uses the same wrap rule and the same shared cursor as ChangePlayerXColor.
        if (index >= plaersColorsLenght - 1)
        {
            index = 0;
        }
        playerO.panel.color = plaersColors[index].panelColor;
        playerO.text.color = plaersColors[index + 1].textColor;
        GM.Instance.playerOColor = playerO.text.color;
        index += 2;
    }
}
