using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HandleBackButton : MonoBehaviour {
    public void BackToMain () { //this function is used to control the back button, call this function when user click on a button
        if (OnLineGM.Instance != null) {
            OnLineGM.Instance.CleanUp ();
        }
        // Set before loading so the menu scene can read it; GM.Instance is not null-checked,
        // unlike OnLineGM.
        GM.Instance.backFromNetworkPanel = true;
        ShowAdsRandomControl();
        // Build index 1; Single mode unloads the current scene.
        SceneManager.LoadSceneAsync (1, LoadSceneMode.Single);
    }

    void ShowAdsRandomControl () { //this function cleans up the online session if needed and shows a video ad
        // Both branches show the ad; online, CleanUp runs a second time here.
        if (OnLineGM.Instance != null && PlayOnlineManager.Instance.isModeOnline) {
            OnLineGM.Instance.CleanUp ();
            AdsManager.Instance.HandleShowVedio ();
        } else {
            AdsManager.Instance.HandleShowVedio ();
        }
    }
}
