using UnityEngine;
using UnityEngine.UI;

//This script is responsible for setting the text color of the square in the online mode
public class SetSqrTextColor : MonoBehaviour
{
    public Text buttonText;
    public Button parentButton;
    public LineControllerChecker2 line;
    public int lengthOfTheButtons;
    public int count;


    /// <summary>
    /// Takes the first LineControllerChecker2 in the scene.
    /// </summary>
    void Awake()
    {
        line = FindObjectOfType<LineControllerChecker2>();
    }

    public void SetSqureTextColor()
    {
        //the reason of the enter the loop is to
        //to make others button text set a desired color meanings if player one
        //set the text of button while he is playing player two text button will not change beacasue this
        //part of the code will not change it 
        if (parentButton.gameObject.activeInHierarchy && line.playerX.playaActive)
        {
            buttonText.color = line.playerXColor;
        }
        else if (parentButton.gameObject.activeInHierarchy && line.playerO.playaActive)
        {
            buttonText.color = line.playerOColor;
        }
    }

    public void CanThePlayerChangeSides()
    {
        // Sides can change only when the count exactly equals sqrActivatedNumber. Below or above
        // it, they can't.
        if(line.canChangeCount == line.sqrActivatedNumber)
        {
            line.canChangeSides = true;
        }
        else
        {
            line.canChangeSides = false;
        }
    }

    /// <summary>
    /// Counts one square per call, then re-checks the side-change rule against the new count.
    /// </summary>
    public void IncrementCount()
    {
        line.canChangeCount++;
        CanThePlayerChangeSides();
    }

    /// <summary>
    /// Online only: the text is shown and the button locked so the square can't be claimed twice,
    /// then it is coloured and counted.
    /// </summary>
    public void CallFunctionForOnLine()
    {
        if (GM.Instance.isOnLineMode)
        {
            buttonText.enabled = true;
            parentButton.interactable = false;
            SetSqureTextColor();
            IncrementCount();
        }
    }
}
