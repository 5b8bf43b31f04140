/*
 * Turns the first-move toggles into GM.Instance.fristMove flags and tints the X and O labels with
 * the players' chosen colors. Start sets X to move first. SetFristMove then writes the final
 * flags: toggle 0 means X or the human moves first, and toggle 1 means O or the computer. In
 * player-versus-player mode the computer flag is always cleared.
 */
using UnityEngine;
using UnityEngine.UI;
public class FristMove : MonoBehaviour
{
    public ToggleGroup moveChooserGroup;
    public Toggle[] toggleMove;
    public Text playerXText;
    public Text playerOText;
    // Use this for initialization
    void Start()
    {
        InitMoveToggle();
    }
    /// <summary>
    /// Writes the turn flags from the toggles. If neither toggle is on, the human and computer
    /// flags keep their earlier values. The label colors are refreshed here as well, because the
    /// players may have changed colors since Start.
    /// </summary>
    public void SetFristMove()
    {
        playerXText.color = GM.Instance.playerXColor;
        playerOText.color = GM.Instance.playerOColor;

        if (toggleMove[0].isOn)
        {
            GM.Instance.fristMove.isFristMoveForPlayer = true;
            GM.Instance.fristMove.isFristMoveForComputer = false;
            GM.Instance.fristMove.xPlayerMove = true;
            GM.Instance.fristMove.oPlayerMove = false;
        }
        else if (toggleMove[1].isOn)
        {

            GM.Instance.fristMove.isFristMoveForPlayer = false;
            GM.Instance.fristMove.isFristMoveForComputer = true;
            GM.Instance.fristMove.xPlayerMove = false;
            GM.Instance.fristMove.oPlayerMove = true;
        }
        // With two human players there is no computer turn, so only the X/O side taken from the
        // toggle decides who starts.
        if (GM.Instance.playerVsPlayer)
        {
            GM.Instance.fristMove.isFristMoveForComputer = false;
            GM.Instance.fristMove.isFristMoveForPlayer = true;
            if (toggleMove[0].isOn)
            {
                GM.Instance.fristMove.xPlayerMove = true;
                GM.Instance.fristMove.oPlayerMove = false;
            }
            else if (toggleMove[1].isOn)
            {
                GM.Instance.fristMove.xPlayerMove = false;
                GM.Instance.fristMove.oPlayerMove = true;
            }
        }
    }

    /// <summary>
    /// Turns toggle 0 on and toggle 1 off. It then marks X as the first mover in GM before the
    /// player has chosen anything.
    /// </summary>
    void InitMoveToggle()
    {
        int maxLenght = toggleMove.Length;
        for (int i = 0; i < maxLenght; i++)
        {
            toggleMove[0].isOn = true;
            toggleMove[1].isOn = false;
        }
        playerXText.color = GM.Instance.playerXColor;
        playerOText.color = GM.Instance.playerOColor;

        GM.Instance.fristMove.xPlayerMove = true;


    }

}
