/*
 * Holds game-wide state in a single GM.Instance that persists across scene loads. That state
 * covers board size, play mode, player info, colors, turn flags and a set of online-play flags.
 * Board-derived counts are recalculated from row and col in Awake and again on each SetActivedSqr
 * call. SetBoardSize maps a menu level to a board size, and indexLevel doubles as the scene build
 * index that the load methods open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;

public class GM : MonoBehaviour
{
    /// <summary>
    /// Number of lines around each square, used both in the slide-bar ratio and in
    /// GetSqrWithLinesCount.
    /// </summary>
    public int lineNumber = 4;
    public static GM Instance;
    public LevelDifficulty levelDifficulty;

    public PlayerInformation playerXInfo;
    public PlayerInformation playerOInfo;
    public PlayersMoves fristMove;

    public int row;
    public int col;

    /// <summary>
    /// Number of playable squares, derived as (row - 1) * (col - 1).
    /// </summary>
    public int activetedSqrNumber;
    public bool startFlag;
    public int activatedSqrOnEachLoop;
    public int horizontalSqr;
    public int verticalSqr;
    public int numberOfMoves;
    public float slideBarRatio;
    public float onLineTimeMultiplier;

    public bool isOnLineMode;
    public bool isSceneLoaded;
    public bool playerVsPlayer;
    public bool playerVsComputer;
    public bool soundOnOff;
    public bool requstQuitGame;
    public bool isMessageReceived;
    public bool canSendMessage;

    public bool isButtonMsgReceived;
    public bool isStartMsgSend;
    public bool isSqrTextReceived;
    public bool canSendClick;
    public bool checkCanSendClick;
    public bool isRematchRequset;
    public bool isQuickGameRequseted;
    public bool isInviationSend;
    public bool startOnlineTime;
    public bool backFromNetworkPanel;
    public bool isInitAdsCall;
    public int indexLevel;
    public long scoreToReport;
    public int numberOfPlayedGames;
    public int mainSceneLoadedNum;

    public Color playerXColor;
    public Color playerOColor;
    public Color pointColor;

    public float width;
    public int numberOfLinesAtEachSqr;

    void Awake()
    {
        Screen.fullScreen = false;

        // The first GM becomes the shared instance, and any later copy's GameObject is destroyed.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != null)
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(gameObject);


        // Row and col count grid points, so squares number one fewer on each side. For a 5x5
        // board: 4*4 = 16 squares, 16/4 = 4 per loop, and 16 - 1 + 25 = 40 moves. Row must be
        // greater than 1, because row - 1 is used as a divisor.
        horizontalSqr = row - 1;
        verticalSqr = col - 1;
        activetedSqrNumber = horizontalSqr * verticalSqr;
        activatedSqrOnEachLoop = activetedSqrNumber / (row - 1);
        numberOfMoves = activetedSqrNumber - 1 + (row * col);
        isSceneLoaded = false;
        isMessageReceived = false;
        isButtonMsgReceived = false;
        requstQuitGame = false;
        // Keeps the screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Debug.Log("1 % 3 = " + 0);


    }

    void Start()
    {
        
        playerXColor = Color.red;
        playerOColor = Color.yellow;
        pointColor = Color.blue;
        //set the raituo
        if (row == 4)
        {
            slideBarRatio = (float)lineNumber / (horizontalSqr * verticalSqr) - 0.1f;
        }
        else
        {
            slideBarRatio = (float)lineNumber / (horizontalSqr * verticalSqr);
        }
        isSceneLoaded = false;

    }

    /// <summary>
    /// Stores a new grid size and recalculates every derived count and the slide-bar ratio with the
    /// same formulas as Awake and Start. It also marks the scene as not yet loaded.
    /// </summary>
    public void SetActivedSqr(int _row, int _col)
    {
        row = _row;
        col = _col;
        horizontalSqr = row - 1;
        verticalSqr = col - 1;
        activetedSqrNumber = horizontalSqr * verticalSqr;
        activatedSqrOnEachLoop = activetedSqrNumber / (row - 1);
        numberOfMoves = activetedSqrNumber - 1 + (row * col);
        isSceneLoaded = false;

        if (row == 4)
        {
            slideBarRatio = (float)lineNumber / (horizontalSqr * verticalSqr) - 0.1f;
        }
        else
        {
            slideBarRatio = (float)lineNumber / (horizontalSqr * verticalSqr);
        }
    }

    public void ChoosePlayMode(bool playMode)
    {
        this.playerVsPlayer = playMode;
        this.playerVsComputer = !playMode;
    }


    /// <summary>
    /// Menu levels 2 to 5 map to square boards from 4x4 up to 7x7. Any other index is still stored
    /// in indexLevel but leaves the board size unchanged.
    /// </summary>
    public void SetBoardSize(int levelIndex)
    {
        indexLevel = levelIndex;
        if (levelIndex == 2)
        {
            row = 4;
            col = 4;
            slideBarRatio = (float)lineNumber / (horizontalSqr * verticalSqr) - 0.1f;
            SetActivedSqr(row, col);
        }
        else if (levelIndex == 3)
        {
            row = 5;
            col = 5;
            SetActivedSqr(row, col);
        }
        else if (levelIndex == 4)
        {
            row = 6;
            col = 6;
            SetActivedSqr(row, col);
        }
        else if (levelIndex == 5)
        {
            row = 7;
            col = 7;
            SetActivedSqr(row, col);
        }

    }
    /// <summary>
    /// Loads the scene whose build index equals indexLevel, so each board level is also a scene
    /// index.
    /// </summary>
    public void LoadSceneByIndex()
    {
        int sceneToLoad = indexLevel;
        isSceneLoaded = true;
        SceneManager.LoadScene(sceneToLoad);
        mainSceneLoadedNum++;
    }
    public void LoadMainMenu()
    {
        // Build index 1 is loaded as the main menu.
        SceneManager.LoadScene(1);
        mainSceneLoadedNum++;
    }
    /// <summary>
    /// Resets names, turn order, play mode and the invitation and message flags for a fresh local
    /// game: player versus computer, with X moving first.
    /// </summary>
    public void LoadDefualtSettings()
    {
        playerXInfo.playerName = string.Empty;
        playerOInfo.playerName = string.Empty;
        fristMove.isFristMoveForPlayer = true;
        fristMove.isFristMoveForComputer = false;
        fristMove.xPlayerMove = true;
        fristMove.oPlayerMove = false;
        isMessageReceived = false;
        playerVsPlayer = false;
        playerVsComputer = true;
        isInviationSend = false;

        playerXColor = this.playerXColor;
        playerOColor = this.playerOColor;
        pointColor = this.pointColor;
    }

    public void HnadleOnlineGameQuit()
    {
        // Expects a GameObject named "Board" carrying a CloseMenu component in the current scene.
        CloseMenu closeScript = GameObject.Find("Board").GetComponent<CloseMenu>();

        closeScript.Quit();
    }


    /// <summary>
    /// Example: 16 squares with 4 lines each gives 64.
    /// </summary>
    public int GetSqrWithLinesCount()
    {
        return this.activetedSqrNumber * lineNumber;
    }

    IEnumerator WaitThenLoadGame(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }
    public void HandleMeunsNav()
    {
    }
    public void LoadSingleScene()
    {
        // Unlike LoadSceneByIndex, this loads asynchronously and does not count main-scene loads.
        int sceneToLoad = indexLevel;
        isSceneLoaded = true;
        SceneManager.LoadSceneAsync(sceneToLoad, LoadSceneMode.Single);
    }

    /// <summary>
    /// Reports whether the level's scene, looked up by build index indexLevel, has finished
    /// loading.
    /// </summary>
    public bool LoadSceneForOnLinePlay()
    {
        if (SceneManager.GetSceneByBuildIndex(indexLevel).isLoaded)
        { // if scene is loaded
            return true;
        }
        else
        { // if scene isn't loaded
            return false;
        }
    }
    /// <summary>
    /// For the menu's sound toggle, whose isOn means sound on. soundOnOff true mutes
    /// (SetButtonsSound).
    /// </summary>
    public void SetSoundOnOff(bool soundOn)
    {
        soundOnOff = !soundOn;
    }
}
