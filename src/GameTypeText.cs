 /*
  * Shows "Free" or "Pro" for the app type. The type is set once at Start and the label is
  * refreshed every frame, so it follows purchase changes; other app types leave the text
  * unchanged.
  */
 using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameTypeText : MonoBehaviour
{

    public Text gameTypeText;
    // Use this for initialization
    void Start()
    {
        IAPManager.Instance.SetGameType();
        SetGameTypeText();
    }
    void Update()
    {
        SetGameTypeText();
    }

    public void SetGameTypeText()
    {
        if (IAPManager.Instance.GetAppType == AppType.free)
        {
            gameTypeText.text = "Free";

        }
        else if (IAPManager.Instance.GetAppType == AppType.paid)
        {
            gameTypeText.text = "Pro";
        }
    }

}
