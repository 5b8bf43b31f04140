using System;

/// <summary>
/// Who moves first: the human or the computer, and X or O.
/// </summary>
[Serializable]
public class PlayersMoves
{
    public bool isFristMoveForPlayer;
    public bool isFristMoveForComputer;
    public bool xPlayerMove;
    public bool oPlayerMove;
}
