/*
 * Holds the game's BoardState and syncs it with the grid of square buttons. It marks each square
 * whose button text is shown and seeds one random line for the X player.
 */
using UnityEngine;
using UnityEngine.UI;


public class Board : MonoBehaviour
{
	public BoardState state;
	public ButtonsGenerator sqrButtons;
	private void Awake()
	{
		state = new BoardState();
        // The lookup is by object name, so a scene object called ButtonsGenerator must exist when
        // Awake runs.
        sqrButtons = GameObject.Find("ButtonsGenerator").GetComponent<ButtonsGenerator>();
  
	
	
	}



	public void SetSqrInfoState()
	{

		for(int i = 0; i < GM.Instance.verticalSqr; i++)
		{
			for(int j = 0; j < GM.Instance.horizontalSqr; j++)
			{
				// Squares are only ever promoted to SqrTextActive here, so a square whose text is
				// hidden keeps whatever value it already had.
				if(sqrButtons.buttons[i][j].GetComponentInChildren<Text>().isActiveAndEnabled)
				{
					state.sqrInfo[i][j] = BoardState.SqrInfo.SqrTextActive;
				}
			}
		}
	}
	public void InitializLinesFristTime()
	{
		// Unity's integer Random.Range excludes its upper bound, so X falls in
		// 0..activetedSqrNumber-1 and Y in 0..lineNumber-1. state.lines must already be allocated
		// by InitLines, because the parameterless BoardState constructor leaves it null.
		Points cord = new Points(Random.Range(0, GM.Instance.activetedSqrNumber), Random.Range(0, GM.Instance.lineNumber));

		state.lines[cord.X][cord.Y] = BoardState.Lines.XPlayer;

	}


}
