// Stand-in for the Google Play Games plug-in: NOT plug-in API. The host program's (and tests')
// side of the server: it plays the other device and sees what the game sent and reported.
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames
{
    public static class PlayGamesHost
    {
        static int invitationCount;

        // Copies of every message the game sent to the peer, oldest first.
        public static List<byte[]> Sent => PlayGamesPlatform.Instance.RealTime.sent;

        // The variant of each room the game created with an invitation, oldest first.
        public static List<uint> InvitationsSent => PlayGamesPlatform.Instance.RealTime.invitationsSent;

        // The latest progress the game reported for each achievement.
        public static Dictionary<string, double> AchievementProgress => PlayGamesPlatform.Instance.achievementProgress;

        // The peer joins the room being set up, which connects it. False when there is no such
        // room or the name is the local user's.
        public static bool PeerJoin(string displayName) => PlayGamesPlatform.Instance.RealTime.Join(new Participant(displayName));

        // The peer sends bytes to the game. False when no peer is connected.
        public static bool PeerSend(byte[] data) => PlayGamesPlatform.Instance.RealTime.Receive(data);

        // The peer leaves, or gives up joining a room being set up. False when there is nothing to leave.
        public static bool PeerLeave() => PlayGamesPlatform.Instance.RealTime.Leave();

        // The peer invites the local user to its room: the registered invitation delegate gets
        // it. Its id is "invitation" and a running number.
        public static Invitation PeerInvite(string displayName, uint variant)
        {
            invitationCount++;
            Invitation invitation = new Invitation("invitation" + invitationCount, new Participant(displayName), variant);
            PlayGamesPlatform.Instance.RealTime.invitations.Add(invitation);
            if (PlayGamesPlatform.Instance.invitationDelegate != null)
            {
                PlayGamesPlatform.Instance.invitationDelegate(invitation);
            }
            return invitation;
        }

        // A new platform: default user name, no room, nothing sent, reported or registered.
        public static void Reset()
        {
            invitationCount = 0;
            PlayGamesPlatform.Reset();
        }
    }
}
