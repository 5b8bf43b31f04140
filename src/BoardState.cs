/*
 * Represents one board position as jagged arrays: per-square line markers in lines and per-square
 * text flags in sqrInfo, along with the turn, player counts and a cache of legal moves keyed by
 * square. GenerateAvailableMoves fills availableMoves from the arrays, and PlaceLine, SetLines and
 * AvailableMove read that cache, so it must be regenerated after the arrays change. The copy
 * constructor clones a state and rebuilds its cache. The ApplyMove overloads write markers and
 * adjust the per-player counts.
 */
using UnityEngine;
using System.Collections.Generic;
public class BoardState
{
	[HideInInspector]
	public enum SqrAsState
	{
		isTextActive
	}
	[HideInInspector]
	public enum GameTrun
	{
		Player,
		Computer
	}

	[HideInInspector]
	public enum SqrInfo
	{
		SqrTextNonActive,
		SqrTextActive
	}

	[HideInInspector]
	public enum Lines
	{
		MinLineValue,
		MaxLineValue,
		None,
		XPlayer,
		OPlayer,
		SqrActive
	}

	[HideInInspector]
	public enum Actions
	{
		FillLine,
		DontFillLine
	}


	public GameTrun                          trun;
	public Lines[][] 						 lines;
	public SqrInfo[][]						 sqrInfo;
	public SqrAsState[][] 					 sqrAsState;
	public int 								 sqrNumbers;
	public int 								 lineNumbers;
	public int 								 count; 
	public int 								 lineCount;
	public int                               playerXCount;
	public int                               playerOCount;
	public bool 							 gameTied;
	public bool							     gameOver;
	public bool                              possiableToMove;
	public bool                              playerXCanMove;
	public bool                              playerOCanMove;
	/// <summary>
	/// Maps a square coordinate to the lines still at MinLineValue in that square's row of lines.
	/// Squares with no such line are left out.
	/// </summary>
	public Dictionary<Points, List<Points>>  availableMoves;



	/// <summary>
	/// Leaves lines and sqrInfo null. InitLines must run, after sqrNumbers and lineNumbers are set,
	/// before either array is used.
	/// </summary>
	public BoardState()
	{
		playerXCanMove = false;
		playerOCanMove = false;
		count          = 0;
		lineCount      = 0;
		playerXCount   = 0;
		playerOCount   = 0;
		availableMoves = new Dictionary<Points, List<Points>>();
		gameOver       = false;
		gameTied       = false;
		possiableToMove = false;
	}
	/// <summary>
	/// Copies the markers element by element, so the clone can change without touching bs. gameOver
	/// and gameTied are reset instead of copied, and the move cache is rebuilt from the copied
	/// arrays.
	/// </summary>
	public BoardState(BoardState bs)
	{
		playerXCanMove = false;
		playerOCanMove = false;

		trun         = bs.trun;
		sqrNumbers   = bs.sqrNumbers;
		lineNumbers  = bs.lineNumbers;
		count        = bs.count;
		lines        = new Lines[sqrNumbers][];
		sqrInfo      = new SqrInfo[GM.Instance.horizontalSqr][];
	
		for (int i = 0; i < sqrNumbers; i++)
		{
			lines[i] = new Lines[lineNumbers];
			for (int j = 0; j < lineNumbers; j++)
			{
				lines[i][j] = bs.lines[i][j];
			}

			
		}
		for (int i = 0; i < GM.Instance.horizontalSqr; i++)
		{
			sqrInfo[i] = new SqrInfo[GM.Instance.verticalSqr];
			for (int j = 0; j < GM.Instance.verticalSqr; j++)
			{
				sqrInfo[i][j] = bs.sqrInfo[i][j];
			}


		}

		lineCount      = bs.lineCount;
		playerXCount   = bs.playerXCount;
		playerOCount   = bs.playerOCount;
		availableMoves = new Dictionary<Points, List<Points>>();
		gameOver       = false;
		gameTied       = false;
		possiableToMove = bs.possiableToMove;
		GenerateAvailableMoves();
	}

	/// <summary>
	/// Allocates fresh arrays and discards any earlier markers. Each element starts at the enum's
	/// first value: lines at MinLineValue and sqrInfo at SqrTextNonActive, so a fresh board offers
	/// every line as a move.
	/// </summary>
	public void InitLines()
	{
		lines = new Lines[sqrNumbers][];
		sqrInfo = new SqrInfo[GM.Instance.horizontalSqr][];
		for(int i = 0; i < sqrNumbers; i++)
		{
			lines[i] = new Lines[lineNumbers];

		}
		for(int i = 0; i < GM.Instance.verticalSqr; i++)
		{
			sqrInfo[i] = new SqrInfo[GM.Instance.verticalSqr];
		}
	}

    /// <summary>
    /// On a cache miss the lookup is logged and an empty list is returned instead of null, because
    /// TryGetValue sets the out value to null when it fails.
    /// </summary>
    public List<Points> PlaceLine(Points coord) 
	{
		var output = new List<Points>();
		if(!availableMoves.TryGetValue(coord, out output))
		{
			Debug.Log("Try get fails " + coord.X + " " + coord.Y);
		}
       return output ?? new List<Points>();
	}

    /// <summary>
    /// Picks a random line from the square's cached list; with three lines left, i is 0, 1 or 2.
    /// When exactly one remains it is chosen, and if LineControllerChecker2 reports slideIndex 3
    /// for that line's X, the square is marked SqrTextActive.
    /// </summary>
    public Points SetLines(Points coord)
	{
		var output = new List<Points>();
		if(!availableMoves.TryGetValue(coord, out output))
		{
			Debug.Log("Try get fails " + coord.X + " " + coord.Y);
		}
		int i = Random.Range(0, output.Count);
		if(output.Count == 1)
		{
			i = 0;
			if(LineControllerChecker2.Instance.totalNumberOfSlides[output[i].X].slideIndex == 3)
			{
				sqrInfo[coord.X][coord.Y] = SqrInfo.SqrTextActive;
			}

		}
		return output[i];
	}
    public Points SetLines(List<Points> coord)
	{
		var output = new List<Points>();
		return output[0];
	}
	/// <summary>
	/// For each line, the mover's count rises by one and the other player's falls by one. The line
	/// is set to MaxLineValue for Player or MinLineValue for Computer. The mover then gains one
	/// more point, and lineCount rises once per call, not once per line. Example: Player converting
	/// two lines from 5/5 ends with X 8 and O 3. An empty list changes nothing.
	/// </summary>
	public void ApplyMove(List<Points> linesToConvert)
	{
		if(linesToConvert.Count  > 0)
		{
			foreach(var coord in linesToConvert)
			{
				playerXCount = trun.Equals(GameTrun.Player) ? (playerXCount + 1) : (playerXCount - 1);
				playerOCount = trun.Equals(GameTrun.Computer) ? (playerOCount + 1) : (playerOCount - 1);
				lines[coord.X][coord.Y] = trun.Equals(GameTrun.Player) ? Lines.MaxLineValue : Lines.MinLineValue;

			}
			if(trun.Equals(GameTrun.Player))
			{
				playerXCount++;
			}
			else
			{
				playerOCount++;
			}


			lineCount++;
		}
	}

	/// <summary>
	/// Counts are adjusted for the current side before trun flips, then the point is marked for the
	/// side that now holds the turn and that side is credited. Example: with trun Player and counts
	/// 5/5, X becomes 6 and O becomes 4, trun becomes Computer, the line becomes MinLineValue, and
	/// O ends at 5.
	/// </summary>
	public void ApplyMove(Points point)
	{



	
		playerXCount = trun.Equals(GameTrun.Player) ? (playerXCount + 1) : (playerXCount - 1);
		playerOCount = trun.Equals(GameTrun.Computer) ? (playerOCount + 1) : (playerOCount - 1);

	    
	
		trun = trun == GameTrun.Computer ? GameTrun.Player : GameTrun.Computer;
		if (trun.Equals(GameTrun.Player))
		{
			lines[point.X][point.Y] = Lines.MaxLineValue;
			playerXCount++;
		}
		else if (trun.Equals(GameTrun.Computer))
		{
			lines[point.X][point.Y] = Lines.MinLineValue;
			playerOCount++;
		}
		lineCount++;
	}

	/// <summary>
	/// Rebuilds the cache from scratch. possiableToMove ends true only if at least one square still
	/// has a line at MinLineValue.
	/// </summary>
	public void GenerateAvailableMoves()
	{
		availableMoves.Clear();
		possiableToMove = false;
		int k = 0;
		for (int i = 0; i < GM.Instance.verticalSqr; i++)
		{
			for (int j = 0; j < GM.Instance.horizontalSqr; j++)
			{
				// Only squares without active text can offer moves.
				if (sqrInfo[i][j] == SqrInfo.SqrTextNonActive)
				{
					var output = new List<Points>();
					Points coord = new Points(i, j);
					AvailableAtEachSqr(coord, ref output, k);
					if(output.Count > 0)
					{
						availableMoves.Add(coord, output);
						possiableToMove = true;

					}
				}
				// k rises for every square, including skipped ones, so it is the square's flat
				// row-major index into lines. With 5 columns, square (1,2) reads lines[7].
				k++;
			}
		}
	}

	public List<Points> GetValidMoves()
	{
		List<Points> validMoves = new List<Points>();
		for (int i = 0; i < GM.Instance.activetedSqrNumber; i++)
		{
			for (int j = 0; j < sqrNumbers; j++)
			{
				if (lines[i][j] == Lines.MinLineValue)
				{
				}
			}
		}
		return validMoves;
	}

	/// <summary>
	/// On success, coord is inserted at the front of the cached list object itself. The dictionary
	/// entry therefore grows by one on each call, and callers get the square first, followed by its
	/// lines.
	/// </summary>
	public bool AvailableMove(Points coord, ref List<Points> linesToConvert)
	{
		if (availableMoves.TryGetValue(coord, out linesToConvert))
		{
			linesToConvert.Insert(0, coord);
			return true;
		}
		Debug.Log("Could not reterive move " + coord.X + "," + coord.Y);
		return false;

	}
 	
	/// <summary>
	/// Scans only row sqrIndex of lines and collects each position still at MinLineValue, in
	/// ascending order. An sqrIndex at or beyond sqrNumbers finds nothing and leaves linesToConvert
	/// unchanged.
	/// </summary>
	void AvailableAtEachSqr(Points coord, ref List<Points> linesToConvert, int sqrIndex)
	{
		var q = new Queue<Points>();
		var check = false;
		for (int i = 0; i < sqrNumbers; i++)
		{
			if (i == sqrIndex)
			{
				for (int j = 0; j < lineNumbers; j++)
				{
					if (lines[sqrIndex][j].Equals(Lines.MinLineValue))
					{
						q.Enqueue(new Points(sqrIndex, j));
					}
				}
				check = true;

			}
			if (check)
			{
				break;
			}

		}

		if (check)
		{
			while (q.Count > 0)
			{
				linesToConvert.Add(q.Dequeue());
			}
		}

	}


}
