// Stand-in for the Google Play Games plug-in: an invitation to the inviter's room, for a game of
// one variant (the game's variant is the board's level index).
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
        internal Invitation(string invitationId, Participant inviter, uint variant)
        {
            InvitationId = invitationId;
            Inviter = inviter;
            Variant = variant;
        }

        public string InvitationId { get; }
        public Participant Inviter { get; }
        public uint Variant { get; }
    }
}
