/*
 * Tints a slider with the active player's colour, using the scene's LineControllerChecker2 found
 * during Awake.
 */
using UnityEngine;
using UnityEngine.UI;

 //Set vertical strokes color
public class SetVerticalSlide : MonoBehaviour
{
    public Slider slide;
    public LineControllerChecker2 line;

    private void Awake()
    {
        line = FindObjectOfType<LineControllerChecker2>();

        slide = GetComponent<Slider>();
    }

    /// <summary>
    /// Also colours the fill Image, so the tint shows while the slider is interactable, not only
    /// through disabledColor. This requires an Image on fillRect.
    /// </summary>
    public void SetSlideColor()
    {
        if(line.playerX.playaActive)
        {
            ColorBlock colors = slide.colors;
            slide.fillRect.GetComponent<Image>().color = line.playerXColor;
            colors.disabledColor = line.playerXColor;
            slide.colors = colors;
        }
        else if (line.playerO.playaActive)
        {
            ColorBlock colors = slide.colors;
            slide.fillRect.GetComponent<Image>().color = line.playerOColor;
            colors.disabledColor = line.playerOColor;
            slide.colors = colors;
        }
    }

}
