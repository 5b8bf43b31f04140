using UnityEngine;

/// <summary>
/// The online status popup: one message, drawn while the popup is shown.
/// </summary>
public class PopupManager : MonoBehaviour
{
    public static PopupManager Instance;

    string message = string.Empty;
    bool isShown;

    /// <summary>
    /// True while the popup is shown.
    /// </summary>
    public bool IsPopupManagerInUI2
    {
        get { return isShown; }
    }

    void Awake()
    {
        Instance = this;
    }

    void OnGUI()
    {
        if (isShown)
        {
            ScreenSizeManager.Instance.GuiLabel(ScreenSizeManager.Instance.CenterLabelCfg, message);
        }
    }

    /// <summary>
    /// Sets the message; whether it shows is left to IsPopupManagerInUI.
    /// </summary>
    public void ShowMessage(string newMessage)
    {
        message = newMessage;
    }

    public void ShowStartingOnlineStatus(string newMessage)
    {
        message = newMessage;
        isShown = true;
    }

    public void IsPopupManagerInUI(bool show)
    {
        isShown = show;
    }

    public void ClearPopupUI()
    {
        isShown = false;
        message = string.Empty;
    }
}
