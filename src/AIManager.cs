using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the "Board" object. Picks the computer's line from what LineControllerChecker2 keeps about
/// the board, by GM.levelDifficulty.
/// </summary>
public class AIManager : MonoBehaviour
{
    // A square with this many sides drawn is closed by its next line.
    const int sidesBeforeClosing = 3;

    /// <summary>
    /// Returns one open line as Points(square index, line index), for ConvertLines. Easy plays a
    /// random open line; Medium closes a square when it can; Hard also avoids giving any square its
    /// third side. LineControllerChecker2.Update has run board.state.GenerateAvailableMoves first.
    /// </summary>
    public List<Points> ComputerMove()
    {
        LineControllerChecker2 lineController = LineControllerChecker2.Instance;
        LevelDifficulty level = GM.Instance.levelDifficulty;
        Points line = new Points();
        bool isLineFound = false;

        if (level == LevelDifficulty.Medium || level == LevelDifficulty.Hard)
        {
            isLineFound = FindLineThatClosesSqr(lineController, out line);
        }
        if (!isLineFound && level == LevelDifficulty.Hard)
        {
            isLineFound = FindLineThatGivesNoThirdSide(lineController, out line);
        }
        if (!isLineFound)
        {
            line = GetRandomLine(lineController);
        }

        List<Points> linesToConvert = new List<Points>();
        linesToConvert.Add(line);
        return linesToConvert;
    }

    /// <summary>
    /// availableMoves is keyed by grid cell and holds that square's open lines; SetLines needs a
    /// key that is there, and picks one of its lines at random.
    /// </summary>
    Points GetRandomLine(LineControllerChecker2 lineController)
    {
        BoardState state = lineController.board.state;
        List<Points> sqrsWithOpenLines = new List<Points>(state.availableMoves.Keys);
        Points sqr = sqrsWithOpenLines[Random.Range(0, sqrsWithOpenLines.Count)];
        return state.SetLines(sqr);
    }

    /// <summary>
    /// The open side of the first unclaimed square with three sides drawn.
    /// </summary>
    bool FindLineThatClosesSqr(LineControllerChecker2 lineController, out Points line)
    {
        for (int sqr = 0; sqr < lineController.totalNumberOfSlides.Length; sqr++)
        {
            int openSide = lineController.lastInteracbleSlide[sqr];
            if (lineController.totalNumberOfSlides[sqr].slideIndex == sidesBeforeClosing &&
                !lineController.slidesList[sqr].activetedSqr &&
                lineController.slidesList[sqr].list[openSide].interactable)
            {
                line = new Points(sqr, openSide);
                return true;
            }
        }
        line = new Points();
        return false;
    }

    /// <summary>
    /// A random open line after which every square beside it still has at most two sides drawn.
    /// </summary>
    bool FindLineThatGivesNoThirdSide(LineControllerChecker2 lineController, out Points line)
    {
        List<Points> safeLines = new List<Points>();
        for (int sqr = 0; sqr < lineController.totalNumberOfSlides.Length; sqr++)
        {
            List<Slider> sides = lineController.slidesList[sqr].list;
            for (int side = 0; side < sides.Count; side++)
            {
                if (sides[side].interactable && !GivesThirdSide(lineController, sides[side]))
                {
                    safeLines.Add(new Points(sqr, side));
                }
            }
        }
        if (safeLines.Count > 0)
        {
            line = safeLines[Random.Range(0, safeLines.Count)];
            return true;
        }
        line = new Points();
        return false;
    }

    /// <summary>
    /// A line is one Slider shared by the squares beside it, so every square whose list holds it
    /// gains a side when it is drawn.
    /// </summary>
    bool GivesThirdSide(LineControllerChecker2 lineController, Slider slide)
    {
        for (int sqr = 0; sqr < lineController.totalNumberOfSlides.Length; sqr++)
        {
            if (lineController.slidesList[sqr].list.Contains(slide) &&
                lineController.totalNumberOfSlides[sqr].slideIndex >= sidesBeforeClosing - 1)
            {
                return true;
            }
        }
        return false;
    }
}
