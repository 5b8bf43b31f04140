using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The lines (Sliders) around one square and the per-line flags LineControllerChecker2 keeps for
/// it. A line between two squares is the same Slider in both squares' lists.
/// </summary>
[Serializable]
public class Slide2DList
{
    public List<Slider> list;
    public int sqrNumber;
    public bool[] slidesNonInteractable;
    public int[] activeSlides;
    public int[] slidesCount;
    public bool[] movePlayerIndex;
    public bool[] isSlideHasMinValue;
    public int[] slidesMinValuesLocation;
    public bool canChangePlayerSide;
    public bool markVisited;
    public bool activetedSqr;
}
