/*
 * Drives a Session through its text commands and checks the results on the printed screen, on the
 * GM and LineControllerChecker2 singletons, and in the ad and analytics records. Each test begins
 * with GameFixture.Start or GameFixture.Board, which clear every static Instance and record and
 * seed Random with 1, so play, including the computer's moves, comes out the same on every run. A
 * line is named "line q s" by square and side, and a drawn line is a Slider that is no longer
 * interactable.
 */
using System.Linq;
using AudienceNetwork;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starting, playing and leaving a board and the rules of play.</summary>
public class BoardTests
{
    /// <summary>
    /// This is a property, not a cached field, so each read gets the controller built by the
    /// current session after the fixture cleared the old Instance.
    /// </summary>
    static LineControllerChecker2 Lines => LineControllerChecker2.Instance;

    static int Videos => AdRecords.Shown.Count(ad => ad.StartsWith("video"));

    static void Run(Session session, params string[] commands)
    {
        foreach (string command in commands)
        {
            session.Run(command);
        }
    }

    [Fact]
    public void PlayStartsAGameAndQuitEndsTheProgram()
    {
        var session = GameFixture.Start();
        Assert.Empty(FirebaseAnalytics.LoggedEvents);
        Run(session, "size 4", "play");
        Assert.Contains("== Board4x4 ==", session.Screen());
        Assert.Equal(new[] { "app_open" }, FirebaseAnalytics.LoggedEvents);
        // An accepted line replies with empty text; a refused move replies with text starting
        // "refused".
        Assert.Equal("", session.Run("line 0 0"));
        Run(session, "close", "quit");
        Assert.True(session.Quit);
    }

    [Fact]
    public void BoardIsSetUpForANewGame()
    {
        var session = GameFixture.Board(4);
        var squares = Session.Find("Canvas/OfflinePanel/GamePanel/SquareButtons");
        // Size 4 means 4 by 4 dots: 3 by 3 = 9 squares, and 4 rows of 3 plus 4 columns of 3 = 24
        // lines.
        Assert.Equal(9, Lines.buttonList.Length);
        Assert.All(Lines.buttonList, b => Assert.Same(squares.transform, b.transform.parent));
        var grid = squares.GetComponent<GridLayoutGroup>();
        Assert.Equal((20, 20, 3), (grid.padding.left, grid.padding.top, grid.constraintCount));
        var horizontal = Session.Find("Canvas/OfflinePanel/GamePanel/HorizontalLayout").GetComponent<GridLayoutGroup>();
        Assert.Equal((30, 15), (horizontal.padding.left, horizontal.padding.top));
        // Vector2 equality has no tolerance, so the expected spacing is written as the float
        // expression itself rather than as a rounded number.
        Assert.Equal(new Vector2(30, 1000f / 3 - 10), horizontal.spacing);
        var vertical = Session.Find("Canvas/OfflinePanel/GamePanel/VerticalLayout").GetComponent<GridLayoutGroup>();
        Assert.Equal((15, 30), (vertical.padding.left, vertical.padding.top));
        Assert.Equal(new Vector2(30, 30), Session.Find("Canvas/OfflinePanel/GamePanel/Dots").GetComponent<GridLayoutGroup>().cellSize);
        var slides = Session.Find("Canvas/OfflinePanel/GamePanel/Slides").GetComponent<GetSlidesComponent>().slides;
        Assert.Equal(24, slides.Length);
        Assert.All(slides, s => Assert.True(s.interactable && s.value == GM.Instance.slideBarRatio));
        string[] screen = session.Screen().Split('\n');
        // Rows 1 and 2 are the player lines; X moves first and shows only its colour, with no
        // name.
        Assert.Equal("X (red)    Score : 0   <- turn", screen[1]);
        Assert.Equal("O (yellow) Player 2   Score : 0", screen[2]);
    }

    [Fact]
    public void TwoPlayerGamesEndInAWinOrADraw()
    {
        var session = GameFixture.Board(4, "mode players");
        GameFixture.PlayOut(session);
        // With the fixed seed and the row-major order, O ends ahead 7 to 2 on the 9 squares.
        Assert.Equal("O Player 2 Wins", GameFixture.Win);
        Assert.Contains("X (red)    Score : 2", session.Screen());
        Assert.Contains("O (yellow) Player 2   Score : 7", session.Screen());

        // The same order with O moving first gives X the win; the win text is letter, name and
        // "Wins", and X's empty name leaves two spaces.
        Run(session, "menu", "mode players", "first o", "size 4", "play");
        GameFixture.PlayOut(session);
        Assert.Equal("X  Wins", GameFixture.Win);

        Run(session, "menu", "mode players", "size 5", "play");
        // Size 5 has 16 squares; this order of all 16 ends 8 to 8.
        GameFixture.PlayOut(session, GameFixture.Order(12, 8, 13, 9, 2, 5, 15, 1, 6, 0, 4, 7, 14, 10, 3, 11));
        Assert.Equal("It's Draw", GameFixture.Win);
        Assert.Contains("Score : 8   <- turn", session.Screen());
        // A tap on the win panel beside its buttons counts the game no second time.
        EngineHost.ReleaseMouse();
        session.RunFrames(1);
        var gm = GM.Instance;
        // O won the first game, X the second, and the third was a draw, so each player has one win
        // out of three played.
        Assert.Equal((1, 1, 3), (gm.playerXInfo.numberOfWins, gm.playerOInfo.numberOfWins, gm.numberOfPlayedGames));
    }

    [Fact]
    public void GamesAgainstTheComputerAtEachLevelEnd()
    {
        foreach (string level in new[] { "easy", "medium", "hard" })
        {
            var session = GameFixture.Board(4, "level " + level);
            GameFixture.PlayOut(session);
            int x = Lines.playerX.playerScore, o = Lines.playerO.playerScore;
            Assert.Equal(9, x + o);
            Assert.Equal(o, Enumerable.Range(0, 9).Count(q => GameFixture.SquareText(q) == "O"));
            Assert.Equal(x, Enumerable.Range(0, 9).Count(q => GameFixture.SquareText(q) == "X"));
            Assert.True(o > 0);
            Assert.Contains("O (yellow) Player 2   Score : " + o, session.Screen());
            // With 9 squares a tie cannot happen, so the win text follows the higher score.
            Assert.Equal(x > o ? "X  Wins" : "O Player 2 Wins", GameFixture.Win);
        }
    }

    [Fact]
    public void LeavingABoardGoesBackWithAVideoAd()
    {
        var session = GameFixture.Board(4, "mode players");
        GameFixture.PlayOut(session);
        session.Run("restart");
        Assert.Contains("== Board4x4 ==", session.Screen());
        Assert.Equal((0, null, 1), (GameFixture.Drawn, GameFixture.Win, Videos));
        GameFixture.PlayOut(session);
        session.Run("menu");
        Assert.Contains("== Menu ==", session.Screen());
        Assert.Equal(2, Videos);
        foreach (string leave in new[] { "close", "back", "esc" })
        {
            Run(session, "play", leave);
            Assert.Contains("== Menu ==", session.Screen());
        }
        // There are two videos so far, then one more for each of the three ways back to the menu:
        // 2 + 3 = 5.
        Assert.Equal(5, Videos);
    }

    [Fact]
    public void ClosedSquareKeepsTheTurnUntilClaimedAndDrawnLinesAreRefused()
    {
        var session = GameFixture.Board(4, "mode players");
        // X and O alternate, so O draws the fourth side of square 0; the square then shows "?"
        // until claimed, and O keeps the turn.
        Run(session, "line 0 0", "line 0 1", "line 0 2", "line 0 3");
        Assert.Contains("| ? |", session.Screen());
        Assert.Contains("O (yellow) Player 2   Score : 0   <- turn", session.Screen());
        Assert.StartsWith("refused", session.Run("line 1 3"));
        // Only square 0's lines are drawn, so side 1 of square 1 must be a line it shares with
        // square 0.
        Assert.Equal("refused: that line is drawn already", session.Run("line 1 1"));

        // The click shows O at once, but the score stays 0 until the mouse is released and a frame
        // runs.
        Assert.True(EngineHost.Click(Lines.buttonList[0].gameObject));
        session.Run("wait 1");
        Assert.Contains("| O |", session.Screen());
        Assert.Contains("Score : 0   <- turn", session.Screen());
        EngineHost.ReleaseMouse();
        session.Run("wait 1");
        Assert.Contains("O (yellow) Player 2   Score : 1   <- turn", session.Screen());
        Assert.StartsWith("refused", session.Run("claim 0"));

        Assert.Equal("", session.Run("line 1 3"));
        // After the claim O draws one more line, and a line that closes nothing passes the turn to
        // X.
        Assert.Contains("X (red)    Score : 0   <- turn", session.Screen());
    }

    [Fact]
    public void ComputerLevelsDiffer()
    {
        // Medium takes a square the player leaves on three sides; easy leaves it to the player.
        foreach (var (level, taker) in new[] { ("medium", "O"), ("easy", "X") })
        {
            var session = GameFixture.Board(4, "level " + level);
            // The computer also draws lines, so the loop checks the side count instead of drawing
            // a fixed number of sides.
            while (GameFixture.Sides(0) < 3)
            {
                session.Run("line 0 " + GameFixture.OpenSide(0));
            }
            GameFixture.PlayOut(session);
            Assert.Equal(taker, GameFixture.SquareText(0));
        }

        // Hard gives no square a third side while the player gives none either; easy does.
        foreach (var (level, gives) in new[] { ("hard", false), ("easy", true) })
        {
            var session = GameFixture.Board(5, "level " + level);
            bool given = false;
            // The loop allows at most five player moves and stops as soon as any of the 16 squares
            // of the size-5 board has three sides.
            for (int move = 0; move < 5 && !given; move++)
            {
                session.Run(SafeLine());
                given = Enumerable.Range(0, 16).Any(q => GameFixture.Sides(q) == 3);
            }
            Assert.Equal(gives, given);
        }
    }

    /// <summary>An open line that gives no square its third side.</summary>
    static string SafeLine()
    {
        for (int q = 0; q < Lines.slidesList.Count; q++)
        {
            foreach (Slider line in Lines.slidesList[q].list.Where(l => l.interactable))
            {
                // A shared line sits in the lists of two squares, so every square holding it must
                // have fewer than two drawn sides for the line to be safe.
                if (Lines.slidesList.All(p => !p.list.Contains(line) || p.list.Count(l => !l.interactable) < 2))
                {
                    return "line " + q + " " + Lines.slidesList[q].list.IndexOf(line);
                }
            }
        }
        return null;
    }
}
