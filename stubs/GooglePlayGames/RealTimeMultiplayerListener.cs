// Stand-in for the Google Play Games plug-in: what a real-time room tells the game. Every call
// is made at once, inside the call that caused it (see RealTimeMultiplayerClient).
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnParticipantLeft(Participant participant);
        void OnPeersConnected(string[] participantIds);
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(string senderId, byte[] data);
    }
}
