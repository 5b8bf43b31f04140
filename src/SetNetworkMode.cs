/*
 * Sets the play mode from a toggle, then refreshes the first-move and board-size settings in that
 * order.
 */
using UnityEngine;

public class SetNetworkMode : MonoBehaviour
{
    public FristMove fristMoveScript;
    public BoardSize boardSize;
    

    public void SetNetwrokGame(bool toggle)
    {
        GM.Instance.ChoosePlayMode(toggle);
        fristMoveScript.SetFristMove();
        boardSize.SetBoardSize();
    }
}
