/*
 * Sets options on the menu by command and follows each one into a board, checking the menu's
 * screen text and what reaches GM, OnLineGM, the board's controls and the ad records. Tests go
 * back with close or back and open a board again to see a changed setting take effect.
 */
using System.Linq;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's settings, each followed into a board.</summary>
public class MenuTests
{
    /// <summary>
    /// Takes the X or O that starts the one screen row marked "&lt;- turn"; Single throws if no row
    /// or several rows carry the mark.
    /// </summary>
    static string Turn(Session session) => session.Screen().Split('\n').Single(l => l.Contains("<- turn")).Substring(0, 1);

    [Fact]
    public void SizeOpensThatBoardAndSetsTheOnlineVariant()
    {
        for (int n = 4; n <= 7; n++)
        {
            var session = GameFixture.Start();
            session.Run("size " + n);
            // The online variant is the size minus 2: size 4 gives 2, and size 7 gives 5.
            Assert.Equal((uint)(n - 2), OnLineGM.SetGameVarint);
            session.Run("play");
            string screen = session.Screen();
            Assert.Contains($"== Board{n}x{n} ==", screen);
            // Each row of dots starts with ".", so a size-n board prints n of them.
            Assert.Equal(n, screen.Split('\n').Count(l => l.StartsWith(".")));
        }
    }

    [Fact]
    public void HardLevelReachesGMAndTheComputerTakesAnOfferedSquare()
    {
        var session = GameFixture.Start();
        session.Run("level hard");
        Assert.Contains("level Hard", session.Screen());
        session.Run("size 4");
        session.Run("play");
        Assert.Equal(LevelDifficulty.Hard, GM.Instance.levelDifficulty);
        // Hard never draws a third side, so square 0 gets its third from the player.
        while (GameFixture.Sides(0) < 3)
        {
            session.Run("line 0 " + GameFixture.OpenSide(0));
        }
        Assert.Equal("O", GameFixture.SquareText(0));
        // Row 2 of the screen is O's line, so O scored the square the player left with three
        // sides.
        Assert.Contains("Score : 1", session.Screen().Split('\n')[2]);
    }

    [Fact]
    public void FirstMoveOToTheComputerDrawsBeforeAnyInput()
    {
        var session = GameFixture.Start();
        session.Run("first o");
        Assert.Contains("first O (computer)", session.Screen());
        session.Run("size 4");
        session.Run("play");
        // With O as the computer, it draws one line as the board opens and hands the turn to X.
        Assert.Equal(1, GameFixture.Drawn);
        Assert.Equal("X", Turn(session));

        session = GameFixture.Board(4, "mode players", "first o");
        Assert.Equal(0, GameFixture.Drawn);
        Assert.Equal("O", Turn(session));
    }

    [Fact]
    public void TwoPlayersTakeTurnsAndTheComputerAnswers()
    {
        var session = GameFixture.Board(4, "mode players");
        session.Run("line 0 0");
        Assert.Equal("O", Turn(session));
        Assert.Equal("", session.Run("line 0 3"));
        Assert.Equal(2, GameFixture.Drawn);
        Assert.Equal("X", Turn(session));

        session.Run("back");
        Assert.Contains("mode players", session.Screen());
        foreach (string command in new[] { "mode computer", "size 4", "play", "line 0 0" })
        {
            session.Run(command);
        }
        // The computer answered the player's one line with one of its own, so two lines are drawn
        // and X moves again.
        Assert.Equal(2, GameFixture.Drawn);
        Assert.Equal("X", Turn(session));
    }

    [Fact]
    public void ColoursReachGMAndTheBoard()
    {
        var session = GameFixture.Start();
        session.Run("palette x");
        session.Run("palette x");
        session.Run("palette o");
        // Palette steps through colours: from red for X and yellow for O, two steps on X reach
        // yellow and one step on O reaches blue.
        Assert.Contains("X colour yellow   O colour blue", session.Screen());

        session.Run("xcolor blue");
        session.Run("ocolor red");
        session.Run("dots 1");
        Assert.Equal((Color.blue, Color.red, Color.gray), (GM.Instance.playerXColor, GM.Instance.playerOColor, GM.Instance.pointColor));
        foreach (string command in new[] { "mode players", "size 4", "play", "line 0 0", "line 0 1", "line 0 2", "line 0 3", "claim 0" })
        {
            session.Run(command);
        }
        Assert.Contains("X (blue)", session.Screen());
        Assert.Contains("O (red)", session.Screen());
        var lines = LineControllerChecker2.Instance.slidesList[0].list;
        Assert.Equal(Color.blue, lines[0].fillRect.GetComponent<Image>().color);
        Assert.Equal(Color.red, lines[1].colors.disabledColor);
        Assert.Equal(Color.red, LineControllerChecker2.Instance.buttonText[0].color);

        session.Run("close");
        session.Run("dots 0");
        Assert.Equal(Color.blue, GM.Instance.pointColor);
        Assert.Equal(Color.blue, Session.Find("Menu/Dots/Dot").GetComponent<Image>().color);
    }

    [Fact]
    public void PlayerONameShowsOnTheBoardAndInTheWinText()
    {
        var session = GameFixture.Start();
        session.Run("oname Bob");
        session.Run("oname");
        // Giving oname no name puts back the default "Player 2" after "Bob".
        Assert.Contains("O name \"Player 2\"", session.Screen());
        foreach (string command in new[] { "oname Ann", "mode players", "size 4", "play" })
        {
            session.Run(command);
        }
        Assert.Contains("O (yellow) Ann", session.Screen());
        GameFixture.PlayOut(session);
        // The default row-major play-out gives O the win, as in the two-player board tests.
        Assert.Equal("O Ann Wins", GameFixture.Win);
    }

    [Fact]
    public void SoundOffMutesTheBoardsButtons()
    {
        var session = GameFixture.Board(4, "sound off");
        Assert.True(Session.Find("Canvas/OfflinePanel/Close").GetComponent<AudioSource>().mute);
        Assert.All(LineControllerChecker2.Instance.buttonList, b => Assert.True(b.GetComponent<AudioSource>().mute));

        foreach (string command in new[] { "close", "sound on", "size 4", "play" })
        {
            session.Run(command);
        }
        // Switching sound on and opening a board again unmutes the close button.
        Assert.False(Session.Find("Canvas/OfflinePanel/Close").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void FreeEditionShowsAdsAndAPaidOneNone()
    {
        var session = GameFixture.Board(4);
        session.Run("close");
        Assert.Contains("edition Free", session.Screen());
        // Each record's first word is the ad kind; opening and closing a free board shows a
        // banner, a video and a banner, in that order.
        Assert.Equal(new[] { "banner", "video", "banner" }, AdRecords.Shown.Select(ad => ad.Split(' ')[0]));

        // paid marks the Pro product as bought before the session starts, so neither opening a
        // board nor any way back shows an ad.
        session = GameFixture.Start(paid: true);
        Assert.Contains("edition Pro", session.Screen());
        foreach (string command in new[] { "size 4", "play", "close", "play", "esc" })
        {
            session.Run(command);
        }
        Assert.Contains("== Menu ==", session.Screen());
        Assert.Empty(AdRecords.Shown);
    }
}
