/*
 * Scores a board held by a LineControllerChecker2 and searches it for the next move. Score and
 * EndSqrTrun read the board through EvaluationsStates, which returns -1 as soon as one of the
 * first GM.Instance.activetedSqrNumber entries of threeActiveSlides has slideIndex 3. PlayBestMove
 * tries each interactable slider by setting its value to 1, asks MiniMaxForO for a value at depth
 * 1, and then sets the slider back. MiniMaxForO and MiniMaxForX call each other, lowering depth by
 * one each time. They share the slider values as mutable state, so each trial value has to be
 * written back before the next slider is tried.
 */
using UnityEngine;
using UnityEngine.UI;

 // Our point system
public class ScoreManager : MonoBehaviour
{
    public LineControllerChecker2 line;


    /// <summary>
    /// When no controller was assigned in the Inspector, this falls back to the
    /// LineControllerChecker2 on the same GameObject, and then logs its numberOfMoves.
    /// </summary>
    private void Awake()
    {
        if (line == null)
            line = gameObject.GetComponent<LineControllerChecker2>();

        Debug.Log("Test Score Manager Refernce " + line.numberOfMoves);
    }

    // Returns the first non-zero evaluation of the board
    public int Score()
    {
        // When activetedSqrNumber is positive, the result is whatever EvaluationsStates returns,
        // so it is -1 or 0. With no active squares the loop is skipped and 0 is returned.
        for (int sqrIndex = 0; sqrIndex < GM.Instance.activetedSqrNumber; sqrIndex++)
        {
            int score = EvaluationsStates();

            if (score != 0)
                return score;
        }

        return 0;
    }

    /// <summary>
    /// Returns 1 when all four flags are true and playerSide is "X", and -1 when they are all true
    /// and playerSide is "O". It returns 0 otherwise, which includes any other playerSide string.
    /// </summary>
    public int ScoreForConnect4Lines(bool line_0,bool line_1,bool line_2,bool line_3)
    {
        if (line_0 && line_1 && line_2 && line_3 && line.playerSide == "X")
        {
            return 1;
        }
        if (line_0 && line_1 && line_2 && line_3 && line.playerSide == "O")
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Only the first three flags are tested and line_3 is not read. Returns -1 when those three
    /// are true and playerSide is "O", otherwise 0.
    /// </summary>
    public int EvaluationStates(bool line_0, bool line_1, bool line_2, bool line_3)
    {
       if(line_0 && line_1 && line_2 && line.playerSide == "O")
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Returns -1 at the first of the first activetedSqrNumber entries whose slideIndex is 3, or 0
    /// if none is. threeActiveSlides must hold at least that many entries.
    /// </summary>
    public int EvaluationsStates()
    {
        for (int sqrIndex = 0; sqrIndex < GM.Instance.activetedSqrNumber; sqrIndex++)
        {
            if (line.threeActiveSlides[sqrIndex].slideIndex == 3)
            {
                return -1;
            }
        }

        return 0;
    }


    //for AI
    #region MiniMax
    public void PlayBestMove()
    {
        int value = 0;
        // bestvalue starts at -2, below anything MiniMaxForO(1) can return (-1, 0 or 4), so the
        // first interactable slider always becomes the best move.
        int bestvalue = -2;
        // This needs at least one interactable slider, because both indices stay -1 otherwise.
        int bestMoveSqrIndex = -1;
        int bestMoveLineIndex = -1;
        for (int sqrIndex = 0; sqrIndex < GM.Instance.activetedSqrNumber; sqrIndex++)
        {
            for (int lineIndex = 0; lineIndex < GM.Instance.lineNumber; lineIndex++)
            {
                if (line.slidesList[sqrIndex].list[lineIndex].interactable)
                {
                    // This is a trial move: the value is set to 1 so that the search sees the
                    // slider as drawn, and it is set to 0.35f after scoring.
                    line.slidesList[sqrIndex].list[lineIndex].value = 1;
                    value = MiniMaxForO(1);

                    // The comparison is strict, so on a tie the earliest slider in
                    // square-then-line order is kept.
                    if (value > bestvalue)
                    {
                        bestvalue = value;

                        bestMoveSqrIndex = sqrIndex;
                        bestMoveLineIndex = lineIndex;
                    }
                    line.slidesList[sqrIndex].list[lineIndex].value = 0.35f;
                }
            }
        }

        line.slidesList[bestMoveSqrIndex].list[bestMoveLineIndex].value = 1;
    }



    /// <summary>
    /// This is the minimising side. Score is taken first and returned at depth 0. Otherwise each
    /// interactable slider in a square that is not markVisited is set to 1, scored by MiniMaxForX
    /// at depth - 1, and set to 0.34f. bestVal starts at 4 and comes back unchanged when no slider
    /// passes the test. Example: PlayBestMove calls with depth 1, which reaches MiniMaxForX(0), and
    /// that returns Score(), either -1 or 0.
    /// </summary>
    public int MiniMaxForO(int depth)
    {
        int tempVal = Score();
        if(depth==0)
        {
            return tempVal;
        }

        int bestVal = 4;

        for (int sqrIndex = 0; sqrIndex < GM.Instance.activetedSqrNumber; sqrIndex++)
        {
            for (int lineIndex = 0; lineIndex < GM.Instance.lineNumber; lineIndex++)
            {
                if (line.slidesList[sqrIndex].list[lineIndex].interactable && !line.slidesList[sqrIndex].markVisited)
                {
                    line.slidesList[sqrIndex].list[lineIndex].value = 1;
                    tempVal = MiniMaxForX(depth - 1);

                    if (tempVal < bestVal)
                        bestVal = tempVal;

                    line.slidesList[sqrIndex].list[lineIndex].value = 0.34f;
                }
            }
        }

        return bestVal;
    }

    /// <summary>
    /// Mirrors MiniMaxForO but keeps the largest child value. bestVal starts at -4, which is
    /// returned when no slider passes the interactable and markVisited test.
    /// </summary>
    public int MiniMaxForX(int depth)
    {
        int tempVal = Score();
        if (depth == 0)
        {
            return tempVal;
        }

        int bestVal = -4;

        for (int sqrIndex = 0; sqrIndex < GM.Instance.activetedSqrNumber; sqrIndex++)
        {
            for (int lineIndex = 0; lineIndex < GM.Instance.lineNumber; lineIndex++)
            {
                if (line.slidesList[sqrIndex].list[lineIndex].interactable && !line.slidesList[sqrIndex].markVisited)
                {
                    line.slidesList[sqrIndex].list[lineIndex].value = 1;
                    tempVal = MiniMaxForO(depth - 1);

                    if (tempVal > bestVal)
                        bestVal = tempVal;

                    line.slidesList[sqrIndex].list[lineIndex].value = 0.34f;
                }
            }
        }

        return bestVal;

    }
    #endregion


    /// <summary>
    /// Returns true when Score is non-zero, or when no slider in the first activetedSqrNumber
    /// squares is interactable. It returns false as soon as it finds one interactable slider.
    /// </summary>
    public bool EndSqrTrun()
    {
        if (Score() != 0)
            return true;


        for (int sqrIndex = 0; sqrIndex < GM.Instance.activetedSqrNumber; sqrIndex++)
        {
            for(int lineIndex = 0; lineIndex < GM.Instance.lineNumber; lineIndex++)
            {
                if (line.slidesList[sqrIndex].list[lineIndex].interactable)
                    return false;
            }
        }

        return true;
    }

}
