/*
 * Leaves the current game. If an online match is unfinished, it tells OnLineGM that the user quit.
 * It then clears the invitation, rematch and quick-game flags, restores the default settings,
 * shows an ad and loads the main menu.
 */
using UnityEngine;

public class CloseMenu : MonoBehaviour
{
	public void Quit()
	{
		if(OnLineGM.Instance != null)
		{
			if(PlayOnlineManager.Instance.isModeOnline == true && OnLineGM.Instance.State != OnLineGM.GameOnLineStatus.Finished )
			{
				OnLineGM.Instance.UserQuit();

			}
			
		}

		GM.Instance.isSceneLoaded   = false;
		GM.Instance.isInviationSend = false;
		PlayOnlineManager.Instance.isInviationAccepted = false;
		GM.Instance.isMessageReceived = false;
		GM.Instance.isRematchRequset = false;
		GM.Instance.isQuickGameRequseted = false;
		
		GM.Instance.LoadDefualtSettings();
		AdsManager.Instance.HandleShowVedio ();
		GM.Instance.LoadMainMenu();

	}
}
