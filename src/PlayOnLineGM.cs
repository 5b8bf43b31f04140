/*
 * Drives the online match screen by polling OnLineGM's state every frame and reacting to it. The
 * reactions are setup-progress popups, switching between the network panel and the game board,
 * running the per-turn countdown, passing mouse releases to the board and starting end-of-game
 * coroutines. Start either hosts a rematch as a quick game or accepts the invitation held by
 * OnLineInvitationManager. Control is shared through GM's request flags, the turn times stored in
 * PlayOnlineManager, and the player flags and scores on LineControllerChecker2. Player names are
 * resolved lazily during play from the invitation or from OnLineGM's participant list, and
 * ShowNetworkPanel resets everything for the next match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using static OnLineGM;

/// <summary>
/// on line game mode
/// </summary>
public class PlayOnLineGM : MonoBehaviour  
{
    /// <summary>
    /// PanelsSettings toggles these two groups as a pair: ShowGamePlay makes the offline group
    /// interactive, and ShowNetworkPanel makes the network group interactive.
    /// </summary>
    public CanvasGroup offlineCanvaseGroup;
    public CanvasGroup netwrokCanvaseGroup;
    public GameBoardInfo gameBoardInfo;

    /// <summary>
    /// Seconds a popup stays up once ShowPopupStatus has set mStatusCountdown.
    /// </summary>
    const float ERROR_STATUS_TIMEOUT = 3.0f;
    const float INFO_STATUS_TIMEOUT = 1.0f;
    /// <summary>
    /// Decreases only while PopupManager reports a popup in the UI.
    /// </summary>
    float mStatusCountdown; // countdown until the popup is cleared

    string localUserName;
    /// <summary>
    /// startGame makes the match-start steps in the Playing branch run once. The turn flags copy
    /// the board's playaActive values and are refreshed by UpdateOnLinePlayerScore.
    /// </summary>
    bool startGame;
    bool playerXTrun;
    bool playerOTrun;
    int storeInvVarint;

    /// <summary>
    /// Snapshots of each side's score, each taken only while that side is active.
    /// </summary>
    int onLinePlayerXScore;
    int onLinePlayerOScore;
    /// <summary>
    /// Set only by HandleOnInvitationAccepted and cleared by ClearLocalInvitaion; whether it is
    /// null tells the accepting player apart from the inviting one.
    /// </summary>
    Invitation inv;
    /// <summary>
    /// Per-turn time budgets, reduced by deltaTime times GM.onLineTimeMultiplier; with the
    /// multiplier of 5, 100 units last 20 seconds.
    /// </summary>
    float waittingXTrun=100;
    float waittingOTrun=100;
    // The state of the last frame: an end state starts its coroutine only on the frame it begins.
    GameOnLineStatus lastState;

    /// <summary>
    /// handles all online game.
    /// </summary>
    //initializtion
    void Awake()
    {
        // Runs in Awake so the panels and this component's enabled flag are settled before Start.
        SetOnLinePanels();
    }
    void Start()
    {
        // Names and timers are reset before either request path starts a room.
        SetOnLineGameStart();
        // A rematch takes priority if both the rematch and the accepted-invitation flags are set.
        if (GM.Instance.isRematchRequset) //if this player host rematch
        {
            HandleRematchRequset();
        }
        else if (PlayOnlineManager.Instance.isInviationAccepted) // if the player accept inviation
        {
            HandleOnInvitationAccepted();
        }
    }
    void Update()
    {
        HandlePopupManagerStatus();

        // With OnLineGM absent (no room yet, or after a clean-up) there is nothing to follow.
        if (OnLineGM.Instance == null)
        { return; }
        // Compared with the previous frame so the end states start their coroutine only once.
        bool isNewState = OnLineGM.Instance.State != lastState;
        lastState = OnLineGM.Instance.State;
        switch (OnLineGM.Instance.State)
        {
            // Setting the status again each frame resets the countdown to one second after
            // HandlePopupManagerStatus has reduced it, so the progress popup stays up for as long
            // as the state lasts.
            case GameOnLineStatus.SettingUp:
                ShowPopupStatus(false);
                PopupManager.Instance.ShowMessage("Please wait... setup  " + (int)(OnLineGM.Instance.RoomSetupProgress) + " %");
                HandleBackButtonOnWaittingRoom();
                break;

            case GameOnLineStatus.RoomSetupProgress:
                ShowPopupStatus(false);
                PopupManager.Instance.ShowMessage("Please wait... RoomSetupProgress" + (int)(OnLineGM.Instance.RoomSetupProgress) + " %");
                HandleBackButtonOnWaittingRoom();
                break;

            case GameOnLineStatus.SetupFailed:
                OnLineGM.Instance.CleanUp();
                ShowPopupStatus(true);
                PopupManager.Instance.ShowMessage("Setup failed. User Cancel");
                startGame = false;
                ShowNetworkPanel();
                break;

            // These failure branches run on every frame the state holds, so ShowNetworkPanel and
            // its resets repeat each frame.
            case GameOnLineStatus.Aborted:
                ShowPopupStatus(true);
                PopupManager.Instance.ShowMessage("Aborted. User Cancel");
                startGame = false;
                ShowNetworkPanel();
                break;

            case GameOnLineStatus.ParticiapintLeft:
                ShowPopupStatus(true);
                PopupManager.Instance.ShowMessage("The other player left the room");
                ShowNetworkPanel();
                break;

            case GameOnLineStatus.Playing:
                // Names are resolved only while one of them is still empty;
                // CheckIfPlayerNamesNotEmpty clears them at setup.
                if (GM.Instance.playerXInfo.playerName.Equals(string.Empty) || GM.Instance.playerOInfo.playerName.Equals(string.Empty))
                {
                    SetOnlinePlayerName();
                }
                // One-time match start: show the board, decide who sends the start message and fix
                // the timer speed.
                if (startGame == false)
                {
                    ShowPopupStatus(false);
                    PopupManager.Instance.ShowStartingOnlineStatus("Starting The Game");
                    ShowGamePlay();
                    GetActiveOnLinePlayer();
                    startGame = true;
                    GM.Instance.onLineTimeMultiplier = 5;
                    PlayOnlineManager.Instance.ReportAchievement();
                }
                // Always true after the block above, so the turn timer runs on every Playing
                // frame.
                if (startGame == true)
                {
                    GM.Instance.startOnlineTime = true;
                    OnlinePlayTime();
                }
                // The turn flags checked here still hold last frame's values, because
                // UpdateOnLinePlayerScore refreshes them after this check.
                if (Input.GetMouseButtonUp(0))
                {
                    if (playerXTrun) { LineControllerChecker2.Instance.OnDropSlides(); }
                    else if (playerOTrun) { LineControllerChecker2.Instance.OnDropSlides(); }
                }
                UpdateOnLinePlayerScore();
                break;

            case GameOnLineStatus.Finished:
                // OnlineDefualtSetting repeats every frame in this state; the winner coroutine
                // starts only on entry.
                OnlineDefualtSetting();
                if (isNewState) { FinisheTheGame(); }
                break;

            case GameOnLineStatus.TimeOut:
                // Started only on entry, because TimeOut may keep being called while the counter
                // stays at or below zero.
                if (isNewState) { StartCoroutine(UpdateTimeOutGameScore()); }
                break;

            case GameOnLineStatus.ShowFinalResult:
                break;

            case GameOnLineStatus.UserCancle:
                ShowPopupStatus(true);
                PopupManager.Instance.ShowMessage("User cancel");
                break;

            case GameOnLineStatus.PeersDisconnected:
                if (isNewState) { UserLeavTheRoom(); }
                break;

            case GameOnLineStatus.UserQuit:
                OnlineDefualtSetting();
                if (isNewState) { HandleUserQuitGame(); }
                break;

            default:
                Debug.Log("OnLineGM.Instance.State = " + OnLineGM.Instance.State); 
                break;
        }
        // Escape is handled in every state, but not while OnLineGM is absent, because of the early
        // return above.
        if (Input.GetKeyDown(KeyCode.Escape)) //back button pressed
        {
            GM.Instance.HnadleOnlineGameQuit();
        }
    }
    /// <summary>
    /// Only the active side's score is copied, so the idle side keeps the value captured during its
    /// last turn.
    /// </summary>
    void UpdateOnLinePlayerScore()
    {
        playerXTrun = LineControllerChecker2.Instance.playerX.playaActive;
        playerOTrun = LineControllerChecker2.Instance.playerO.playaActive;
        if (playerXTrun) { onLinePlayerXScore = LineControllerChecker2.Instance.playerX.playerScore; }
        else if (playerOTrun) { onLinePlayerOScore = LineControllerChecker2.Instance.playerO.playerScore; }

    }
    /// <summary>
    /// Clears every request flag and startGame so that a later Playing state would run the start
    /// steps again.
    /// </summary>
    void OnlineDefualtSetting()
    {
        PlayOnlineManager.Instance.isInviationAccepted = false;
        GM.Instance.isRematchRequset = false;
        GM.Instance.isQuickGameRequseted = false;
        GM.Instance.isInviationSend = false;
        GM.Instance.isMessageReceived = false;
        startGame = false;
    }
    /// <summary>
    /// on line play time.
    /// </summary>
    void OnlinePlayTime()
    {

        // The active side counts down. The idle side's counter is reset from the stored
        // WaittingXTime each frame, so a side starts its turn full; for example, at 0.02 s per
        // frame and a multiplier of 5, each frame removes 0.1.
        if (playerXTrun && GM.Instance.startOnlineTime)
        {
            waittingXTrun -= Time.deltaTime * GM.Instance.onLineTimeMultiplier;
            waittingOTrun = PlayOnlineManager.Instance.WaittingXTime;
            // TimeOut is called on every frame while the counter stays at or below zero, until the
            // state changes.
            if (waittingXTrun <= 0 )
            {
                OnLineGM.Instance.TimeOut();
            }
            OnlineProgressBar.Instance.UpdateProgressBar(waittingXTrun, waittingOTrun);
        }
        else if (playerOTrun && GM.Instance.startOnlineTime)
        {
            waittingOTrun -= Time.deltaTime * GM.Instance.onLineTimeMultiplier;
            waittingXTrun = PlayOnlineManager.Instance.WaittingXTime;
            if (waittingOTrun <= 0)
            {
                OnLineGM.Instance.TimeOut();
            }
            OnlineProgressBar.Instance.UpdateProgressBar(waittingXTrun, waittingOTrun);
        }
    }
    /// <summary>
    /// Sets the player name on on line game mode.
    /// </summary>
    void SetOnlinePlayerName()
    {
        // Fills in the local name again if it is empty when play begins.
        if (localUserName.Equals(string.Empty))
        {
            localUserName = PlayGamesPlatform.Instance.localUser.userName;
        }
        // Accepting player: the inviter is X, and O is whichever of the first two participants is
        // not the inviter. For example, with participants [A, B] and inviter B, O becomes A.
        if (inv != null && PlayOnlineManager.Instance.isInviationAccepted)
        {
            GM.Instance.playerXInfo.playerName = inv.Inviter.DisplayName;
            
            if (inv.Inviter.DisplayName.Equals(OnLineGM.Instance.WhoPlayers[0].DisplayName))
            {
                GM.Instance.playerOInfo.playerName = OnLineGM.Instance.WhoPlayers[1].DisplayName;
            }
            else if (inv.Inviter.DisplayName.Equals(OnLineGM.Instance.WhoPlayers[1].DisplayName))
            {
                GM.Instance.playerOInfo.playerName = OnLineGM.Instance.WhoPlayers[0].DisplayName;
            }

        }
        else if (inv== null && GM.Instance.isInviationSend)
        {
            GM.Instance.playerXInfo.playerName = localUserName;            
            if (localUserName.Equals(OnLineGM.Instance.WhoPlayers[0].DisplayName))
            {
                GM.Instance.playerOInfo.playerName = OnLineGM.Instance.WhoPlayers[1].DisplayName;
            }
            else if (localUserName.Equals(OnLineGM.Instance.WhoPlayers[1].DisplayName))
            {
                GM.Instance.playerOInfo.playerName = OnLineGM.Instance.WhoPlayers[0].DisplayName;
            }
        }
        else if (GM.Instance.isQuickGameRequseted || GM.Instance.isRematchRequset)
        {
            if (localUserName.Equals(OnLineGM.Instance.WhoPlayers[0].DisplayName))
            {
                GM.Instance.playerXInfo.playerName = OnLineGM.Instance.WhoPlayers[0].DisplayName;
                GM.Instance.playerOInfo.playerName = OnLineGM.Instance.WhoPlayers[1].DisplayName;
            }
            else if (!localUserName.Equals(OnLineGM.Instance.WhoPlayers[0].DisplayName))
            {
                GM.Instance.playerXInfo.playerName = OnLineGM.Instance.WhoPlayers[0].DisplayName;
                GM.Instance.playerOInfo.playerName = OnLineGM.Instance.WhoPlayers[1].DisplayName;
            }
        }
        // The board panels show the resolved names with a leading space.
        gameBoardInfo.playerXPanelInfo.playerName = GM.Instance.playerXInfo.playerName ;
        gameBoardInfo.playerOPanelInfo.playerName = GM.Instance.playerOInfo.playerName;
        gameBoardInfo.playerXPanelInfo.playerNameText.text = " " + gameBoardInfo.playerXPanelInfo.playerName;
        gameBoardInfo.playerOPanelInfo.playerNameText.text = " " + gameBoardInfo.playerOPanelInfo.playerName;

    }
    /// <summary>
    /// sets the game needed setting for on line game mode.
    /// </summary>
    void SetOnLineGameStart()
    {
        // Resets the match start and stores the current counters as the turn start values; on the
        // first call both counters are 100.
        startGame = false;
        localUserName = PlayGamesPlatform.Instance.localUser.userName;
        // Empties both names so the Playing state resolves them again for this match.
        CheckIfPlayerNamesNotEmpty();
        PlayOnlineManager.Instance.WaittingXTime = waittingXTrun;
        PlayOnlineManager.Instance.WaittingOTime = waittingOTrun;
        GM.Instance.startOnlineTime = false;
        // The countdown stays stopped until the Playing state sets startOnlineTime.
        GM.Instance.onLineTimeMultiplier = 5;
        LineControllerChecker2.Instance.SetGameToStart();
        
    }
    /// <summary>
    /// handles the inviation when player accept other player inviation.
    /// </summary>
    void HandleOnInvitationAccepted()
    {
        // The invitation is taken only once; clearing it from the manager keeps it from being
        // accepted again.
        if (OnLineInvitationManager.Instance.Invitation != null && inv == null)
        {
            inv = OnLineInvitationManager.Instance.Invitation;
            OnLineInvitationManager.Instance.ClearInvitation();
            OnLineGM.DoAcceptInvitation(inv.InvitationId);
            // Board input is blocked for the accepting player at this point.
            LineControllerChecker2.Instance.gameBoardPanelCanvasGrp.blocksRaycasts = false;
            LineControllerChecker2.Instance.canChangeSides = true;                        
        }
    }
    /// <summary>
    /// handles rematch requset when player hit rematch button.
    /// </summary>
    void HandleRematchRequset()
    {
        startGame = false;
        // The level index is passed as the game variant before the quick game is created.
        OnLineGM.SetGameVarint = (uint)GM.Instance.indexLevel;
        LineControllerChecker2.Instance.canChangeSides=true;
        OnLineGM.DoCreateQuickGame();
    }
    void SetDefualtOnLineSetting()
    {
        GM.Instance.isRematchRequset = false;
        PlayOnlineManager.Instance.isInviationAccepted = false;
    }
    void CheckIfPlayerNamesNotEmpty()
    {
        // If either name is set, both are cleared, so afterwards both names are empty.
        if(!GM.Instance.playerXInfo.playerName.Equals(string.Empty) || !GM.Instance.playerOInfo.playerName.Equals(string.Empty))
        {
            GM.Instance.playerXInfo.playerName = string.Empty;
            GM.Instance.playerOInfo.playerName = string.Empty;
        }
    }
    /// <summary>
    /// gets the active on line player inorder to send start game massage.
    /// </summary>
    public void GetActiveOnLinePlayer()
    {
         // Quick game or rematch: only the local X player whose turn is active sends the start
         // info. Any other local player, X or not, gets board input blocked.
         if (GM.Instance.isQuickGameRequseted || GM.Instance.isRematchRequset)
         {
            if (localUserName.Equals(GM.Instance.playerXInfo.playerName))
            {
                if (LineControllerChecker2.Instance.playerX.playaActive)
                {
                    GM.Instance.isMessageReceived = true;
                    OnLineGM.Instance.SendStartInfo();
                }
            }
            else { LineControllerChecker2.Instance.gameBoardPanelCanvasGrp.blocksRaycasts = false; }
        }
        else if (inv == null && GM.Instance.isInviationSend)
        {
            GM.Instance.isMessageReceived = true;
            OnLineGM.Instance.SendStartInfo();
        }
        
    }
    /// <summary>
    /// setting the user interface panels for on line game mode.
    /// </summary>
    void SetOnLinePanels()
    {
        if (PlayOnlineManager.Instance.isModeOnline)
        {
            // When FindObjectOfType returns this instance, disabling it in offline mode keeps
            // Start and Update from running.
            FindObjectOfType<PlayOnLineGM>().enabled = true;
            // The network panel is shown and interactive, and the board stays faintly visible at
            // 0.1 alpha without taking input.
            PanelsSettings(false, true, 0.1f, 1);
        }
        else if (!PlayOnlineManager.Instance.isModeOnline)
        {
            FindObjectOfType<PlayOnLineGM>().enabled = false;
            PanelsSettings(true, false, 1, 0);
        }
    }
    #region popup
    /// <summary>
    /// handles the Back Button On the Waitting Room.
    /// </summary>
    void HandleBackButtonOnWaittingRoom()
    {
        OnLineGM.Instance.HandleBackButtonOnWaittingRoom();
    }
    /// <summary>
    /// shows the game canvase group.
    /// </summary>
    void ShowGamePlay()
    {
        PanelsSettings(true, false, 1, 0);
    }
    /// <summary>
    /// shows the network canvase group.
    /// </summary>
    void ShowNetworkPanel()
    {
        // Clears the request flags before cleanup so that no request path is still active when the
        // board is reset.
        GM.Instance.isMessageReceived = false;
        GM.Instance.isRematchRequset = false;
        GM.Instance.isQuickGameRequseted = false;
        PlayOnlineManager.Instance.isInviationAccepted = false;
        PanelsSettings(false, true, 0.1f, 1);
        if (OnLineGM.Instance != null)
        {
            // The invitation is dropped so that the next match resolves names through the inviting
            // or quick-game paths.
            ClearLocalInvitaion();
            OnLineGM.Instance.CleanUp();
        }
        // The game settings and the board are rebuilt before the names are written back to the
        // panels.
        GM.Instance.LoadDefualtSettings();
        LineControllerChecker2.Instance.SetupTheGame();
        LineControllerChecker2.Instance.SettingTheGame();
        SetStartOnLineNames();
        // The turn counters go back to the starting time stored by the first SetOnLineGameStart,
        // which copies them again.
        waittingXTrun = PlayOnlineManager.Instance.WaittingXTime;
        waittingOTrun = PlayOnlineManager.Instance.WaittingOTime;
        SetOnLineGameStart();
    }
    /// <summary>
    /// clears the local inviataion varible.
    /// </summary>
    void ClearLocalInvitaion()
    {
        if(inv != null)
        { inv = null; }
    }
    /// <summary>
    /// sets the start on line names.
    /// </summary>
    void SetStartOnLineNames()
    {
        gameBoardInfo.playerXPanelInfo.playerName = GM.Instance.playerXInfo.playerName;
        gameBoardInfo.playerOPanelInfo.playerName = GM.Instance.playerOInfo.playerName;
        gameBoardInfo.playerXPanelInfo.playerNameText.text = " " + gameBoardInfo.playerXPanelInfo.playerName;
        gameBoardInfo.playerOPanelInfo.playerNameText.text = " " + gameBoardInfo.playerOPanelInfo.playerName;
    }
    /// <summary>
    /// Both cases mark the popup as shown; only the countdown length differs, 3 s for errors and 1
    /// s for information.
    /// </summary>
    void ShowPopupStatus(bool error)
    {
        if (error)
        {
            mStatusCountdown = ERROR_STATUS_TIMEOUT;
            PopupManager.Instance.IsPopupManagerInUI(true);
        }
        else
        {
            PopupManager.Instance.IsPopupManagerInUI(true);
            mStatusCountdown = INFO_STATUS_TIMEOUT;
        }
    }
    void HandlePopupManagerStatus()
    {
        // The countdown advances only while a popup is up, and the popup is cleared once the
        // countdown reaches zero.
        if (PopupManager.Instance.IsPopupManagerInUI2)
        {
            mStatusCountdown -= Time.deltaTime;
            if (mStatusCountdown <= 0)
            {
                PopupManager.Instance.ClearPopupUI();
            }
        }
    }
    #endregion

    /// <summary>
    /// finished the online game..
    /// </summary>
    void FinisheTheGame()
    {
        // Started by name as a string, which must match the coroutine method's name exactly.
        StartCoroutine("WaitBeforShowWinner"); 

    }
    /// <summary>
    /// user leav the game room..
    /// </summary>
    void UserLeavTheRoom()
    {        
        StartCoroutine("UserLeftAfterEnd");
    }
    /// <summary>
    /// handles the user quit game while game playes online.
    /// </summary>
    void HandleUserQuitGame()
    {
        StartCoroutine("UserQuitGame");
    }

    /// <summary>
    /// courtine to show the final result of on line game.
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitBeforShowWinner()
    {
        // Scores are taken before the delays; the winner check follows about 1.9 seconds later.
        UpdateOnLinePlayerScore();
        yield return new WaitForSeconds(0.9f);
        ShowPopupStatus(false);
        PopupManager.Instance.ShowStartingOnlineStatus("Finished");
        yield return new WaitForSeconds(1.0f);
        PopupManager.Instance.ClearPopupUI();
        LineControllerChecker2.Instance.CallCheckGameWinning();
        ShowFinishResult();
    }
    /// <summary>
    /// shows the finish result.
    /// </summary>
    void ShowFinishResult()
    {
        OnLineGM.Instance.ShowFinalResult();
        // Stops every coroutine on this component, including the caller; ShowFinishResult is the
        // caller's last step, so nothing in it is cut short.
        StopAllCoroutines();
    }
    /// <summary>
    /// Updates the time out game score.
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateTimeOutGameScore()
    {
        // On timeout the side that was active loses the difference between activetedSqrNumber and
        // sqrActivatedNumber to the other side. For example, with 16 and 10 and O at 4, an X
        // timeout gives O 16 - 10 + 4 = 10.
        UpdateOnLinePlayerScore();
        if (playerXTrun)
        {
            LineControllerChecker2.Instance.playerX.playerScore = onLinePlayerXScore;
            LineControllerChecker2.Instance.playerO.playerScore = GM.Instance.activetedSqrNumber - LineControllerChecker2.Instance.sqrActivatedNumber + onLinePlayerOScore;
        }
        else if (playerOTrun) 
        {
            LineControllerChecker2.Instance.playerX.playerScore = GM.Instance.activetedSqrNumber - LineControllerChecker2.Instance.sqrActivatedNumber + onLinePlayerXScore;
            LineControllerChecker2.Instance.playerO.playerScore = onLinePlayerOScore;
        }
            // The popup shows for 0.9 s before OnLineGM is told that the game has finished.
            PopupManager.Instance.ShowStartingOnlineStatus("Time out");
        yield return new WaitForSeconds(0.9f);
        PopupManager.Instance.ClearPopupUI();
        OnLineGM.Instance.GameFinished();
    }
    /// <summary>
    /// Users the left afte end.
    /// </summary>
    /// <returns></returns>
    IEnumerator UserLeftAfterEnd()
    {
        // The same popup-then-result sequence as the finish path, but without a score update.
        ShowPopupStatus(false);
        PopupManager.Instance.ShowStartingOnlineStatus("The Other player leave the room");
        yield return new WaitForSeconds(0.9f);
        PopupManager.Instance.ClearPopupUI();
        ShowFinishResult();
    }
    /// <summary>
    /// Handles the user quit game.
    /// </summary>
    /// <returns></returns>
    IEnumerator UserQuitGame()
    {
        UpdateUserQuitScore(); // run user quite game during playing
        ShowPopupStatus(false);
        PopupManager.Instance.ShowStartingOnlineStatus("The other player left the room");
        yield return new WaitForSeconds(0.9f);
        PopupManager.Instance.ClearPopupUI();
        OnLineGM.Instance.GameFinished();

    }
    /// <summary>
    /// Updates the user quit score.
    /// </summary>
    void UpdateUserQuitScore()
    {        
        // Scores are refreshed first so the active side's latest value is used.
        UpdateOnLinePlayerScore();
        if (OnLineGM.Instance.State == GameOnLineStatus.UserQuit)
        {
            // If the local user is X, X receives the difference plus its own score, and O keeps
            // its snapshot. For example, with 16 and 10 and X at 3, X becomes 9; otherwise O
            // receives the difference.
            if (localUserName.Equals(GM.Instance.playerXInfo.playerName))
            {
                LineControllerChecker2.Instance.playerX.playerScore = GM.Instance.activetedSqrNumber - LineControllerChecker2.Instance.sqrActivatedNumber + onLinePlayerXScore;
                LineControllerChecker2.Instance.playerO.playerScore = onLinePlayerOScore;
            }
            else if (!localUserName.Equals(GM.Instance.playerXInfo.playerName))
            {
                LineControllerChecker2.Instance.playerX.playerScore = onLinePlayerXScore;
                LineControllerChecker2.Instance.playerO.playerScore = GM.Instance.activetedSqrNumber - LineControllerChecker2.Instance.sqrActivatedNumber + onLinePlayerOScore;
            }
        }


    }
    /// <summary>
    /// Wait then load scene.
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitThenLoadScene()
    {
        // Waits half a second and then asks GM to load the main menu.
        yield return new WaitForSeconds(0.5f);
        GM.Instance.LoadMainMenu();
    }

    #region Private
    /// <summary>
    /// panels the settings.
    /// </summary>
    /// <param name="showOfflinePanel">if set to <c>true</c> [show offline panel].</param>
    /// <param name="showOnlinePanel">if set to <c>true</c> [show online panel].</param>
    /// <param name="offline">The offline.</param>
    /// <param name="online">The online.</param>
    private void PanelsSettings(bool showOfflinePanel, bool showOnlinePanel, float offline, float online)
    {
        // Alpha is set separately from input, so a panel can stay faintly visible while its
        // blocksRaycasts and interactable flags are off.
        netwrokCanvaseGroup.alpha = online;
        netwrokCanvaseGroup.blocksRaycasts = showOnlinePanel;
        netwrokCanvaseGroup.interactable = showOnlinePanel;
        offlineCanvaseGroup.alpha = offline;
        offlineCanvaseGroup.blocksRaycasts = showOfflinePanel;
        offlineCanvaseGroup.interactable = showOfflinePanel;
    }
    /// <summary>
    /// set result visability.
    /// </summary>
    /// <param name="isResultReadyToShow">if set to <c>true</c> [is result ready to show].</param>
    private void SetResultPanel(bool isResultReadyToShow)
    {
        // Children are picked by index, so child 1 shows until the result is ready and child 2
        // shows after that; the order of the children matters.
        netwrokCanvaseGroup.transform.GetChild(1).gameObject.SetActive(!isResultReadyToShow);
        netwrokCanvaseGroup.transform.GetChild(2).gameObject.SetActive(isResultReadyToShow);
    }
    #endregion
}
