/*
 * Tints a slider with the colour of whichever player is active, using the LineControllerChecker2
 * found in the scene during Awake.
 */
using UnityEngine;
using UnityEngine.UI;

 // This script sets the line color for each player and also the way they will move when clicking the play button
public class SetHorizontalSlide : MonoBehaviour
{
    public Slider slide;
    public LineControllerChecker2 line;

    private void Awake()
    {
        // FindObjectOfType returns one active instance, so every slider shares the same
        // controller.
        line = FindObjectOfType<LineControllerChecker2>();

        slide = GetComponent<Slider>();
    }

    /// <summary>
    /// Only disabledColor changes, so the tint shows once the slider is no longer interactable. X
    /// takes priority if both players are flagged active, and nothing changes if neither is.
    /// </summary>
    public void SetSlideColor()
    {
        if(line.playerX.playaActive)
        {
            ColorBlock colors = slide.colors;
            colors.disabledColor = line.playerXColor;
            slide.colors = colors;
        }
        else if(line.playerO.playaActive)
        {
            ColorBlock colors = slide.colors;
            colors.disabledColor = line.playerOColor;
            slide.colors = colors;
        }
    }

    /// <summary>
    /// Does the same as the parameterless overload; slideIndex and listIndex are not read.
    /// </summary>
    public void SetSlideColor(int slideIndex, int listIndex)
    {
        if (line.playerX.playaActive)
        {
            ColorBlock colors = slide.colors;
            colors.disabledColor = line.playerXColor;
            slide.colors = colors;
        }
        else if (line.playerO.playaActive)
        {
            ColorBlock colors = slide.colors;
            colors.disabledColor = line.playerOColor;
            slide.colors = colors;
        }
    }

}
