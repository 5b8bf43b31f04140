using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the object that holds the board's lines (Sliders).
/// </summary>
public class SlidesGenerator : MonoBehaviour
{
    /// <summary>
    /// Readies every line under this object for a new game: open, at the undrawn value.
    /// includeInactive is GetComponentsInChildren's.
    /// </summary>
    public void GetSlidesComponent(bool includeInactive)
    {
        Slider[] slides = GetComponentsInChildren<Slider>(includeInactive);
        for (int i = 0; i < slides.Length; i++)
        {
            slides[i].interactable = true;
            slides[i].value = GM.Instance.slideBarRatio;
        }
    }
}
