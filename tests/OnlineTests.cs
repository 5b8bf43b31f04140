/*
 * Drives online games through session commands and checks the bytes the local side sends, along
 * with turn flags, timer bars, scores and room state. Quick builds an online board, asks for a
 * quick game and can have a peer join; the joining peer's name decides whether the local user
 * plays X or O. Sent and Encode turn recorded outgoing messages into a letter followed by numbers,
 * so tests compare strings such as "S 0 0 0". PlayOut plays both sides to a result, and
 * XTakesSquare0 sets up the position that the time-out and quit tests share.
 */
using System;
using System.Linq;
using GooglePlayGames;
using Xunit;
using State = OnLineGM.GameOnLineStatus;

/// <summary>
/// Online play through the host's commands; the other device is the stand-in's peer.
/// The local user is "Amy": in a quick game peer "Zed" makes her X, peer "Abe" makes her O.
/// </summary>
public class OnlineTests
{
    /// <summary>
    /// Shortcut to the board's line checker; its playerX/playerO turn flags and scores, buttonList
    /// and slidesList are read throughout.
    /// </summary>
    static LineControllerChecker2 Lines => LineControllerChecker2.Instance;

    /// <summary>X (Amy) closes and claims square 0 while O (Zed) draws elsewhere; X keeps the turn.</summary>
    static readonly string[] XTakesSquare0 = { "line 0 0", "peer send L 0 1 0", "line 0 2", "peer send L 1 2 0", "line 0 3", "claim 0" };

    /// <summary>A 4x4 (or given size) board online, a quick game asked for, and the peer joined if named.</summary>
    static Session Quick(string peer, int size = 4)
    {
        var session = GameFixture.Board(size, "online on");
        session.Run("quick");
        // A null peer leaves the room in setup, which the waiting-room and failed-setup tests rely
        // on.
        if (peer != null)
        {
            session.Run("peer join " + peer);
        }
        return session;
    }

    /// <summary>
    /// fromEnd counts back from the newest message: 1 is the last one sent and 2 the one before it.
    /// </summary>
    static string Sent(int fromEnd = 1) => Encode(PlayGamesHost.Sent[PlayGamesHost.Sent.Count - fromEnd]);

    /// <summary>
    /// The first byte prints as its character and the rest as decimal numbers, so the bytes 'L', 0,
    /// 1, 0 become "L 0 1 0".
    /// </summary>
    static string Encode(byte[] bytes) => (char)bytes[0] + " " + string.Join(" ", bytes.Skip(1));

    /// <summary>
    /// Plays to the end: the local side claims a square shown closed or draws the first open line;
    /// the peer sends the first open line as 'L', or as 'T' and then 'C' when it closes a square.
    /// </summary>
    static void PlayOut(Session session, bool localIsX)
    {
        // The cap of 100 rounds keeps a stuck game from looping forever; otherwise the loop ends
        // once GameFixture.Win is set.
        for (int i = 0; i < 100 && GameFixture.Win == null; i++)
        {
            // The local side is on turn when X's active flag matches localIsX.
            bool local = Lines.playerX.playaActive == localIsX;
            // The first claim button that is interactable and visible (alpha above zero) is a
            // closed square the local side may claim; the value is -1 when there is none.
            int shown = Array.FindIndex(Lines.buttonList, b => b.interactable && b.GetComponent<UnityEngine.CanvasGroup>().alpha > 0f);
            // Picks the first still-open line in GameFixture's move order, or (-1, -1) when no
            // line is open.
            var (q, l) = GameFixture.Order().FirstOrDefault(m => Lines.slidesList[m.Item1].list[m.Item2].interactable, (-1, -1));
            if (local || q < 0)
            {
                // On a local turn it claims a visible square before drawing; when no line is open
                // it waits one second on either side's turn, so timers or pending messages can end
                // the game.
                session.Run(local && shown >= 0 ? "claim " + shown : q < 0 ? "wait 1" : "line " + q + " " + l);
                continue;
            }
            var line = Lines.slidesList[q].list[l];
            // These are the squares holding this line that already have three sides drawn, so the
            // peer's line closes each of them.
            var closed = Enumerable.Range(0, Lines.slidesList.Count).Where(k => Lines.slidesList[k].list.Contains(line) && GameFixture.Sides(k) == 3).ToList();
            // 'L' is sent for a plain line and 'T' names the first closed square; one 'C' message
            // then follows for each closed square, so the peer claims them all.
            session.Run(closed.Count == 0 ? $"peer send L {q} {l} 0" : $"peer send T {q} {l} {closed[0]}");
            closed.ForEach(k => session.Run($"peer send C {k} 1 0"));
        }
    }

    [Fact]
    public void QuickGameAsXStartsSendsMovesRunsTheTimerAndCountsTheResult()
    {
        // Zed makes Amy X: after the join only 'S' is sent, and X's bar has started to drain while
        // O's stays full.
        var session = Quick("Zed");
        Assert.Contains("X (red) Amy", session.Screen());
        Assert.Contains("O (yellow) Zed", session.Screen());
        Assert.Equal(new[] { "S 0 0 0" }, PlayGamesHost.Sent.Select(Encode));
        var bars = OnlineProgressBar.Instance;
        Assert.True(bars.playerXTimeBar.value < 1f && bars.playerOTimeBar.value == 1f);

        // Drawing a line sends 'L', passes the turn to O and swaps which timer bar runs.
        session.Run("line 0 0");
        Assert.Equal("L 0 0 0", Sent());
        Assert.True(Lines.playerO.playaActive && !Lines.playerX.playaActive);
        Assert.True(bars.playerXTimeBar.value == 1f && bars.playerOTimeBar.value < 1f);
        session.Run("peer send L 0 1 0");
        Assert.True(Lines.playerX.playaActive && !Lines.playerO.playaActive);

        // By the end the first uses of each message letter run S, L, T, C with no Q; all 9 squares
        // of the default board are scored, and exactly one game is counted, won by O.
        PlayOut(session, true);
        Assert.Equal(new[] { 'S', 'L', 'T', 'C' }, PlayGamesHost.Sent.Select(b => (char)b[0]).Distinct());
        Assert.Equal(9, Lines.playerX.playerScore + Lines.playerO.playerScore);
        Assert.Equal("O Zed Wins", GameFixture.Win);
        Assert.Equal((1, 0, 1), (GM.Instance.numberOfPlayedGames, GM.Instance.playerXInfo.numberOfWins, GM.Instance.playerOInfo.numberOfWins));
    }

    [Fact]
    public void QuickGameAsOWaitsLockedUntilXHasMoved()
    {
        // Abe makes Amy O, so nothing is sent on joining and a local line is refused until X's
        // start and first line arrive.
        var session = Quick("Abe");
        Assert.Contains("X (red) Abe", session.Screen());
        Assert.Empty(PlayGamesHost.Sent);
        Assert.StartsWith("refused", session.Run("line 0 0"));

        session.Run("peer send S 0 0 0");
        session.Run("peer send L 0 0 0");
        // Empty output means the command was accepted; only the local line is sent, never the
        // received S or L.
        Assert.Equal(string.Empty, session.Run("line 0 1"));
        Assert.Equal(new[] { "L 0 1 0" }, PlayGamesHost.Sent.Select(Encode));
    }

    [Fact]
    public void WaitingRoomShowsSetupProgressAndEscapeLeavesIt()
    {
        // With no peer the room stays in setup and shows the progress popup; esc aborts it and
        // later joins are refused.
        var session = Quick(null);
        Assert.Contains("popup: Please wait... RoomSetupProgress20 %", session.Screen());
        var room = OnLineGM.Instance;

        session.Run("esc");
        Assert.Equal(State.Aborted, room.State);
        Assert.StartsWith("refused", session.Run("peer join Zed"));
    }

    [Fact] // rules: a received move is not sent back; a claim scores for the side on turn
    public void ReceivedMovesAreNotSentBackAndAClaimScoresForTheSideOnTurn()
    {
        var session = Quick("Zed");
        session.Run("line 0 0");
        session.Run("peer send L 0 1 0");
        session.Run("line 0 2");
        // This count after the last local line is the baseline that the peer's messages below must
        // not change.
        int sent = PlayGamesHost.Sent.Count;

        // 'T' carries the line that closes square 0, so O stays on turn and the square shows '?'
        // until it is claimed.
        session.Run("peer send T 0 3 0");
        Assert.True(Lines.playerO.playaActive);
        Assert.Contains("| ? |", session.Screen());
        // The claim arrives while O is on turn, so it scores for O.
        session.Run("peer send C 0 1 0");
        Assert.Equal("O", GameFixture.SquareText(0));
        Assert.Equal((0, 1), (Lines.playerX.playerScore, Lines.playerO.playerScore));
        Assert.Equal(sent, PlayGamesHost.Sent.Count);
    }

    [Fact]
    public void InvitingAFriendSendsTheVariantAndTheInviterPlaysX()
    {
        var session = GameFixture.Board(5, "online on");
        session.Run("invite");
        // The 5x5 board's invitation carries variant 3, the same number that accepting an
        // invitation maps back to Board5x5.
        Assert.Equal(new uint[] { 3 }, PlayGamesHost.InvitationsSent);

        session.Run("peer join Abe");
        Assert.Contains("X (red) Amy", session.Screen());
        Assert.Equal("S 0 0 0", Sent());
    }

    [Fact]
    public void AcceptingAnInvitationOpensItsBoardWithTheInviterAsX()
    {
        var session = GameFixture.Board(4, "online on");
        // The peer invites with variant 3; accepting switches the 4x4 board to 5x5, clears the
        // pending invitation and makes the inviter X.
        PlayGamesHost.PeerInvite("Zed", 3);
        session.Run("accept");
        Assert.Contains("== Board5x5 ==", session.Screen());
        Assert.Contains("X (red) Zed", session.Screen());
        Assert.Null(OnLineInvitationManager.Instance.Invitation);
        Assert.StartsWith("refused", session.Run("line 0 0"));

        session.Run("peer send L 0 0 0");
        Assert.Equal(string.Empty, session.Run("line 0 1"));
        Assert.Equal("L 0 1 0", Sent());
    }

    [Fact]
    public void RestartAfterAnOnlineGameOpensANewQuickGameOfTheSameVariant()
    {
        var session = Quick("Zed", 5);
        session.Run("line 0 0");
        // Only X has moved, so after 25 seconds O times out and X wins.
        session.Run("wait 25");
        Assert.Equal("X Amy Wins", GameFixture.Win);

        // Restart clears the board and opens a new quick room with the same variant, 3, kept in
        // SetGameVarint.
        session.Run("restart");
        Assert.Null(GameFixture.Win);
        Assert.Equal(0, GameFixture.Drawn);
        Assert.Equal((State.RoomSetupProgress, 3u), (OnLineGM.Instance.State, OnLineGM.SetGameVarint));
        session.Run("peer join Zed");
        Assert.Equal(("S 0 0 0", State.Playing), (Sent(), OnLineGM.Instance.State));
        Assert.Equal(string.Empty, session.Run("line 0 0"));
    }

    [Fact] // a time-out gives the unclaimed squares to the waiting side
    public void TimeOutGivesTheUnclaimedSquaresToTheWaitingSide()
    {
        var session = Quick("Zed");
        Array.ForEach(XTakesSquare0, command => session.Run(command));
        // Square 0 belongs to X and X is on turn, so X times out and O gets the 8 unclaimed
        // squares.
        session.Run("wait 25");
        Assert.Equal((1, 8), (Lines.playerX.playerScore, Lines.playerO.playerScore));
        Assert.Equal("O Zed Wins", GameFixture.Win);
        Assert.Equal(1, GM.Instance.numberOfPlayedGames);
    }

    [Theory] // when the other side quits the local side gets the unclaimed squares
    [InlineData(false)]
    [InlineData(true)]
    public void QuitByTheOtherSideGivesTheUnclaimedSquaresToTheLocalSide(bool otherSideOnTurn)
    {
        var session = Quick("Zed");
        Array.ForEach(XTakesSquare0, command => session.Run(command));
        // With true, X draws another line so O is on turn when the quit arrives; either way the
        // remaining 8 squares go to X.
        if (otherSideOnTurn)
        {
            session.Run("line 1 0");
        }
        session.Run("peer send Q 0 0 0");
        session.Run("wait 3");
        Assert.Equal((9, 0), (Lines.playerX.playerScore, Lines.playerO.playerScore));
        Assert.Equal("X Amy Wins", GameFixture.Win);
    }

    [Fact]
    public void TheOtherSideLeavingEndsTheGameWithoutAResult()
    {
        var session = Quick("Zed");
        session.Run("line 0 0");
        PlayGamesHost.PeerLeave();
        // The leave popup appears within half a second; a second later the state reaches
        // ShowFinalResult with no winner and no played game counted.
        session.Run("wait 0.5");
        Assert.Contains("popup: The Other player leave the room", session.Screen());

        session.Run("wait 1");
        Assert.Equal(State.ShowFinalResult, OnLineGM.Instance.State);
        Assert.Null(GameFixture.Win);
        Assert.Equal(0, GM.Instance.numberOfPlayedGames);
    }

    [Fact]
    public void AFailedSetupGoesBackToTheNetworkPanel()
    {
        var session = Quick(null);
        // A peer leaving during setup shows a failure popup and destroys the room manager; quick
        // afterwards creates a new one.
        session.Run("peer leave");
        Assert.Contains("popup: Setup failed. User Cancel", session.Screen());
        Assert.Null(OnLineGM.Instance);

        Assert.Equal(string.Empty, session.Run("quick"));
        Assert.Equal(State.RoomSetupProgress, OnLineGM.Instance.State);
    }

    [Fact]
    public void PlayedGamesAreReportedOnlyWhenSignedIn()
    {
        // A local two-player game reports no achievement progress; an online game reports
        // played_games as 0 at the start and 1 once the game has a result.
        var session = GameFixture.Board(4, "mode players");
        GameFixture.PlayOut(session);
        Assert.Empty(PlayGamesHost.AchievementProgress);

        session = Quick("Zed");
        Assert.Equal(0, PlayGamesHost.AchievementProgress["played_games"]);
        session.Run("line 0 0");
        session.Run("wait 25");
        Assert.NotNull(GameFixture.Win);
        Assert.Equal(1, PlayGamesHost.AchievementProgress["played_games"]);
    }
}
