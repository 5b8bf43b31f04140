// Stand-in for the Google Play Games plug-in: the signed-in user. userName is a setting (the
// host or a test may change it); it starts as the USER environment variable, or "Player".
using System;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser
    {
        public string userName { get; set; } = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("USER")) ? "Player" : Environment.GetEnvironmentVariable("USER");
    }
}
