/*
 * Drives the game from typed text. The constructor resets EngineHost, registers the scenes, starts
 * the menu and runs one second of frames. Run maps each verb to a click, dropdown pick, text
 * entry, line tap, square claim, key press or peer message, then runs another second so the game
 * reacts before Screen is read. Each action finds its target by a path of object names and returns
 * a refusal string instead of acting when the target is absent or takes no input. Screen renders
 * the menu's settings or the board as text, then the popups, ads, logged events and messages sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using AudienceNetwork;
using Firebase.Analytics;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part: starts the menu, turns typed commands into the input the player would
/// pass on (clicks, taps, releases, keys), runs the frames and prints the screen as text.
/// </summary>
public class Session
{
    /// <summary>
    /// Thirty frames per simulated second.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// Set by OnQuit when Application.quitting fires; Program stops reading commands once it is
    /// true.
    /// </summary>
    public bool Quit { get; private set; }

    public Session()
    {
        // Scenes are registered before Start is asked for build index 1, the menu. The quit
        // handler is attached first, so a quit during start-up is still seen.
        EngineHost.Reset();
        Scenes.Register();
        Application.quitting += OnQuit;
        EngineHost.Start(1);
        RunFrames(1f);
    }

    void OnQuit()
    {
        // The handler unsubscribes after the first call, so the static event doesn't keep this
        // session.
        Quit = true;
        Application.quitting -= OnQuit;
    }

    public void RunFrames(float seconds)
    {
        // The frame count is seconds over FrameTime, rounded: 1 gives 30 frames, 0.5 gives 15, and
        // anything under about 0.017 gives none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            EngineHost.Frame(FrameTime);
        }
    }

    /// <summary>Runs one command, then one second of frames; returns what the command said.</summary>
    public string Run(string command)
    {
        // Splitting drops runs of spaces, so a blank line returns nothing and runs no frames.
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        // The whole trimmed line is passed as well, so oname can keep the spaces inside a name.
        string said = Do(words[0], words.Skip(1).ToArray(), command.Trim());
        // wait has already run its own frames, so it gets no extra second.
        if (words[0] != "wait")
        {
            RunFrames(1f);
        }
        return said;
    }

    string Do(string verb, string[] args, string line)
    {
        // The verbs that read args[0] or args[1] need those words. A missing word throws from the
        // array index, and a bad number throws from int.Parse, out through Run.
        switch (verb)
        {
            case "size": return Click("Menu/Size/" + args[0]);
            case "level": return Click("Menu/Level/" + args[0]);
            case "first": return Click("Menu/First/" + args[0]);
            case "mode": return Click("Menu/Mode/" + args[0]);
            case "xcolor": return Click("Menu/XColor/" + args[0]);
            case "ocolor": return Click("Menu/OColor/" + args[0]);
            case "palette": return Click("Menu/Palette/" + args[0] + "/Button");
            case "dots": return Choose("Menu/Dots", int.Parse(args[0]));
            // Drops the five letters of oname and trims the rest, so "oname  Red Fox" passes "Red
            // Fox".
            case "oname": return Type("Menu/PlayerOName", line.Length > 5 ? line.Substring(5).Trim() : string.Empty);
            case "sound": return Set("Menu/Sound", args[0] == "on");
            case "play": return Click("Menu/Play");
            case "quit": return Click("Menu/Quit");
            // Only "on" picks Online; any other word clicks Offline.
            case "online": return Click(args[0] == "on" ? "Menu/Online" : "Menu/Offline");
            case "line": return Tap(int.Parse(args[0]), int.Parse(args[1]));
            case "claim": return Claim(int.Parse(args[0]));
            // The invariant culture makes "0.5" parse the same under any locale.
            case "wait": RunFrames(float.Parse(args[0], CultureInfo.InvariantCulture)); return string.Empty;
            case "restart": return Click("Canvas/WinParent/WinPanel/Restart");
            case "menu": return Click("Canvas/WinParent/WinPanel/MainMenu");
            case "close": return Click("Canvas/OfflinePanel/Close");
            case "back": return Click("Canvas/OfflinePanel/Back");
            case "esc": EngineHost.PressKey(KeyCode.Escape); return string.Empty;
            case "quick": return Click("Canvas/NetworkPanel/Quick");
            case "invite": return Click("Canvas/NetworkPanel/Invite");
            case "accept": return Click("Canvas/NetworkPanel/Accept");
            case "peer": return Peer(args);
            default: return "unknown command: " + verb;
        }
    }

    /// <summary>Finds an active object by its path of names from a root object.</summary>
    public static GameObject Find(string path)
    {
        // The first name is looked up with GameObject.Find, which finds only active objects. Each
        // later name must match a direct child exactly; if two children share a name, the last one
        // is taken, and a missing step gives null.
        string[] names = path.Split('/');
        GameObject found = GameObject.Find(names[0]);
        for (int i = 1; i < names.Length && found != null; i++)
        {
            Transform next = null;
            for (int c = 0; c < found.transform.childCount; c++)
            {
                if (found.transform.GetChild(c).gameObject.name == names[i])
                {
                    next = found.transform.GetChild(c);
                }
            }
            found = next == null ? null : next.gameObject;
        }
        return found;
    }

    static string Click(string path)
    {
        // An absent target and a target that refuses input get different messages.
        GameObject target = Find(path);
        if (target == null)
        {
            return "refused: " + path + " is not on the screen";
        }
        if (!EngineHost.Click(target))
        {
            return "refused: " + path + " does not take input now";
        }
        // The mouse is released only after a click was taken.
        EngineHost.ReleaseMouse();
        return string.Empty;
    }

    static string Choose(string path, int value)
    {
        GameObject target = Find(path);
        // Setting Dropdown.value invokes onValueChanged when the value changes, so the menu's
        // listener runs as it would for a user's pick.
        if (!EngineHost.CanReach(target))
        {
            return "refused: " + path + " does not take input now";
        }
        target.GetComponent<Dropdown>().value = value;
        return string.Empty;
    }

    static string Type(string path, string text)
    {
        GameObject target = Find(path);
        if (!EngineHost.CanReach(target))
        {
            return "refused: " + path + " does not take input now";
        }
        var input = target.GetComponent<InputField>();
        // Setting text alone doesn't end an edit, so onEndEdit is invoked to let the menu's
        // listener pass the name on.
        input.text = text;
        input.onEndEdit.Invoke(text);
        return string.Empty;
    }

    static string Set(string path, bool on)
    {
        GameObject target = Find(path);
        // A toggle already in the wanted state is left alone, so "sound on" twice doesn't flip it
        // back; otherwise one click switches it. A target that isn't found falls through to Click,
        // which reports it.
        if (target != null && target.GetComponent<Toggle>().isOn == on)
        {
            return string.Empty;
        }
        return Click(path);
    }

    /// <summary>A tap on a line draws it (the line's pointer-down), then the finger is lifted.</summary>
    static string Tap(int square, int line)
    {
        var board = LineControllerChecker2.Instance;
        // square indexes slidesList, and line is 0 top, 1 left, 2 right, 3 bottom.
        if (board == null || square < 0 || square >= board.slidesList.Count || line < 0 || line > 3)
        {
            return "refused: no such line";
        }
        Slider slider = board.slidesList[square].list[line];
        // A drawn line is one that is no longer interactable, the same test Drawn uses.
        if (!slider.interactable)
        {
            return "refused: that line is drawn already";
        }
        if (!EngineHost.CanReach(slider.gameObject))
        {
            return "refused: the board does not take input now";
        }
        // The line's handler is called directly instead of through a pointer event, and the mouse
        // is released afterwards.
        slider.GetComponent<ShowHorizontalLine>().SetLinesMaxValue();
        EngineHost.ReleaseMouse();
        return string.Empty;
    }

    static string Claim(int square)
    {
        var board = LineControllerChecker2.Instance;
        // Square indexes run row by row, as in slidesList.
        if (board == null || square < 0 || square >= board.buttonList.Length)
        {
            return "refused: no such square";
        }
        if (!EngineHost.Click(board.buttonList[square].gameObject))
        {
            return "refused: square " + square + " can't be claimed now";
        }
        EngineHost.ReleaseMouse();
        return string.Empty;
    }

    /// <summary>The other device, played through the Google Play Games stand-in.</summary>
    static string Peer(string[] args)
    {
        // A missing subcommand falls to the default. join and invite read args[1], and invite also
        // parses args[2] as a uint.
        switch (args.Length > 0 ? args[0] : string.Empty)
        {
            case "join": return PlayGamesHost.PeerJoin(args[1]) ? string.Empty : "refused: no room is waiting for " + args[1];
            case "send": return PlayGamesHost.PeerSend(args.Skip(1).Select(ToByte).ToArray()) ? string.Empty : "refused: the other device is not connected";
            case "leave": return PlayGamesHost.PeerLeave() ? string.Empty : "refused: the other device is in no room";
            case "invite": PlayGamesHost.PeerInvite(args[1], uint.Parse(args[2])); return string.Empty;
            default: return "unknown peer command";
        }
    }

    /// <summary>A byte as a number, or a letter for its ASCII code.</summary>
    static byte ToByte(string word)
    {
        // One non-digit character becomes its ASCII code, so "X" gives 88. Anything else goes
        // through byte.Parse, so "7" gives 7 and "300" throws.
        return word.Length == 1 && !char.IsDigit(word[0]) ? (byte)word[0] : byte.Parse(word);
    }

    public static string ColorName(Color color)
    {
        var names = new Dictionary<string, Color>
        {
            { "red", Color.red }, { "blue", Color.blue }, { "yellow", Color.yellow }, { "gray", Color.gray },
            { "black", Color.black }, { "white", Color.white }, { "purple", new Color(0.51f, 0f, 0.51f) }
        };
        // Returns the first name whose colour compares equal; a colour not in the table prints
        // through Color.ToString().
        foreach (var pair in names)
        {
            if (pair.Value == color)
            {
                return pair.Key;
            }
        }
        return color.ToString();
    }

    /// <summary>The screen as text.</summary>
    public string Screen()
    {
        var text = new StringBuilder();
        Scene scene = SceneManager.GetActiveScene();
        text.AppendLine("== " + scene.name + " ==");
        var gm = GM.Instance;
        // Build index 1 is the menu. Any other scene is drawn as a board only while a
        // LineControllerChecker2 exists.
        if (scene.buildIndex == 1)
        {
            text.AppendLine("size " + gm.row + "x" + gm.col + "   level " + gm.levelDifficulty + "   mode " + (gm.playerVsPlayer ? "players" : "computer")
                + "   first " + (gm.fristMove.xPlayerMove ? "X" : "O") + (gm.playerVsPlayer ? string.Empty : gm.fristMove.isFristMoveForPlayer ? " (you)" : " (computer)"));
            text.AppendLine("X colour " + ColorName(gm.playerXColor) + "   O colour " + ColorName(gm.playerOColor) + "   dots " + ColorName(gm.pointColor)
                + "   O name \"" + gm.playerOInfo.playerName + "\"   sound " + (gm.soundOnOff ? "off" : "on"));
            text.AppendLine("edition " + Find("Menu/Edition").GetComponent<Text>().text + "   online " + (PlayOnlineManager.Instance.isModeOnline ? "on" : "off")
                + (OnLineInvitationManager.Instance.Invitation != null ? "   invitation from " + OnLineInvitationManager.Instance.Invitation.Inviter.DisplayName : string.Empty));
        }
        else if (LineControllerChecker2.Instance != null)
        {
            DrawBoard(text, LineControllerChecker2.Instance);
        }
        foreach (string drawn in EngineHost.Drawn)
        {
            text.AppendLine("popup: " + drawn);
        }
        // Ad records are counted by their first word, so records "a 1", "a 2" and "b" print "2 a,
        // 1 b".
        text.AppendLine("ads shown: " + string.Join(", ", AdRecords.Shown.GroupBy(ad => ad.Split(' ')[0]).Select(kind => kind.Count() + " " + kind.Key)));
        text.AppendLine("events logged: " + string.Join(", ", FirebaseAnalytics.LoggedEvents));
        if (PlayGamesHost.Sent.Count > 0)
        {
            // Prints the last six messages; when fewer were sent, Skip gets a negative count and
            // keeps them all. Each message shows its first byte as a character and the rest as
            // numbers, so {88, 1, 2} prints "X 1 2".
            text.AppendLine("sent to the other device: " + string.Join("  ", PlayGamesHost.Sent.Skip(PlayGamesHost.Sent.Count - 6).Select(bytes => (char)bytes[0] + " " + string.Join(" ", bytes.Skip(1)))));
        }
        return text.ToString();
    }

    static void DrawBoard(StringBuilder text, LineControllerChecker2 board)
    {
        // One line per player: the colour name of the side label, the name, the score and a turn
        // marker taken from playaActive.
        foreach (var (player, panel, side) in new[] { (board.playerX, board.gameBoardInfo.playerXPanelInfo, "X"), (board.playerO, board.gameBoardInfo.playerOPanelInfo, "O") })
        {
            text.AppendLine(side + " (" + ColorName(panel.text.color) + ")" + panel.playerNameText.text + "   " + panel.scoreText.text + (player.playaActive ? "   <- turn" : string.Empty));
        }
        // horizontalSqr is read as the number of squares per side; the grid has one more row and
        // one more column of dots.
        int side2 = GM.Instance.horizontalSqr;
        for (int r = 0; r <= side2; r++)
        {
            var dots = new StringBuilder();
            var walls = new StringBuilder();
            for (int c = 0; c <= side2; c++)
            {
                dots.Append('.');
                if (c < side2)
                {
                    // Dot row r shows the top side (0) of square (r, c), and the last row shows
                    // the bottom side (3) of the square above it. With 3 per side, r = 3, c = 1
                    // reads square 7's bottom; since lines are shared, one side per line is
                    // enough.
                    int square = Math.Min(r, side2 - 1) * side2 + c;
                    dots.Append(Drawn(board.slidesList[square].list[r < side2 ? 0 : 3]) ? "---" : "   ");
                }
                if (r < side2)
                {
                    // Wall rows show each square's left side (1), and the last column shows the
                    // right side (2) of the row's last square. With 3 per side, r = 1, c = 3 reads
                    // square 5's right side.
                    int square = r * side2 + Math.Min(c, side2 - 1);
                    walls.Append(Drawn(board.slidesList[square].list[c < side2 ? 1 : 2]) ? '|' : ' ');
                    if (c < side2)
                    {
                        walls.Append(" " + SquareText(board, square) + " ");
                    }
                }
            }
            text.AppendLine(dots.ToString());
            if (r < side2)
            {
                text.AppendLine(walls.ToString());
            }
        }
        if (OnLineGM.Instance != null)
        {
            var bars = OnlineProgressBar.Instance;
            // Time bars print as whole percents, so 0.5 shows as "50 %".
            text.AppendLine("online: " + OnLineGM.Instance.State + "   time left X " + bars.playerXTimeBar.value.ToString("P0", CultureInfo.InvariantCulture)
                + "  O " + bars.playerOTimeBar.value.ToString("P0", CultureInfo.InvariantCulture));
        }
        if (board.winPanel.activeInHierarchy)
        {
            text.AppendLine("win: " + board.winnerNameText.text);
        }
    }

    static bool Drawn(Slider line)
    {
        return !line.interactable;
    }

    static string SquareText(LineControllerChecker2 board, int square)
    {
        Text label = board.buttonText[square];
        if (label.enabled)
        {
            return label.text;
        }
        // An enabled label prints its text. A hidden label on a visible button prints "?", and an
        // invisible button prints a blank.
        return board.buttonList[square].GetComponent<CanvasGroup>().alpha > 0f ? "?" : " ";
    }
}
