using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The online turn timer: each side's time left, as a share of the starting time, on its own bar.
/// </summary>
public class OnlineProgressBar : MonoBehaviour
{
    public static OnlineProgressBar Instance;

    public Slider playerXTimeBar;
    public Slider playerOTimeBar;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// x and o are the time left of each side. PlayOnLineGM starts both sides from
    /// PlayOnlineManager.WaittingXTime, so that is the full bar.
    /// </summary>
    public void UpdateProgressBar(float x, float o)
    {
        playerXTimeBar.value = x / PlayOnlineManager.Instance.WaittingXTime;
        playerOTimeBar.value = o / PlayOnlineManager.Instance.WaittingXTime;
    }
}
