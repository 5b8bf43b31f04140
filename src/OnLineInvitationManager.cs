using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Holds the invitation another player sent until it is accepted. PlayOnlineManager registers
/// OnInvitationReceived with the platform at sign-in.
/// </summary>
public class OnLineInvitationManager
{
    public static readonly OnLineInvitationManager Instance = new OnLineInvitationManager();

    public Invitation Invitation { get; private set; }

    public void OnInvitationReceived(Invitation invitation)
    {
        Invitation = invitation;
    }

    public void ClearInvitation()
    {
        Invitation = null;
    }
}
