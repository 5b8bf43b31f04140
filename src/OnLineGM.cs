using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// The online match: starts or joins the real-time room, listens to it and carries the moves
/// between the two devices. Every message is 4 bytes, the first an ASCII letter for its kind:
///   'S' 0 0 0                  start: the sender moves first; the receiver's board is locked.
///   'L' square line 0          a line (LineControllerChecker2's onLineSqrIndex, onLineSlideIndex).
///   'T' square line closed     a line that closed square closed, whose text is now shown.
///   'C' button click 0         the claim of a square's button (buttonActiveIndex); click 1 or 0.
///   'Q' 0 0 0                  the sender quit the game.
/// (S = 83, L = 76, T = 84, C = 67, Q = 81.) Messages are acted on only while Playing.
/// </summary>
public class OnLineGM : RealTimeMultiplayerListener
{
    public enum GameOnLineStatus { SettingUp, RoomSetupProgress, SetupFailed, Aborted, ParticiapintLeft, Playing, Finished, TimeOut, ShowFinalResult, UserCancle, PeersDisconnected, UserQuit }

    const byte START_MESSAGE = (byte)'S';
    const byte LINE_MESSAGE = (byte)'L';
    const byte TEXT_MESSAGE = (byte)'T';
    const byte CLICK_MESSAGE = (byte)'C';
    const byte QUIT_MESSAGE = (byte)'Q';

    public static OnLineGM Instance;
    // The variant asked for when a room is created: the board's level index (2 to 5).
    public static uint SetGameVarint;

    public GameOnLineStatus State { get; private set; }
    public float RoomSetupProgress { get; private set; }
    public List<Participant> WhoPlayers { get; private set; } = new List<Participant>();
    // Set by the sender of a claim; SendButtonMsg sends the claim once and clears it.
    public bool IsButtonActive { get; set; }
    // True while a received square text is being applied; OnOnLineTextReceived clears it.
    public bool IsTextSqrActive { get; set; }

    #region Rooms
    public static void DoCreateQuickGame()
    {
        Instance = new OnLineGM();
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(SetGameVarint, Instance);
    }

    public static void DoCreateWithInvitation()
    {
        Instance = new OnLineGM();
        PlayGamesPlatform.Instance.RealTime.CreateWithInvitation(SetGameVarint, Instance);
    }

    public static void DoAcceptInvitation(string invitationId)
    {
        Instance = new OnLineGM();
        PlayGamesPlatform.Instance.RealTime.AcceptInvitation(invitationId, Instance);
    }

    /// <summary>
    /// Called every frame while the room is set up: Escape leaves the waiting room, which
    /// OnLeftRoom turns into Aborted.
    /// </summary>
    public void HandleBackButtonOnWaittingRoom()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        }
    }

    /// <summary>
    /// Leaves the room; there is no online game any more.
    /// </summary>
    public void CleanUp()
    {
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        Instance = null;
    }

    /// <summary>
    /// The rematch is a new quick game, created by the reloaded board (PlayOnLineGM's
    /// HandleRematchRequset), so this room is left.
    /// </summary>
    public void Rematch()
    {
        CleanUp();
    }

    /// <summary>
    /// The local player goes from the finished game to the main menu, disconnecting from the peer.
    /// </summary>
    public void PeersDisconnected()
    {
        CleanUp();
    }

    /// <summary>
    /// The local player quits an unfinished game: the other side is told, then the room is left.
    /// </summary>
    public void UserQuit()
    {
        Send(new byte[4], QUIT_MESSAGE, 0, 0, 0);
        CleanUp();
    }
    #endregion

    #region Game states
    public void GameFinished()
    {
        State = GameOnLineStatus.Finished;
    }

    public void TimeOut()
    {
        State = GameOnLineStatus.TimeOut;
    }

    public void ShowFinalResult()
    {
        State = GameOnLineStatus.ShowFinalResult;
    }
    #endregion

    #region Sending
    public void SendStartInfo()
    {
        Send(new byte[4], START_MESSAGE, 0, 0, 0);
    }

    /// <summary>
    /// The line LineControllerChecker2 has just drawn, when the turn passes.
    /// </summary>
    public void SendMessagesToOppenet(byte[] data)
    {
        SendMessagesToOppenet(data, 0, false);
    }

    /// <summary>
    /// The line just drawn; with isSqrText it closed square sqrNumber, whose text is shown.
    /// </summary>
    public void SendMessagesToOppenet(byte[] data, int sqrNumber, bool isSqrText)
    {
        LineControllerChecker2 checker = LineControllerChecker2.Instance;
        Send(data, isSqrText ? TEXT_MESSAGE : LINE_MESSAGE, checker.onLineSqrIndex, checker.onLineSlideIndex, (byte)sqrNumber);
    }

    public void SendButtonMsg(byte[] data, bool click, byte buttonIndex)
    {
        if (IsButtonActive)
        {
            IsButtonActive = false;
            Send(data, CLICK_MESSAGE, buttonIndex, (byte)(click ? 1 : 0), 0);
        }
    }

    void Send(byte[] data, byte kind, byte first, byte second, byte third)
    {
        data[0] = kind;
        data[1] = first;
        data[2] = second;
        data[3] = third;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(data);
    }
    #endregion

    #region Room listener
    public void OnRoomSetupProgress(float percent)
    {
        RoomSetupProgress = percent;
        State = GameOnLineStatus.RoomSetupProgress;
    }

    public void OnRoomConnected(bool success)
    {
        State = success ? GameOnLineStatus.Playing : GameOnLineStatus.SetupFailed;
    }

    public void OnLeftRoom()
    {
        // Leaving before the room is connected is backing out of the waiting room.
        if (State == GameOnLineStatus.SettingUp || State == GameOnLineStatus.RoomSetupProgress)
        {
            State = GameOnLineStatus.Aborted;
        }
    }

    public void OnParticipantLeft(Participant participant)
    {
        WhoPlayers.Remove(participant);
    }

    public void OnPeersConnected(string[] participantIds)
    {
        WhoPlayers = PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
    }

    public void OnPeersDisconnected(string[] participantIds)
    {
        // A quit, time-out or finish under way keeps its state and ends on its own.
        if (State == GameOnLineStatus.Playing || State == GameOnLineStatus.ShowFinalResult)
        {
            State = GameOnLineStatus.PeersDisconnected;
        }
    }

    public void OnRealTimeMessageReceived(string senderId, byte[] data)
    {
        LineControllerChecker2 checker = LineControllerChecker2.Instance;
        if (State != GameOnLineStatus.Playing || data.Length != 4)
        {
            Debug.Log("OnLineGM: message from " + senderId + " ignored in state " + State);
        }
        else if (data[0] == START_MESSAGE)
        {
            checker.gameBoardPanelCanvasGrp.blocksRaycasts = false;
            GM.Instance.isMessageReceived = true;
        }
        else if ((data[0] == LINE_MESSAGE || data[0] == TEXT_MESSAGE) && IsLineOnBoard(checker, data[1], data[2]))
        {
            // blockOnLinePlayer keeps the receiver from sending the move back.
            checker.slidesList[data[1]].list[data[2]].value = 1;
            checker.blockOnLinePlayer = true;
            if (data[0] == LINE_MESSAGE)
            {
                checker.OnRealTimeMessageHandle();
            }
            else
            {
                IsTextSqrActive = true;
                checker.OnOnLineTextReceived();
            }
        }
        else if (data[0] == CLICK_MESSAGE && data[1] < checker.buttonList.Length)
        {
            checker.OnClickOnLineReceived(data[2] == 1, data[1]);
        }
        else if (data[0] == QUIT_MESSAGE)
        {
            State = GameOnLineStatus.UserQuit;
        }
        else
        {
            Debug.Log("OnLineGM: message from " + senderId + " not understood: " + string.Join(" ", data));
        }
    }

    bool IsLineOnBoard(LineControllerChecker2 checker, byte sqrIndex, byte lineIndex)
    {
        return sqrIndex < checker.slidesList.Count && lineIndex < checker.slidesList[sqrIndex].list.Count;
    }
    #endregion
}
