// Stand-in for the Google Play Games plug-in: a player in a real-time room. The id is "p_" and
// the display name, so participants sorted by id are in ordinal order of their display names.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Participant
    {
        internal Participant(string displayName)
        {
            DisplayName = displayName;
            ParticipantId = "p_" + displayName;
        }

        public string DisplayName { get; }
        public string ParticipantId { get; }
    }
}
