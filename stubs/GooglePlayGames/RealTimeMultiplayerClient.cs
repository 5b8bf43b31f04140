// Stand-in for the Google Play Games plug-in's real-time multiplayer server: one two-player room
// at a time, synchronous (no threads, no timers); the other player is the host's peer
// (PlayGamesHost). Creating a room reports 20% setup at once; the peer joining completes setup
// and connects the room; the peer leaving a room still setting up fails it (connected false);
// the peer leaving a connected room is a participant left and a peer disconnect, and ends it.
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class RealTimeMultiplayerClient
    {
        internal readonly List<byte[]> sent = new List<byte[]>();
        internal readonly List<uint> invitationsSent = new List<uint>();
        internal readonly List<Invitation> invitations = new List<Invitation>();
        RealTimeMultiplayerListener listener;
        Participant self;
        Participant peer;

        // Auto-matching: the host's peer may join whatever the variant.
        public void CreateQuickGame(uint variant, RealTimeMultiplayerListener listener) => OpenRoom(listener);

        // The invited friend is the host's peer; the variant is kept in invitationsSent.
        public void CreateWithInvitation(uint variant, RealTimeMultiplayerListener listener)
        {
            invitationsSent.Add(variant);
            OpenRoom(listener);
        }

        // Joins the inviter's room, already there; an unknown id fails the setup.
        public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener)
        {
            Invitation invitation = invitations.Find(pending => pending.InvitationId == invitationId);
            OpenRoom(listener);
            if (invitation == null)
            {
                Leave();
            }
            else
            {
                invitations.Remove(invitation);
                Join(invitation.Inviter);
            }
        }

        // A copy goes to sent while the peer is connected; otherwise nobody gets the bytes.
        public void SendMessageToAll(byte[] data)
        {
            if (peer != null)
            {
                sent.Add((byte[])data.Clone());
            }
        }

        // The local user and the connected peer, sorted by participant id.
        public List<Participant> GetConnectedParticipants()
        {
            List<Participant> participants = new List<Participant>();
            if (peer != null)
            {
                participants.Add(self);
                participants.Add(peer);
                participants.Sort((first, second) => string.CompareOrdinal(first.ParticipantId, second.ParticipantId));
            }
            return participants;
        }

        public void LeaveRoom()
        {
            RealTimeMultiplayerListener roomListener = listener;
            if (roomListener != null)
            {
                CloseRoom();
                roomListener.OnLeftRoom();
            }
        }

        internal bool Join(Participant participant)
        {
            if (listener == null || peer != null || participant.ParticipantId == self.ParticipantId)
            {
                return false;
            }
            peer = participant;
            listener.OnPeersConnected(new string[] { peer.ParticipantId });
            listener.OnRoomSetupProgress(100f);
            listener.OnRoomConnected(true);
            return true;
        }

        internal bool Receive(byte[] data)
        {
            if (peer == null)
            {
                return false;
            }
            listener.OnRealTimeMessageReceived(peer.ParticipantId, data);
            return true;
        }

        internal bool Leave()
        {
            RealTimeMultiplayerListener roomListener = listener;
            Participant leaving = peer;
            if (roomListener == null)
            {
                return false;
            }
            CloseRoom();
            if (leaving == null)
            {
                roomListener.OnRoomConnected(false);
            }
            else
            {
                roomListener.OnParticipantLeft(leaving);
                roomListener.OnPeersDisconnected(new string[] { leaving.ParticipantId });
            }
            return true;
        }

        // A new room replaces the one the local user is in.
        void OpenRoom(RealTimeMultiplayerListener roomListener)
        {
            LeaveRoom();
            listener = roomListener;
            self = new Participant(PlayGamesPlatform.Instance.localUser.userName);
            listener.OnRoomSetupProgress(20f);
        }

        void CloseRoom()
        {
            listener = null;
            self = null;
            peer = null;
        }
    }
}
