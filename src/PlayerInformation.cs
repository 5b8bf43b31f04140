using System;

/// <summary>
/// What GM keeps for one player across scenes.
/// </summary>
[Serializable]
public class PlayerInformation
{
    public string playerName;
    public int numberOfWins;
    public bool whoTrunIs;
}
