using UnityEngine;
using UnityEngine.UI;

//This script is responsible for changing the color of player X and the color of each player's board in the settings.
//advantages of this script:
//To ensure that all boards are assigned and already exist, the script was placed in the first board that already exists from the beginning of the game so that it can be reached easily.
//Disadvantages of which script:
//When you play the game again, you will find that the value of the player's opposite name is not displayed correctly.
//as we know that each board has two texts. when we change the color, the two boards are different

//Use the tog of the two boards to change the color when switching from one board to another, but there is a problem. 
//When you play the game again, the hue of the tog does not appear with its right value, but always appears with the first value
//The basis in creating the script is that when changing the color of tog in one of the boards, the other board should not take this way because each board needs to have its own color with a name.
public class SetXColor : MonoBehaviour
{
    public ToggleGroup toggle;
    /// <summary>
    /// Needs at least three toggles: 0 red, 1 blue, 2 yellow.
    /// </summary>
    public Toggle[] colorToggles;

    public Text playerXText;
    public Text fristMoveXColor;

    void Start()
    {
        InitColorToggles();
    }

    /// <summary>
    /// The first toggle found on decides the colour. With none on, the X colour is left unchanged.
    /// </summary>
    public void SetPlayerXColor()
    {
        if (colorToggles[0].isOn)
        {
            GM.Instance.playerXColor = Color.red;
            playerXText.color = GM.Instance.playerXColor;
            // The first-move label copies the X name colour so the two stay matched.
            fristMoveXColor.color = playerXText.color;
        }
        else if (colorToggles[1].isOn)
        {
            GM.Instance.playerXColor = Color.blue;
            playerXText.color = GM.Instance.playerXColor;
            fristMoveXColor.color = playerXText.color;
        }
        else if (colorToggles[2].isOn)
        {
            GM.Instance.playerXColor = Color.yellow;
            playerXText.color = GM.Instance.playerXColor;
            fristMoveXColor.color = playerXText.color;
        }
    }

    /// <summary>
    /// Every pass writes the same three toggles, so X starts on red, unlike O's yellow. An empty
    /// array skips this. A non-empty array shorter than three throws.
    /// </summary>
    void InitColorToggles()
    {
        for (int i = 0; i < colorToggles.Length; ++i)
        {
            colorToggles[0].isOn = true;
            colorToggles[1].isOn = false;
            colorToggles[2].isOn = false;
        }
    }
}
