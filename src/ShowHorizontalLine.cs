using UnityEngine;
using UnityEngine.UI;

//this script is responsible for showing the strokes to the player when the game starts
public class ShowHorizontalLine : MonoBehaviour
{
    public float lineRaito;
    private Slider lines;

    void Awake()
    {

    }

    void Start()
    {
        lineRaito = GM.Instance.slideBarRatio;
        // The Slider may be on this object or on a parent.
        lines = gameObject.GetComponentInParent<Slider>();
    }

    /// <summary>
    /// Only interactable sliders are set to 1. Locked sliders keep their value.
    /// </summary>
    public void SetLinesMaxValue()
    {
        if (lines.interactable)
        {
            lines.value = 1;
        }
    }
}
