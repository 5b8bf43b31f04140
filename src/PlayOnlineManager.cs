using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Kept across scenes: whether play is online and signed in, the online turn time, and the
/// entries the menu and the network panel's buttons use to start online play.
/// </summary>
public class PlayOnlineManager : MonoBehaviour
{
    public static PlayOnlineManager Instance;

    const string PLAYED_GAMES_ACHIEVEMENT = "played_games";

    public bool isModeOnline;
    public bool isInviationAccepted;
    public OnLineMode onlineMode;
    public bool isPlayerLoggedIn;
    public float WaittingXTime;
    public float WaittingOTime;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Reports the number of games played as the achievement's progress, when signed in.
    /// </summary>
    public void ReportAchievement()
    {
        if (isPlayerLoggedIn)
        {
            PlayGamesPlatform.Instance.ReportProgress(PLAYED_GAMES_ACHIEVEMENT, GM.Instance.numberOfPlayedGames);
        }
    }

    /// <summary>
    /// On: signs in, and play goes online once that succeeds. Off: play is offline again.
    /// </summary>
    public void SetOnlineMode(bool online)
    {
        if (online)
        {
            PlayGamesPlatform.Instance.Authenticate(SetSignedIn);
        }
        else
        {
            SetSignedIn(false);
        }
    }

    public void QuickGame()
    {
        GM.Instance.isQuickGameRequseted = true;
        OnLineGM.DoCreateQuickGame();
    }

    public void InviteFriend()
    {
        GM.Instance.isInviationSend = true;
        OnLineGM.DoCreateWithInvitation();
    }

    /// <summary>
    /// Opens the board of the pending invitation's variant; its PlayOnLineGM joins the room.
    /// </summary>
    public void AcceptInvitation()
    {
        if (OnLineInvitationManager.Instance.Invitation != null)
        {
            isInviationAccepted = true;
            GM.Instance.SetBoardSize((int)OnLineInvitationManager.Instance.Invitation.Variant);
            GM.Instance.LoadSingleScene();
        }
    }

    void SetSignedIn(bool signedIn)
    {
        isPlayerLoggedIn = signedIn;
        isModeOnline = signedIn;
        onlineMode = signedIn ? OnLineMode.OnLine : OnLineMode.OffLine;
        GM.Instance.isOnLineMode = signedIn;
        if (signedIn)
        {
            PlayGamesPlatform.Instance.RegisterInvitationDelegate(OnLineInvitationManager.Instance.OnInvitationReceived);
        }
    }
}
