// Stand-in for the Google Play Games plug-in: what is called when an invitation arrives.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation);
}
