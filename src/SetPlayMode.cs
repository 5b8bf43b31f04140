using UnityEngine;

//This script is responsible for setting the play mode
public class SetPlayMode : MonoBehaviour
{
    public FristMove fristMoveScript;
    public BoardSize boardSize;


    /// <summary>
    /// Only sets the mode. Unlike SetNetworkMode, it doesn't refresh the first move or the board
    /// size.
    /// </summary>
    public void SetPlayeModeButton(bool toggle)
    {
        GM.Instance.ChoosePlayMode(toggle);
    }
}
