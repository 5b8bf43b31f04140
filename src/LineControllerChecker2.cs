/*
 * Runs one board of squares, each bordered by slider lines, for local two-player,
 * player-versus-computer and online play. A slider pushed to value 1 is locked, colored for the
 * active player and copied into board.state.lines. Once all four sliders of a square are locked,
 * that square's button shows the mover's mark and scores for them. Every move goes through
 * OnDropSlides, which is reached from a mouse release, from the AI's pick in Update or from the
 * online message handlers. Awake's SetupTheGame must run before Start's SettingTheGame, which
 * sizes the per-square arrays from GM's square count and then starts play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LineControllerChecker2 : MonoBehaviour
{

    /// <summary>
    /// Singleton handle. Awake sets it, and SetupTheGame sets it again only if it is still null.
    /// </summary>
    public static LineControllerChecker2 Instance;

    #region  finialValues
    public int adsCounter;
    public Board board;
    public GameBoardInfo gameBoardInfo;
    public List<Slide2DList> slidesList;
    /// <summary>
    /// Level that computerPlayDelay must reach before the AI moves. SettingTheGame sets it to 24.
    /// </summary>
    public int randomValueThreshold;
    public float searchTime;
    public float screenMargin;
    public Transform slideHodler;
    public Button[] buttonList;
    public Text[] buttonText;
    public PlayerInfo playerX;
    public PlayerInfo playerO;
    public string playerSide;
    public string computerSide;
    public bool playerMove;
    public bool computerMove;
    /// <summary>
    /// Grows by a factor of (1 + deltaTime) each frame during the computer's turn and is reset to
    /// 20 after each AI move.
    /// </summary>
    public float computerPlayDelay;
    public bool playerMode;
    public bool playerAndComputerMode;
    public bool playerTrun;
    public int computerRandomValueToPlay;
    public int randomSlideListValue;
    public bool playerVsComputer;
    public PlayerColor activePlayerColor;
    public PlayerColor inactivePlayerColor;
    public Color playerXColor;
    public Color playerOColor;
    public GameObject parentWinPanel;
    public int moveCount;
    public int numberOfSlidesActive;
    public int sqrActivatedNumber;
    public int activatedTextCount;
    public int lastTextIndex;
    /// <summary>
    /// Per square, set to 3 once exactly three of its sides are locked and the fourth is still
    /// open.
    /// </summary>
    public int[] numberOfActiveSlides;
    /// <summary>
    /// Per square, holds the square index and the number of its locked sides, as summed from
    /// slidesCount.
    /// </summary>
    public SlidesInfo[] totalNumberOfSlides;
    public SlidesInfo[] threeActiveSlides;
    public int[] lastInteracbleSlide;
    public SlidesInfo[] lastInteractableSlideLocation;
    public SlidesInfo lastPlayerMoveIndex;
    public SlidesInfo[] lastPlayerMoveIndexV2;
    public SlidesInfo[] numberOfAllowableLocations;
    public SlidesMinValueLocations[] allowableSlidesLocation;
    public bool isLastTextActivated;
    public bool fourPointsIsConnected;
    public bool activeSlide;
    public bool activeTextSqr;
    /// <summary>
    /// Cleared when any square has all four sides locked. While it is false the turn does not pass
    /// and the sliders stop taking raycasts.
    /// </summary>
    public bool canChangeSides;
    //AI Varaibles
    ///-----------Required Arrays-------------
    public bool blockOnLinePlayer;

    public bool[] activeSqr;
    public bool[] buttonFlags;
    public bool[] linesMinValues;
    /// <summary>
    /// Indexed [square, line] and set true once that slider has been locked.
    /// </summary>
    public bool[,] nonActiveSlideIndex;

    public GameObject winPanel;
    public Text winnerNameText;
    #endregion
    public bool startTheGame;
    public SlidesGenerator theSlideGenerator;
    public ButtonsGenerator theButtonGenerator;
    public CanvasGroup gameBoardPanelCanvasGrp;
    public SetSqrTextColor setTextColor;
    CanvasGroup slideCanvasGroup;
    public int canChangeCount;
    public int numberOfMoves;
    /// <summary>
    /// Byte copies of the last locked slider's square and line, so indices above 255 would wrap.
    /// </summary>
    public byte onLineSqrIndex;
    public byte onLineSlideIndex;
    /// <summary>
    /// Index of the most recently found non-interactable square button. The online click messages
    /// send it.
    /// </summary>
    public byte buttonActiveIndex;
    public int index;
    public bool networkModeActive;
    /// <summary>
    /// Four-byte buffer, allocated in SettingTheGame and passed on every OnLineGM send.
    /// </summary>
    private byte[] mMatchData;
    float waitingTime;
    //Minmax code
    public AIManager aiManager;
    AudioSource lineSound;
    /// <summary>
    /// Runs setup in Awake so the board, canvas groups and slider arrays exist before Start or any
    /// other object's Start uses Instance.
    /// </summary>
    void Awake()
    {
        Instance = this;
        SetupTheGame();
    }

    void Start()
    {

        SettingTheGame();
        FireBaseAny.SInstance().AnyalicsAppOpen();
    }



    // Update is called once per frame
    void Update()
    {
        if (startTheGame)
        {
            // Once online mode is seen, networkModeActive stays true here, and that disables both
            // local move paths below.
            if (PlayOnlineManager.Instance.onlineMode == OnLineMode.OnLine)
            {
                networkModeActive = true;
            }
            // A release anywhere commits a move, because OnDropSlides scans every slider for one
            // at value 1 that is still interactable.
            if (Input.GetMouseButtonUp(0) && playerMove && !networkModeActive)
            {
                board.state.trun = BoardState.GameTrun.Player;
                OnDropSlides();
            }
            else if (!playerMove && !playerMode && !networkModeActive)
            {
                List<Points> linesToConvert = new List<Points>();
                board.state.trun = BoardState.GameTrun.Computer;
                board.state.GenerateAvailableMoves();

                // The growth is close to exponential. Starting at 20 with a threshold of 24, the
                // delay needs about ln(1.2) ≈ 0.18 s; at 60 fps that is roughly 11 frames.
                computerPlayDelay += computerPlayDelay * Time.deltaTime;
                if (computerPlayDelay >= randomValueThreshold)
                {

                    // The AI returns points with X as the square index and Y as the line index.
                    // ConvertLines pushes the slider to 1 so that OnDropSlides locks it as if it
                    // had been dragged.
                    linesToConvert = aiManager.ComputerMove();
                    ConvertLines(linesToConvert);
                    OnDropSlides();
                    computerPlayDelay = 20;
                    lineSound.Play();
                }
            }

        }
        if(!networkModeActive)
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
              GM.Instance.HnadleOnlineGameQuit();
            }
        }
        // InitAds is called every frame until GM reports that the ads have been initialised.
        if(!GM.Instance.isInitAdsCall)
        {
            AdsManager.Instance.InitAds();
        }

    }

    public void SetupTheGame()
    {
        if (Instance == null)
        { Instance = this; }
        startTheGame = false;
        // The board ignores clicks until StartGame, or until SetPlayMode grants the first move to
        // a human.
        gameBoardPanelCanvasGrp.blocksRaycasts = false;
        // Square numbers must match list positions before any drop, because
        // GetLastInteractableSlide only matches a square whose sqrNumber equals its index.
        SetSqrNumbers();
        // Finds the scene object named "Board", which carries both the Board state and the
        // AIManager.
        board = GameObject.Find("Board").GetComponent<Board>();
        board.state.sqrNumbers = GM.Instance.activetedSqrNumber;
        board.state.lineNumbers = GM.Instance.lineNumber;
        aiManager = GameObject.Find("Board").GetComponent<AIManager>();
        slideCanvasGroup = slideHodler.GetComponent<CanvasGroup>();
        // Allocates each square's per-slider flag arrays. SetSlidesFlags and the other lookups
        // index these and would fail without them.
        SetSlidesInteractableFlags();
        parentWinPanel.SetActive(false);
        SetPlayerButtons(false);
        SetPlayMode();
        moveCount = 0;
        playerXColor = GM.Instance.playerXColor;
        playerOColor = GM.Instance.playerOColor;
        playerX.playerText.color = GM.Instance.playerXColor;
        playerO.playerText.color = GM.Instance.playerOColor;
    }
    public void SettingTheGame()
    {


        // Every per-square array is sized from GM's square count. Loops over slidesList index
        // these arrays too, so slidesList.Count must not exceed that count.
        numberOfActiveSlides = new int[GM.Instance.activetedSqrNumber];
        // Stores the number of square buttons.
        lastTextIndex = buttonList.GetLength(0);
        theButtonGenerator.GetButtonsCompenet();
        networkModeActive = GM.Instance.isOnLineMode;
        activeSqr = new bool[GM.Instance.activetedSqrNumber];
        buttonFlags = new bool[GM.Instance.activetedSqrNumber];
        totalNumberOfSlides = new SlidesInfo[GM.Instance.activetedSqrNumber];
        threeActiveSlides = new SlidesInfo[GM.Instance.activetedSqrNumber];
        lastInteracbleSlide = new int[GM.Instance.activetedSqrNumber];
        lastInteractableSlideLocation = new SlidesInfo[GM.Instance.activetedSqrNumber];
        lastPlayerMoveIndexV2 = new SlidesInfo[GM.Instance.activetedSqrNumber];
        numberOfAllowableLocations = new SlidesInfo[GM.Instance.activetedSqrNumber];
        allowableSlidesLocation = new SlidesMinValueLocations[GM.Instance.activetedSqrNumber];
        linesMinValues = new bool[GM.Instance.activetedSqrNumber * GM.Instance.lineNumber];
        mMatchData = new byte[4];
        // The board's line table must exist before play starts, since SetSlidesFlags writes into
        // board.state.lines on every drop.
        board.state.InitLines();

        ///Setting the game to start

        SetGameToStart();
        nonActiveSlideIndex = new bool[GM.Instance.activetedSqrNumber, GM.Instance.lineNumber];
        // With a start of 20 and a threshold of 24, the AI waits a short, roughly
        // frame-rate-independent moment before moving.
        computerPlayDelay = 20;
        randomValueThreshold = 24;
        if (IAPManager.Instance.GetAppType == AppType.paid)
        {
            AdsManager.Instance.RemoveAds();
        }
        // The AI move sound comes from the Board object's AudioSource.
        lineSound = board.GetComponent<AudioSource>();
    }
    public void ConvertLines(List<Points> linesToConvert)
    {
        foreach (Points p in linesToConvert)
        {
            slidesList[p.X].list[p.Y].value = 1f;
            return;
        }
    }
    #region MyCode
    /// <summary>
    /// Gives each square its list position as sqrNumber. The matching checks in
    /// GetLastInteractableSlide rely on this.
    /// </summary>
    void SetSqrNumbers()
    {
        for (int i = 0; i < slidesList.Count; i++)
        {
            slidesList[i].sqrNumber = i;
        }

    }
    /// <summary>
    /// Sums the 0/1 locked flags of one square. For example, slidesCount {1,1,0,1} gives slideIndex
    /// 3.
    /// </summary>
    void GetTotalNumberOfSlides(int[] slideCount, int x, int y)
    {
        int temp = 0;
        totalNumberOfSlides[x].sqrIndex = x;
        for (int i = 0; i < slideCount.Length; i++)
        {
            temp += slideCount[i];
        }
        totalNumberOfSlides[x].slideIndex = temp;
    }
    /// <summary>
    /// Marks line y of square x as locked in slidesCount when its slider is disabled, then recounts
    /// that square.
    /// </summary>
    void SetSlideValue(int x, int y)
    {
        if (!slidesList[x].list[y].interactable)
        {
            slidesList[x].slidesCount[y] = 1;
        }
        GetTotalNumberOfSlides(slidesList[x].slidesCount, x, y);
    }
    /// <summary>
    /// The V2 entry records a locked slider only the first time it is seen, guarded by
    /// movePlayerIndex. The single lastPlayerMoveIndex is overwritten on every call, so after a
    /// SetSlidesFlags scan it holds the last locked slider in scan order.
    /// </summary>
    void GetPlayerMoveIndex(int x, int y)
    {
        if (!slidesList[x].list[y].interactable && !slidesList[x].movePlayerIndex[y])
        {
            lastPlayerMoveIndexV2[x].sqrIndex = x;
            lastPlayerMoveIndexV2[x].slideIndex = y;
            slidesList[x].movePlayerIndex[y] = true;
        }
        lastPlayerMoveIndex.sqrIndex = x;
        lastPlayerMoveIndex.slideIndex = y;
    }
    /// <summary>
    /// For each square, flags every slider not yet at value 1 as still open. slideIndex ends as the
    /// open count minus one; for example, two open sliders leave slideIndex at 1.
    /// </summary>
    void GetAllowableSlideToChange()
    {
        int count = 0;
        for (int i = 0; i < GM.Instance.activetedSqrNumber; i++)
        {
            for (int j = 0; j < GM.Instance.lineNumber; j++)
            {
                // A locked slider stays at value 1, so this only ever marks open sliders.
                // SetSlidesFlags clears the flags of locked ones.
                if (slidesList[i].list[j].value != 1f)
                {
                    numberOfAllowableLocations[i].sqrIndex = i;
                    numberOfAllowableLocations[i].slideIndex = count;
                    slidesList[i].isSlideHasMinValue[j] = true;
                    slidesList[i].slidesMinValuesLocation[j] = 1;
                    count++;
                }
            }
            count = 0;
        }
    }
    /// <summary>
    /// Called once per locked slider from SetSlidesFlags, always with nonInteractable true, so a
    /// square with all four sides locked matches no branch.
    /// </summary>
    public void GetLastInteractableSlide(List<Slide2DList> slideInterable, bool nonInteractable, int sqrIndex)
    {

        // Each branch matches one pattern: three sides equal to nonInteractable and the fourth
        // still open. The open side's index goes into activeSlides, and numberOfActiveSlides is
        // set to 3. The sqrNumber check only passes for entries whose sqrNumber equals their list
        // position, which SetSqrNumbers sets.
        if (slideInterable[sqrIndex].slidesNonInteractable[0] == nonInteractable && slideInterable[sqrIndex].slidesNonInteractable[1] == nonInteractable &&
        slideInterable[sqrIndex].slidesNonInteractable[2] == nonInteractable && slideInterable[sqrIndex].sqrNumber == sqrIndex && !slideInterable[sqrIndex].slidesNonInteractable[3])
        {
            slidesList[sqrIndex].activeSlides[3] = 1;
            numberOfActiveSlides[sqrIndex] = 3;
            threeActiveSlides[sqrIndex].slideIndex = 3;
            threeActiveSlides[sqrIndex].sqrIndex = sqrIndex;

        }
        else if (slideInterable[sqrIndex].slidesNonInteractable[0] == nonInteractable && slideInterable[sqrIndex].slidesNonInteractable[1] == nonInteractable &&
        slideInterable[sqrIndex].slidesNonInteractable[3] == nonInteractable && slideInterable[sqrIndex].sqrNumber == sqrIndex && !slideInterable[sqrIndex].slidesNonInteractable[2])
        {
            slidesList[sqrIndex].activeSlides[2] = 1;
            numberOfActiveSlides[sqrIndex] = 3;
            threeActiveSlides[sqrIndex].slideIndex = 3;
            threeActiveSlides[sqrIndex].sqrIndex = sqrIndex;


        }
        else if (slideInterable[sqrIndex].slidesNonInteractable[0] == nonInteractable && slideInterable[sqrIndex].slidesNonInteractable[2] == nonInteractable &&
        slideInterable[sqrIndex].slidesNonInteractable[3] == nonInteractable && slideInterable[sqrIndex].sqrNumber == sqrIndex && !slideInterable[sqrIndex].slidesNonInteractable[1])
        {
            slidesList[sqrIndex].activeSlides[1] = 1;
            numberOfActiveSlides[sqrIndex] = 3;
            threeActiveSlides[sqrIndex].slideIndex = 3;
            threeActiveSlides[sqrIndex].sqrIndex = sqrIndex;


        }
        else if (slideInterable[sqrIndex].slidesNonInteractable[1] == nonInteractable && slideInterable[sqrIndex].slidesNonInteractable[2] == nonInteractable &&
        slideInterable[sqrIndex].slidesNonInteractable[3] == nonInteractable && slideInterable[sqrIndex].sqrNumber == sqrIndex && !slideInterable[sqrIndex].slidesNonInteractable[0])
        {
            slidesList[sqrIndex].activeSlides[0] = 1;
            numberOfActiveSlides[sqrIndex] = 3;
            threeActiveSlides[sqrIndex].slideIndex = 3;
            threeActiveSlides[sqrIndex].sqrIndex = sqrIndex;

        }
        // Rebuilds lastInteracbleSlide for every square, not only sqrIndex.
        GetLastNonInteracbleSlide();
    }
    /// <summary>
    /// activeSlides entries are only ever set to 1, so a square keeps every open side it has
    /// recorded. The highest such j wins because later j overwrite earlier ones.
    /// </summary>
    public void GetLastNonInteracbleSlide()
    {
        for (int i = 0; i < GM.Instance.activetedSqrNumber; i++)
        {
            for (int j = 0; j < GM.Instance.lineNumber; j++)
            {

                if (slidesList[i].activeSlides[j] == 1)
                {
                    lastInteracbleSlide[i] = j;
                    lastInteractableSlideLocation[i].sqrIndex = i;
                    lastInteractableSlideLocation[i].slideIndex = j;
                }
            }
        }
    }

    #endregion
    /// <summary>
    /// The slider is disabled right after this, so the disabledColor is the one that shows. Nothing
    /// changes when neither player is active.
    /// </summary>
    public void SetSlideColor(int slideIndex, int slideListIndex)
    {
        if (playerX.playaActive)
        {
            // ColorBlock is a struct, so it is copied, edited and assigned back to colors for the
            // change to take effect.
            ColorBlock colorBlock = slidesList[slideIndex].list[slideListIndex].colors;
            slidesList[slideIndex].list[slideListIndex].fillRect.GetComponent<Image>().color = playerXColor;
            colorBlock.disabledColor = playerXColor;
            slidesList[slideIndex].list[slideListIndex].colors = colorBlock;
        }
        else if (playerO.playaActive)
        {
            ColorBlock colorBlock = slidesList[slideIndex].list[slideListIndex].colors;
            slidesList[slideIndex].list[slideListIndex].fillRect.GetComponent<Image>().color = playerOColor;
            colorBlock.disabledColor = playerOColor;
            slidesList[slideIndex].list[slideListIndex].colors = colorBlock;
        }

    }
    /// <summary>
    /// slidesNonInteractable and activeSlides are sized by slider count, the others by GM's line
    /// count. SetSlidesFlags indexes both kinds with the same k, so a square must not have more
    /// sliders than the line count.
    /// </summary>
    void SetSlidesInteractableFlags()
    {
        int length = slidesList.Count;
        for (int i = 0; i < length; i++)
        {
            slidesList[i].slidesNonInteractable = new bool[slidesList[i].list.Count];
            slidesList[i].activeSlides = new int[slidesList[i].list.Count];
            slidesList[i].slidesCount = new int[GM.Instance.lineNumber];
            slidesList[i].movePlayerIndex = new bool[GM.Instance.lineNumber];
            slidesList[i].isSlideHasMinValue = new bool[GM.Instance.lineNumber];
            slidesList[i].slidesMinValuesLocation = new int[GM.Instance.lineNumber];
            slidesList[i].canChangePlayerSide = true;
        }
    }

    /// <summary>
    /// In two-player mode a human always moves, so playerMove is true. Against the computer, GM's
    /// first-move flags decide who starts and whether the board takes input.
    /// </summary>
    void SetPlayMode()
    {
        playerMode = GM.Instance.playerVsPlayer;
        playerAndComputerMode = GM.Instance.playerVsComputer;
        if (playerMode)
        {
            playerX.playaActive = GM.Instance.fristMove.xPlayerMove;
            playerO.playaActive = GM.Instance.fristMove.oPlayerMove;
            playerMove = true;
        }
        else
        {
            playerX.playaActive = GM.Instance.fristMove.isFristMoveForPlayer;
            playerO.playaActive = GM.Instance.fristMove.isFristMoveForComputer;
            playerMove = GM.Instance.fristMove.isFristMoveForPlayer;
            computerMove = GM.Instance.fristMove.isFristMoveForComputer;
            gameBoardPanelCanvasGrp.blocksRaycasts = GM.Instance.fristMove.isFristMoveForPlayer;
        }

    }
    /// <summary>
    /// Starts an online match: applies GM's first-move flags, marks the open sliders and highlights
    /// the first mover's panel.
    /// </summary>
    public void HandleOnLineStartPlay()
    {
        SetPlayMode();
        GetAllowableSlideToChange();
        if (playerX.playaActive)
        {
            SetPlayerColors(playerX, playerO);
        }
        else if (playerO.playaActive)
        {

            SetPlayerColors(playerO, playerX);
        }
    }
    /// <summary>
    /// Returns true at the first square whose first four sides are all locked but which is not yet
    /// marked as completed, and SetSqrTextLoop then marks every square that is fully locked.
    /// activeTextSqr ends false when no square qualifies.
    /// </summary>
    bool SetSquerTextActive()
    {
        int length = slidesList.Count;
        for (int i = 0; i < length; i++)
        {
            int index = 0;
            if (slidesList[i].slidesNonInteractable[index] &&
            slidesList[i].slidesNonInteractable[index + 1] && slidesList[i].slidesNonInteractable[index + 2] && slidesList[i].slidesNonInteractable[index + 3] && !slidesList[i].activetedSqr)
            {
                SetSqrTextLoop(true);
                activeTextSqr = true;
                return activeTextSqr;
            }
            else
            {
                activeTextSqr = false;
            }
        }
        return activeTextSqr;
    }
    /// <summary>
    /// Tests the last four entries of each square's flags, so one line that closes two squares
    /// marks both as completed. It also clears canChangeSides so the mover keeps the turn.
    /// </summary>
    void SetSqrTextLoop(bool activePlayerText)
    {
        int _length = slidesList.Count;
        for (int i = 0; i < _length; i++)
        {
            for (int j = 0; j < slidesList[i].slidesNonInteractable.Length; j++)
            {
                if (slidesList[i].slidesNonInteractable[slidesList[i].slidesNonInteractable.Length - 4] &&
                slidesList[i].slidesNonInteractable[slidesList[i].slidesNonInteractable.Length - 3] && slidesList[i].slidesNonInteractable[slidesList[i].slidesNonInteractable.Length - 2] && slidesList[i].slidesNonInteractable[slidesList[i].slidesNonInteractable.Length - 1])
                {
                    slidesList[i].activetedSqr = activePlayerText;
                    canChangeSides = false;
                }

            }

        }
    }
    /// <summary>
    /// Credits the player whose turn is active. CheckLastActiveText calls it before any turn
    /// change, so the mover gets the point.
    /// </summary>
    public void SetPlayerScore()
    {
        if (playerX.playaActive)
        {
            playerX.playerScore++;
            gameBoardInfo.UpdatePlayerScore();
        }
        else if (playerO.playaActive)
        {
            playerO.playerScore++;
            gameBoardInfo.UpdatePlayerScore();
        }
    }

    /// <summary>
    /// Locks at most one slider per call: the first one in square-then-line order whose value is 1
    /// and which is still interactable. Returns false when there is none, which OnDropSlides treats
    /// as no new line.
    /// </summary>
    public bool SetSlideInteractable()
    {
        int length = slidesList.Count;
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < slidesList[i].list.Count; j++)
            {
                if (slidesList[i].list[j].value == 1f && slidesList[i].list[j].IsInteractable())
                {
                    slidesList[i].list[j].interactable = false;
                    activeSlide = true;
                    SetSlideColor(i, j);
                    SetSlidesFlags();
                    // Indices are cast to byte for the online messages.
                    onLineSqrIndex = (byte)i;
                    onLineSlideIndex = (byte)j;
                    return activeSlide;
                }
                else
                {
                    activeSlide = false;
                }
            }
        }
        return activeSlide;
    }
    /// <summary>
    /// The order matters. The slider is locked first so that square completion can see it, then
    /// squares are checked, then buttons are scored. Only after that is the turn passed or the game
    /// ended.
    /// </summary>
    public void OnDropSlides()
    {

        // SetSlidesFlags runs inside this call, so all per-square flags are current before the
        // square check on the next line.
        bool canDrawLine = SetSlideInteractable();
        bool checkSqrText = SetSquerTextActive();
        
        CheckHasThePlayerActiveteTxt();
        CheckLastActiveText();
        GetAllowableSlideToChange();
        // Online only. Decides whether a pending square click should be sent to the opponent after
        // this drop.
        GM.Instance.checkCanSendClick = CheckCanSendClick();
        if (canDrawLine)
        {
            CheckForConnectedLines(checkSqrText);
            board.SetSqrInfoState();
            moveCount++;
        }
        else
        {
            // No new line was drawn. If every square is already claimed, local play shows the
            // result after a delay, while online play sends the final click and finishes the
            // match.
            if (LastActivetedText() && !networkModeActive)
            {
                StartCoroutine(GameEndsWaitting());
            }
            else
            if (LastActivetedText() && networkModeActive)
            {
                OnLineGM.Instance.IsButtonActive = true;
                GM.Instance.canSendClick = true;
                GM.Instance.checkCanSendClick = false;
                GM.Instance.startOnlineTime = false;
                OnLineGM.Instance.SendButtonMsg(mMatchData, true, buttonActiveIndex);
                OnLineGM.Instance.GameFinished();

            }


        }
        if (GM.Instance.checkCanSendClick)
        {
            OnLineGM.Instance.IsButtonActive = true;
            GM.Instance.canSendClick = true;
            OnLineGM.Instance.SendButtonMsg(mMatchData, true, buttonActiveIndex);
        }
    }
    /// <summary>
    /// True only in online play when the board takes input, the player is not blocked by an
    /// incoming message, the last found square button is already used and no click has been sent
    /// yet.
    /// </summary>
    private bool CheckCanSendClick()
    {
        if ((!canChangeSides || canChangeSides) && gameBoardPanelCanvasGrp.blocksRaycasts &&
        networkModeActive &&
           !blockOnLinePlayer &&
           !buttonList[buttonActiveIndex].interactable &&
           !GM.Instance.canSendClick)
            return true;

        return false;

    }

    /// <summary>
    /// Applies a slider move that arrived from the opponent. Input is re-enabled first, and
    /// blockOnLinePlayer stays set during OnDropSlides so nothing is echoed back.
    /// </summary>
    public void OnRealTimeMessageHandle()//sync between players after handle slide
    {
        gameBoardPanelCanvasGrp.blocksRaycasts = true;
        slideCanvasGroup.blocksRaycasts = true;
        OnDropSlides();
        blockOnLinePlayer = false;
    }
    /// <summary>
    /// Applies a square claim that arrived from the opponent, then releases the blocking flags.
    /// </summary>
    public void OnOnLineTextReceived()//sync between players after sqr text allcation
    {
        OnDropSlides();
        blockOnLinePlayer = false;
        OnLineGM.Instance.IsTextSqrActive = false;
    }
    /// <summary>
    /// Replays the opponent's square button press, rescores and ends the match if it claimed the
    /// last square.
    /// </summary>
    public void OnClickOnLineReceived(bool _click, byte _buttonIndex)
    {

        HandleOnLineSqr(_buttonIndex);
        CheckHasThePlayerActiveteTxt();
        CheckLastActiveText();
        GetAllowableSlideToChange();
        GM.Instance.canSendClick = true;
        if (LastActivetedText())
        {
            OnLineGM.Instance.GameFinished();
        }
    }
    /// <summary>
    /// Scans every locked slider, not only the new one, and repeats the bookkeeping for each. The
    /// writes are idempotent apart from the one-time V2 move record.
    /// </summary>
    void SetSlidesFlags()
    {
        int listCount = slidesList.Count;
        for (int j = 0; j < listCount; j++)
        {
            for (int k = 0; k < slidesList[j].slidesNonInteractable.Length; k++)
            {
                if (!slidesList[j].list[k].interactable)
                {
                    slidesList[j].slidesNonInteractable[k] = true;
                    // Copies the lock into the AI's board state so that GenerateAvailableMoves no
                    // longer offers this line.
                    board.state.lines[j][k] = BoardState.Lines.MaxLineValue;
                    slidesList[j].isSlideHasMinValue[k] = false;
                    slidesList[j].slidesMinValuesLocation[k] = 0;
                    GetLastInteractableSlide(slidesList, true, j);
                    SetSlideValue(j, k);
                    GetPlayerMoveIndex(j, k);
                    nonActiveSlideIndex[j, k] = true;
                }
            }
        }
    }
    /// <summary>
    /// Online play waits twice as long as local play before the win screen appears. The board
    /// stops taking input, so a later release does not end the game again.
    /// </summary>
    IEnumerator GameEndsWaitting()
    {
        startTheGame = false;
        if (networkModeActive)
            waitingTime = 1.0f;
        else
            waitingTime = 0.5f;
        yield return new WaitForSeconds(waitingTime);
        CheckGameWinning();
    }
    /// <summary>
    /// When a square was completed, shows its mark once, with activeSqr guarding against repeats.
    /// Otherwise it passes the turn a single time, through the break, when canChangeSides allows
    /// it.
    /// </summary>
    public void CheckForConnectedLines(bool checkSqrTextIsActive)
    {
        int lendth = slidesList.Count;
        for (int i = 0; i < lendth; i++)
        {
            if (slidesList[i].activetedSqr && !activeSqr[i] && checkSqrTextIsActive)
            {
                SetSqrText(i);
                if (!playerMove && !networkModeActive)
                {
                    // On the computer's turn, presses the newly shown square button itself, then
                    // rescores and checks for the end of the game.
                    buttonList[i].onClick.Invoke();
                    CheckLastActiveText();
                    if (LastActivetedText())
                    {
                        StartCoroutine(GameEndsWaitting());
                    }
                }
            }
            else if (!checkSqrTextIsActive && canChangeSides)
            {
                ChooseWhatPlayMode();
                break;

            }
        }
    }
    /// <summary>
    /// Reproduces the effects of a local press on the given square button: the text is shown, the
    /// button is disabled and recolored, the side-change and count updates run and the sound plays.
    /// </summary>
    public void HandleOnLineSqr(byte _sqrInde)
    {
        SetSqrTextColor sqrText = buttonList[_sqrInde].GetComponent<SetSqrTextColor>();
        sqrText.buttonText.enabled = true;
        sqrText.parentButton.interactable = false;
        sqrText.SetSqureTextColor();
        sqrText.CanThePlayerChangeSides();
        sqrText.IncrementCount();
        sqrText.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Enables the sliders and lets Update run when GM's start flag is set. In two-player mode the
    /// board also takes clicks at once.
    /// </summary>
    void StartGame()
    {
        theSlideGenerator.GetSlidesComponent(true);
        SetPlayerButtons(false);
        startTheGame = GM.Instance.startFlag;
        if (playerMode)
            gameBoardPanelCanvasGrp.blocksRaycasts = true;
    }
    /// <summary>
    /// Highlights the first mover's panel and records a side letter, then starts the game.
    /// </summary>
    public void SetGameToStart()
    {
        if (playerMode)
        {
            if (playerX.playaActive)
            {
                SetPlayerColors(playerX, playerO);
                playerSide = "X";
            }
            else if (playerO.playaActive)
            {
                SetPlayerColors(playerO, playerX);
                playerSide = "O";
            }
        }
        else if (!playerMode)
        {
            if (playerX.playaActive)
            {
                SetPlayerColors(playerX, playerO);
                playerSide = "X";
            }
            else if (playerO.playaActive)
            {
                SetPlayerColors(playerO, playerX);
                computerSide = "O";
            }
        }
        StartGame();
    }
    void SetPlayerColors(PlayerInfo newPlayer, PlayerInfo oldPlayer)
    {
        newPlayer.panel.color = activePlayerColor.panelColor;
        oldPlayer.panel.color = inactivePlayerColor.panelColor;
    }
    /// <summary>
    /// Sets both panels and both name texts to the inactive colors.
    /// </summary>
    void SetPlayerColorsInactive()
    {
        playerX.panel.color = inactivePlayerColor.panelColor;
        playerX.playerText.color = inactivePlayerColor.textColor;

        playerO.panel.color = inactivePlayerColor.panelColor;
        playerO.playerText.color = inactivePlayerColor.textColor;
    }

    void SetPlayerButtons(bool toggle)
    {
        playerX.playerButton.interactable = toggle;
        playerO.playerButton.interactable = toggle;
    }
    /// <summary>
    /// Passes the turn in one of three ways: between two local players, between a local player and
    /// the computer, or between online players. Online play also has playerAndComputerMode set.
    /// </summary>
    void ChooseWhatPlayMode()
    {
        if (playerMode)
        {
            ChangePlayerSide();
        }
        else if (playerAndComputerMode && !networkModeActive)
        {

            ChangePlayerAndComputerSide();
        }
        else if (playerAndComputerMode && networkModeActive)
        {

            ChangeOnLinePlayers();
        }
    }
    /// <summary>
    /// Flips between the human and the computer. Board input follows playerMove so the human cannot
    /// drag during the computer's turn, and Update's AI branch runs while playerMove is false.
    /// </summary>
    void ChangePlayerAndComputerSide()
    {
        
        playerMove = playerMove ? false : true;
        if (playerMove)
        {
            gameBoardPanelCanvasGrp.blocksRaycasts = true;
            playerTrun = gameBoardPanelCanvasGrp.blocksRaycasts;
            if (playerSide == "X")
            {
                SetPlayerColors(playerX, playerO);
                playerX.playaActive = true;
                playerO.playaActive = false;
                GM.Instance.playerXInfo.whoTrunIs = playerX.playaActive;
            }
            else
            {
                SetPlayerColors(playerO, playerX);
                playerO.playaActive = true;
                playerX.playaActive = false;

            }
        }
        else
        {
            gameBoardPanelCanvasGrp.blocksRaycasts = false;
            playerTrun = gameBoardPanelCanvasGrp.blocksRaycasts;
            if (computerSide == "X")
            {
                SetPlayerColors(playerX, playerO);
                playerX.playaActive = true;
                playerO.playaActive = false;
            }
            else
            {

                SetPlayerColors(playerO, playerX);
                playerO.playaActive = true;
                playerX.playaActive = false;

            }
        }
    }
    /// <summary>
    /// Flips the active side. Only the player who just moved, and is not blocked by an incoming
    /// message, disables input, restarts the turn timer with multiplier 5 and sends the match data.
    /// </summary>
    public void ChangeOnLinePlayers()
    {
        playerSide = playerSide == "X" ? "O" : "X";

        if (playerSide == "X")
        {
            SetPlayerColors(playerX, playerO);

            playerX.playaActive = true;
            playerO.playaActive = false;
        }
        else if (playerSide == "O")
        {
            SetPlayerColors(playerO, playerX);

            playerX.playaActive = false;
            playerO.playaActive = true;
        }
        if (networkModeActive && !blockOnLinePlayer)
        {
            gameBoardPanelCanvasGrp.blocksRaycasts = false;
            GM.Instance.startOnlineTime = true;
            GM.Instance.onLineTimeMultiplier = 5.0f;
            OnLineGM.Instance.SendMessagesToOppenet(mMatchData);
        }
        
    }
    /// <summary>
    /// After a square is completed, sliders stop taking raycasts so the player must claim the
    /// square. The timer multiplier is 1.5 then, and 5 for a normal line move.
    /// </summary>
    void CheckHasThePlayerActiveteTxt()
    {
        if (!canChangeSides)
        { 
            slideCanvasGroup.blocksRaycasts = false;
            GM.Instance.startOnlineTime = true;
            GM.Instance.onLineTimeMultiplier = 1.5f;
        }
        else
        {
            slideCanvasGroup.blocksRaycasts = true;
            GM.Instance.startOnlineTime = true;
            GM.Instance.onLineTimeMultiplier = 5.0f;
        }
    }
    /// <summary>
    /// Swaps the active side between the two local players and moves the panel highlight with it.
    /// </summary>
    void ChangePlayerSide()
    {
        playerSide = playerSide == "X" ? "O" : "X";
        if (playerSide == "X")
        {
            SetPlayerColors(playerX, playerO);

            playerX.playaActive = true;
            playerO.playaActive = false;
        }
        else
        {
            SetPlayerColors(playerO, playerX);

            playerX.playaActive = false;
            playerO.playaActive = true;
        }
    }

    /// <summary>
    /// Reveals square number's button with the mover's letter and records it in activeSqr and
    /// activetedSqr so it is handled once.
    /// </summary>
    void SetSqrText(int number)
    {
        buttonList[number].gameObject.SetActive(true);
        buttonList[number].GetComponent<CanvasGroup>().interactable = true;
        buttonList[number].GetComponent<CanvasGroup>().alpha = 1f;
        if (playerMove)
            buttonText[number].text = GetPlayerSide();
        else
            buttonText[number].text = GetPlayerAndComputerSide();

        activeSqr[number] = true;
        slidesList[number].activetedSqr = true;
        // Only the player who completed the square sends it online. A player replaying the
        // opponent's move has input turned off instead.
        if (networkModeActive && !blockOnLinePlayer)
        {
            gameBoardPanelCanvasGrp.blocksRaycasts = true;
            GM.Instance.startOnlineTime = true;
            GM.Instance.onLineTimeMultiplier = 1.5f;
            OnLineGM.Instance.SendMessagesToOppenet(mMatchData, number, true);
        }
        else if (networkModeActive)
        {
            gameBoardPanelCanvasGrp.blocksRaycasts = false;
        }
        lastInteractableSlideLocation[number].isSlideIndexNotAccessable = true;
        slidesList[number].markVisited = true;
        sqrActivatedNumber++;
    }
    /// <summary>
    /// Compares the final scores. Each outcome, X ahead, O ahead or equal, updates GM's counters
    /// and adds one played game.
    /// </summary>
    void CheckGameWinning()
    {
        if (playerX.playerScore > playerO.playerScore)
        {
            winPanel.SetActive(true);
            winnerNameText.text = "X " + gameBoardInfo.playerXPanelInfo.playerName + " Wins";
            winnerNameText.color = playerXColor;
            GM.Instance.playerXInfo.numberOfWins += 1;
            GM.Instance.numberOfPlayedGames += 1;

        }
        else if (playerX.playerScore < playerO.playerScore)
        {
            winPanel.SetActive(true);
            winnerNameText.text = "O " + gameBoardInfo.playerOPanelInfo.playerName + " Wins";
            winnerNameText.color = playerOColor;
            GM.Instance.playerOInfo.numberOfWins += 1;
            GM.Instance.numberOfPlayedGames += 1;
        }
        else
        {
            winPanel.SetActive(true);
            winnerNameText.text = "It's Draw";
            GM.Instance.numberOfPlayedGames += 1;
        }
        parentWinPanel.SetActive(true);
        if(PlayOnlineManager.Instance.isPlayerLoggedIn)
        {  
            PlayOnlineManager.Instance.ReportAchievement();
        }
    }
    public void CallCheckGameWinning()
    {
        CheckGameWinning();
    }
    public string GetPlayerSide()
    {
        return playerSide;
    }
    public string GetPlayerAndComputerSide()
    {
        if (playerMove)
            return playerSide;
        return computerSide;
    }
    public string GetComputerSide()
    {
        return computerSide;
    }
    /// <summary>
    /// In two-player mode this also sets playerMove to true as a side effect.
    /// </summary>
    public bool GetPlayerMode()
    {
        if (playerMode)
        {
            playerMove = true;
            return playerMode;
        }

        return playerAndComputerMode;
    }
    /// <summary>
    /// Scores each square button once, the first time it is found non-interactable. buttonFlags
    /// keeps later calls from scoring it again.
    /// </summary>
    void CheckLastActiveText()//Handle in individual game
    {
        for (int i = 0; i < buttonList.Length; i++)
        {

            if (!buttonList[i].interactable && !buttonFlags[i])
            {
                buttonFlags[i] = true;
                buttonActiveIndex = (byte)i;
                GM.Instance.canSendClick = false;

                SetPlayerScore();
                activatedTextCount++;


            }

        }

    }
    /// <summary>
    /// The game is over once the number of scored squares equals GM's square count. Setting
    /// playerMove keeps Update's AI branch from running again.
    /// </summary>
    public bool LastActivetedText()
    {
        if (activatedTextCount == GM.Instance.activetedSqrNumber)
        {
            playerMove = true;
            return true;
        }

        return false;
    }
    /// <summary>
    /// Local play shows the video ad and reloads the scene. Online play sets rematch flags and asks
    /// for a rematch first.
    /// </summary>
    public void RestartGame()
    {
        if (!networkModeActive)
        {
            AdsManager.Instance.HandleShowVedio();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else if (networkModeActive)
        {

            GM.Instance.isRematchRequset = true;
            PlayOnlineManager.Instance.isInviationAccepted = false;
            GM.Instance.isMessageReceived = false;
            GM.Instance.isQuickGameRequseted = false;
            OnLineGM.Instance.Rematch();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            // SceneManager.LoadScene completes on the next frame, so this reset runs while the
            // current scene is still loaded.
            GM.Instance.LoadDefualtSettings();
        }
    }
    /// <summary>
    /// Online play resets the invitation and message flags and disconnects the peers before
    /// returning to the main menu.
    /// </summary>
    public void ToMainMenu()
    {
        if (!networkModeActive)
        {
            AdsManager.Instance.HandleShowVedio();
            GM.Instance.LoadMainMenu();
        }
        else if (networkModeActive)
        {

            GM.Instance.isRematchRequset = false;
            PlayOnlineManager.Instance.isInviationAccepted = false;
            GM.Instance.isMessageReceived = false;
            GM.Instance.isQuickGameRequseted = false;
            OnLineGM.Instance.PeersDisconnected();
            AdsManager.Instance.HandleShowVedio();
            GM.Instance.LoadMainMenu();

        }

    }
    /// <summary>
    /// Lets other objects turn slider input on or off and read it back.
    /// </summary>
    public void SetSlideCanvaseGrp(bool _slideCanvaseGrp)
    {
        slideCanvasGroup.blocksRaycasts = _slideCanvaseGrp;
    }
    public bool GetSlideCanavseGrp()
    {
        return slideCanvasGroup.blocksRaycasts;
    }
    IEnumerator WaitAfterRestartGame()
    {
        yield return new WaitForSeconds(5);
    }

    IEnumerator WaitBeforeClick()
    {
         yield return new WaitForSeconds(2.0f);
    }

}
