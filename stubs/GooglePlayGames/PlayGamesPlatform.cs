// Stand-in for the Google Play Games plug-in: the platform the game signs in with, gets
// invitations from and reports achievement progress to. Signing in always succeeds.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance = new PlayGamesPlatform();

        internal InvitationReceivedDelegate invitationDelegate;
        internal readonly Dictionary<string, double> achievementProgress = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance => instance;

        public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();

        public RealTimeMultiplayerClient RealTime { get; } = new RealTimeMultiplayerClient();

        // The callback is told at once that signing in succeeded.
        public void Authenticate(Action<bool> callback) => callback(true);

        // Invitations go to the last delegate registered.
        public void RegisterInvitationDelegate(InvitationReceivedDelegate invitationDelegate) => this.invitationDelegate = invitationDelegate;

        // The latest progress of each achievement is kept.
        public void ReportProgress(string achievementId, double progress) => achievementProgress[achievementId] = progress;

        internal static void Reset() => instance = new PlayGamesPlatform();
    }
}
