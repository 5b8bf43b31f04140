/*
 * Builds in code the object trees that the game's scenes hold, and registers one builder per build
 * index with EngineHost. Small helpers make named children, labels, buttons that carry click
 * sounds, and rows of toggles joined to one group. BuildMenu creates a GM with default choices and
 * all menu controls, sets each control from the GM already present if there is one, and adds
 * listeners only after those starting values are in place. BuildBoard lays out the dots, one
 * Slider per line and a button per square, then hands the per-square line lists to
 * LineControllerChecker2 and the other board scripts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as the Unity editor would hold them: GameObjects with the project's scripts,
/// wired and filled in as the Inspector would. Build index 1 is the menu, 2..5 the boards of 4x4..7x7
/// dots.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene(1, "Menu", BuildMenu);
        // Build indexes 2..5 map to 4..7 dots per side, so index 3 gives 5 dots and the scene name
        // Board5x5.
        for (int index = 2; index <= 5; index++)
        {
            // The lambda captures a fresh local on each pass. Capturing index instead would share
            // one loop variable, and every board builder would read its final value of 6.
            int dots = index + 2;
            EngineHost.RegisterScene(index, "Board" + dots + "x" + dots, () => BuildBoard(dots));
        }
    }

    /// <summary>
    /// A null parent leaves the object at the root. Session.Find walks these names, so the names
    /// used here form the paths that commands use.
    /// </summary>
    static GameObject Make(string name, GameObject parent)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        return go;
    }

    static Text MakeText(string name, GameObject parent, string text)
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Every button gets an AudioSource and SetButtonsSound beside it. A null onClick adds no
    /// listener, so callers can first add a component to the button's own object and then register
    /// its method, as Play, Quit and Back do.
    /// </summary>
    static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        var go = Make(name, parent);
        var button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        go.AddComponent<AudioSource>();
        go.AddComponent<SetButtonsSound>();
        return button;
    }

    /// <summary>
    /// The toggles come back in the order of names, all off and in one group. Callers index the
    /// array by that order, as the Mode row does with 0 for players and 1 for computer.
    /// </summary>
    static Toggle[] MakeToggles(GameObject parent, ToggleGroup group, params string[] names)
    {
        var toggles = new Toggle[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            toggles[i] = Make(names[i], parent).AddComponent<Toggle>();
            toggles[i].isOn = false;
            toggles[i].group = group;
        }
        return toggles;
    }

    static PlayerColor Colors(Color panel, Color text)
    {
        return new PlayerColor { panelColor = panel, textColor = text };
    }

    static void BuildMenu()
    {
        // The GM built here starts at 4 rows and 4 columns, with X moving first and the player
        // moving first against the computer.
        var gm = Make("GM", null).AddComponent<GM>();
        gm.row = 4;
        gm.col = 4;
        gm.lineNumber = 4;
        gm.startFlag = true;
        gm.playerVsComputer = true;
        gm.fristMove.isFristMoveForPlayer = true;
        gm.fristMove.xPlayerMove = true;
        // The controls below show the choices of the GM kept from an earlier scene, else this one's.
        var held = GM.Instance != null ? GM.Instance : gm;
        Make("IAPManager", null).AddComponent<IAPManager>();
        Make("AdsManager", null).AddComponent<AdsManager>();
        Make("PlayOnlineManager", null).AddComponent<PlayOnlineManager>();

        var canvas = Make("Menu", null);
        var size = Make("Size", canvas);
        var boardSize = size.AddComponent<BoardSize>();
        boardSize.boardToggleGroup = size.AddComponent<ToggleGroup>();
        // The toggle names are the number of dots per side.
        boardSize.sizeToggles = MakeToggles(size, boardSize.boardToggleGroup, "4", "5", "6", "7");

        var level = Make("Level", canvas);
        var difficulty = level.AddComponent<DifficultyLevel>();
        difficulty.toggle = level.AddComponent<ToggleGroup>();
        difficulty.toggleLevels = MakeToggles(level, difficulty.toggle, "easy", "medium", "hard");

        var first = Make("First", canvas);
        var fristMove = first.AddComponent<FristMove>();
        fristMove.moveChooserGroup = first.AddComponent<ToggleGroup>();
        fristMove.toggleMove = MakeToggles(first, fristMove.moveChooserGroup, "x", "o");
        fristMove.playerXText = MakeText("XLabel", first, "X");
        fristMove.playerOText = MakeText("OLabel", first, "O");
        // The listener ignores the new value and always calls SetFristMove. It therefore runs both
        // for the toggle turned on and for the one the group turns off.
        foreach (var toggle in fristMove.toggleMove)
        {
            toggle.onValueChanged.AddListener(on => fristMove.SetFristMove());
        }

        var mode = Make("Mode", canvas);
        var setPlayMode = mode.AddComponent<SetPlayMode>();
        setPlayMode.fristMoveScript = fristMove;
        setPlayMode.boardSize = boardSize;
        var modes = MakeToggles(mode, mode.AddComponent<ToggleGroup>(), "players", "computer");
        // The starting mode is turned on before the listener below is added, so setting it doesn't
        // call SetPlayeModeButton.
        modes[held.playerVsPlayer ? 0 : 1].isOn = true;
        // Only the players toggle has a listener. Picking computer still reaches it, because the
        // group switches players off.
        modes[0].onValueChanged.AddListener(setPlayMode.SetPlayeModeButton);

        var xColor = Make("XColor", canvas);
        var setXColor = xColor.AddComponent<SetXColor>();
        setXColor.toggle = xColor.AddComponent<ToggleGroup>();
        setXColor.colorToggles = MakeToggles(xColor, setXColor.toggle, "red", "blue", "yellow");
        setXColor.playerXText = MakeText("XName", xColor, "X");
        // SetXColor gets the first-move row's X label as well as its own X label; SetOColor below
        // does the same for O.
        setXColor.fristMoveXColor = fristMove.playerXText;
        foreach (var toggle in setXColor.colorToggles)
        {
            toggle.onValueChanged.AddListener(on => setXColor.SetPlayerXColor());
        }

        var oColor = Make("OColor", canvas);
        var setOColor = oColor.AddComponent<SetOColor>();
        setOColor.toggle = oColor.AddComponent<ToggleGroup>();
        setOColor.colorToggles = MakeToggles(oColor, setOColor.toggle, "red", "blue", "yellow");
        setOColor.playerOText = MakeText("OName", oColor, "O");
        setOColor.fristMoveOColor = fristMove.playerOText;
        foreach (var toggle in setOColor.colorToggles)
        {
            toggle.onValueChanged.AddListener(on => setOColor.SetPlayerOColor());
        }

        var palette = Make("Palette", canvas);
        var settings = palette.AddComponent<SettingsForEachPlayer>();
        // Six panel and text colour pairs for the palette.
        settings.plaersColors = new[]
        {
            Colors(Color.white, Color.black), Colors(Color.white, Color.red),
            Colors(Color.gray, Color.black), Colors(Color.gray, Color.yellow),
            Colors(Color.black, Color.black), Colors(Color.black, Color.blue)
        };
        // The loop fills in the panel, text and button of the playerX and playerO objects that
        // SettingsForEachPlayer already holds.
        foreach (var player in new[] { settings.playerX, settings.playerO })
        {
            // The comparison with playerX tells which of the two entries the loop is on.
            bool isX = player == settings.playerX;
            var panel = Make(isX ? "x" : "o", palette);
            player.panel = panel.AddComponent<Image>();
            player.text = MakeText("Text", panel, string.Empty);
            // The cast gives the conditional a delegate type, since two bare method groups have no
            // type on their own.
            player.button = MakeButton("Button", panel, isX ? (UnityAction)settings.ChangePlayerXColor : settings.ChnagePlayerOColor);
        }

        var dots = Make("Dots", canvas);
        var dropdown = dots.AddComponent<Dropdown>();
        dropdown.captionText = MakeText("Caption", dots, "Dots");
        var setDotsColor = dots.AddComponent<SetDotsColor>();
        setDotsColor.dotDropDownColor = dropdown;
        setDotsColor.dot = Make("Dot", dots);
        setDotsColor.dot.AddComponent<Image>();
        // Maps the held dot colour to a dropdown entry: gray is 1, the purple that ColorName knows
        // is 2, and anything else is 0. It is set before the listener is added, so it doesn't call
        // SetDotColor.
        dropdown.value = held.pointColor == Color.gray ? 1 : held.pointColor == new Color(0.51f, 0f, 0.51f) ? 2 : 0;
        dropdown.onValueChanged.AddListener(value => setDotsColor.SetDotColor());

        var name = Make("PlayerOName", canvas);
        var playerOInfo = name.AddComponent<GetPlayerOInfo>();
        var input = name.AddComponent<InputField>();
        input.placeholder = MakeText("Placeholder", name, "Enter name...");
        input.textComponent = MakeText("Text", name, string.Empty);
        // The name is passed on when editing ends, not on each keystroke. Session.Type invokes
        // onEndEdit itself.
        input.onEndEdit.AddListener(text => playerOInfo.SetPlayerONames());
        playerOInfo.playerOInfo.playerInputFiled = input;

        var sound = Make("Sound", canvas).AddComponent<Toggle>();
        // The toggle shows the inverse of soundOnOff, so with soundOnOff false it starts on. The
        // listener reads GM.Instance at click time, not the GM held here.
        sound.isOn = !held.soundOnOff;
        sound.onValueChanged.AddListener(on => GM.Instance.SetSoundOnOff(on));

        var edition = Make("Edition", canvas);
        edition.AddComponent<GameTypeText>().gameTypeText = edition.AddComponent<Text>();
        Make("Banner", canvas).AddComponent<FacebookBannerAd>();

        // The button is made with no listener so that SetLevel can be added to its own object
        // first and its method registered next. Quit below follows the same order.
        var play = MakeButton("Play", canvas, null);
        play.onClick.AddListener(play.gameObject.AddComponent<SetLevel>().SetLevelIndex);
        var quit = MakeButton("Quit", canvas, null);
        quit.onClick.AddListener(quit.gameObject.AddComponent<ApplicationManager>().Quit);

        var online = MakeButton("Online", canvas, null);
        var networkMode = online.gameObject.AddComponent<SetNetworkMode>();
        networkMode.fristMoveScript = fristMove;
        networkMode.boardSize = boardSize;
        // UnityEvent listeners run in the order they were added, so SetNetwrokGame(false) runs
        // before online mode is turned on.
        online.onClick.AddListener(() => networkMode.SetNetwrokGame(false));
        online.onClick.AddListener(() => PlayOnlineManager.Instance.SetOnlineMode(true));
        MakeButton("Offline", canvas, () => PlayOnlineManager.Instance.SetOnlineMode(false));
    }

    static void BuildBoard(int dots)
    {
        // side is the number of squares per row: 4 dots give 3 squares per row and 9 in all.
        int side = dots - 1;
        var board = Make("Board", null);
        board.AddComponent<Board>();
        var closeMenu = board.AddComponent<CloseMenu>();
        board.AddComponent<AIManager>();
        board.AddComponent<AudioSource>();

        var canvas = Make("Canvas", null);
        var offline = Make("OfflinePanel", canvas);
        var offlineGroup = offline.AddComponent<CanvasGroup>();
        MakeButton("Close", offline, closeMenu.Quit);
        var back = MakeButton("Back", offline, null);
        back.onClick.AddListener(back.gameObject.AddComponent<HandleBackButton>().BackToMain);

        var generatorObject = Make("ButtonsGenerator", null);
        var generator = generatorObject.AddComponent<ButtonsGenerator>();
        var lineObject = Make("LineController", null);

        var gamePanel = Make("GamePanel", offline);
        var gamePanelGroup = gamePanel.AddComponent<CanvasGroup>();
        var dotGrid = Make("Dots", gamePanel);
        dotGrid.AddComponent<GridLayoutGroup>();
        var pointGrid = dotGrid.AddComponent<SetPointLayoutGrid>();
        pointGrid.cellSize = new Vector2(30, 30);
        // The spacing plus the 30-unit cell makes the dot pitch 1000/side, so the dots span 1000
        // units. With 3 squares per row, the pitch is 333.3 and the spacing 303.3.
        pointGrid.spacing = new Vector2(1000f / side - 30, 1000f / side - 30);
        for (int i = 0; i < dots * dots; i++)
        {
            Make("Dot", dotGrid).AddComponent<Image>();
        }
        var horizontalGrid = Make("HorizontalLayout", gamePanel);
        horizontalGrid.AddComponent<GridLayoutGroup>();
        var horizontalLayout = horizontalGrid.AddComponent<SetHorizontalLayoutGrid>();
        // Horizontal lines start past a 30-unit dot and sit 15 units down, at the dots' centre
        // line. Each line is one pitch minus a dot long and 10 units thick, and the 30-unit gap
        // keeps the same 1000/side pitch.
        horizontalLayout.leftPading = 30;
        horizontalLayout.topPadding = 15;
        horizontalLayout.cellSize = new Vector2(1000f / side - 30, 10);
        horizontalLayout.spacing = new Vector2(30, 1000f / side - 10);
        var verticalGrid = Make("VerticalLayout", gamePanel);
        verticalGrid.AddComponent<GridLayoutGroup>();
        var verticalLayout = verticalGrid.AddComponent<SetVerticalLayoutGrid>();
        // The vertical grid mirrors the horizontal one, with widths and heights swapped.
        verticalLayout.leftPading = 15;
        verticalLayout.topPadding = 30;
        verticalLayout.cellSize = new Vector2(10, 1000f / side - 30);
        verticalLayout.spacing = new Vector2(1000f / side - 10, 30);

        var slides = Make("Slides", gamePanel);
        slides.AddComponent<CanvasGroup>();
        var slidesGenerator = slides.AddComponent<SlidesGenerator>();
        // GetSlidesComponent is added only on the 4x4 board.
        if (dots == 4)
        {
            slides.AddComponent<GetSlidesComponent>();
        }
        // horizontal[r, c] is the line to the right of dot (r, c), and vertical[r, c] is the line
        // below it. A board of 4 dots has 12 of each, 24 lines in all.
        var horizontal = new Slider[dots, side];
        var vertical = new Slider[side, dots];
        for (int r = 0; r < dots; r++)
        {
            for (int c = 0; c < side; c++)
            {
                horizontal[r, c] = MakeLine("H" + r + "," + c, slides, true);
            }
        }
        for (int r = 0; r < side; r++)
        {
            for (int c = 0; c < dots; c++)
            {
                vertical[r, c] = MakeLine("V" + r + "," + c, slides, false);
            }
        }

        var squares = Make("SquareButtons", gamePanel);
        ((RectTransform)squares.transform).rect = new Rect(0, 0, 1000, 1000);
        var squareGrid = squares.AddComponent<GridLayoutGroup>();
        var buttonLayout = squares.AddComponent<SetButtonLayoutGrid>();
        buttonLayout.leftPading = 20;
        buttonLayout.topPadding = 20;

        // LineControllerChecker2 sits next to ScoreManager. The square generator gets the prefab,
        // the grid and this controller.
        var line = lineObject.AddComponent<LineControllerChecker2>();
        lineObject.AddComponent<ScoreManager>();
        generator.button = MakeSquarePrefab();
        generator.parentButtonHolderUI = (RectTransform)squares.transform;
        generator.gridLayoutGroup = squareGrid;
        generator.lineButtons = line;
        generator.margen = 10;

        // Squares are added row by row, so a square's index is r * side + c. On a 3x3 board,
        // square 4 is row 1, column 1.
        for (int r = 0; r < side; r++)
        {
            for (int c = 0; c < side; c++)
            {
                var square = new Slide2DList();
                // Sides are listed as top, left, right, bottom; Tap, DrawBoard and AIManager use
                // indexes 0..3 in this order. Neighbouring squares hold the same Slider for their
                // shared side, so one drawn line counts for both.
                square.list = new List<Slider> { horizontal[r, c], vertical[r, c], vertical[r, c + 1], horizontal[r + 1, c] };
                line.slidesList.Add(square);
            }
        }

        var infoObject = Make("GameBoardInfo", null);
        var info = infoObject.AddComponent<GameBoardInfo>();
        line.gameBoardInfo = info;
        // MakePanel fills the board info's X and O panel entries as well as returning the
        // PlayerInfo.
        line.playerX = MakePanel("PlayerX", offline, "X", info.playerXPanelInfo);
        line.playerO = MakePanel("PlayerO", offline, "O", info.playerOPanelInfo);
        line.slideHodler = slides.transform;
        line.playerSide = "X";
        line.canChangeSides = true;
        line.computerSide = "O";
        // The active player is shown white and black, the inactive one gray on gray.
        line.activePlayerColor = Colors(Color.white, Color.black);
        line.inactivePlayerColor = Colors(Color.gray, Color.gray);
        line.theSlideGenerator = slidesGenerator;
        line.theButtonGenerator = generator;
        line.gameBoardPanelCanvasGrp = gamePanelGroup;

        // The win panel hangs under WinParent on the canvas. Its Restart and MainMenu buttons call
        // the line controller directly.
        line.parentWinPanel = Make("WinParent", canvas);
        line.winPanel = Make("WinPanel", line.parentWinPanel);
        line.winnerNameText = MakeText("Winner", line.winPanel, string.Empty);
        MakeButton("Restart", line.winPanel, line.RestartGame);
        MakeButton("MainMenu", line.winPanel, line.ToMainMenu);

        var network = Make("NetworkPanel", canvas);
        var networkGroup = network.AddComponent<CanvasGroup>();
        MakeText("Title", network, "Play online");
        MakeText("Waiting", network, "Waiting for a player");
        MakeText("Result", network, string.Empty);
        MakeButton("Quick", network, () => PlayOnlineManager.Instance.QuickGame());
        MakeButton("Invite", network, () => PlayOnlineManager.Instance.InviteFriend());
        MakeButton("Accept", network, () => PlayOnlineManager.Instance.AcceptInvitation());

        var bars = Make("TimeBars", canvas).AddComponent<OnlineProgressBar>();
        bars.playerXTimeBar = Make("XTime", bars.gameObject).AddComponent<Slider>();
        bars.playerOTimeBar = Make("OTime", bars.gameObject).AddComponent<Slider>();

        var online = Make("PlayOnLineGM", null).AddComponent<PlayOnLineGM>();
        online.offlineCanvaseGroup = offlineGroup;
        online.netwrokCanvaseGroup = networkGroup;
        online.gameBoardInfo = info;
        Make("PopupManager", null).AddComponent<PopupManager>();
    }

    /// <summary>
    /// Each line is a Slider with an Image fill. Value changes recolour it through
    /// SetHorizontalSlide or SetVerticalSlide, and ShowHorizontalLine, present on both kinds,
    /// handles the tap that Session.Tap sends.
    /// </summary>
    static Slider MakeLine(string name, GameObject parent, bool isHorizontal)
    {
        var go = Make(name, parent);
        var slider = go.AddComponent<Slider>();
        slider.fillRect = (RectTransform)Make("Fill", go).transform;
        slider.fillRect.gameObject.AddComponent<Image>();
        if (isHorizontal)
        {
            var colour = go.AddComponent<SetHorizontalSlide>();
            slider.onValueChanged.AddListener(value => colour.SetSlideColor());
        }
        else
        {
            var colour = go.AddComponent<SetVerticalSlide>();
            slider.onValueChanged.AddListener(value => colour.SetSlideColor());
        }
        go.AddComponent<ShowHorizontalLine>();
        return slider;
    }

    /// <summary>
    /// The square's button prefab: shown when its square closes; a click claims it.
    /// </summary>
    static GameObject MakeSquarePrefab()
    {
        // The square's CanvasGroup makes it invisible and unclickable from the start.
        var prefab = new GameObject("Square");
        ((RectTransform)prefab.transform).rect = new Rect(0, 0, 200, 200);
        var button = prefab.AddComponent<Button>();
        var group = prefab.AddComponent<CanvasGroup>();
        group.alpha = 0f;
        group.interactable = false;
        var textColor = prefab.AddComponent<SetSqrTextColor>();
        var changeSides = prefab.AddComponent<CanChangeTextTest>();
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<SetButtonsSound>();
        var text = MakeText("Text", prefab, string.Empty);
        // The label stays disabled until a click. Session.SquareText prints the label's text only
        // while it is enabled.
        text.enabled = false;
        textColor.buttonText = text;
        textColor.parentButton = button;
        // A click shows the label and turns the button off, so a square is claimed once. Then the
        // text colour, the side change and the online call run, in that order.
        button.onClick.AddListener(() =>
        {
            text.enabled = true;
            button.interactable = false;
            textColor.SetSqureTextColor();
            changeSides.CanThePlayerChangeSides();
            textColor.CallFunctionForOnLine();
        });
        EngineHost.MakePrefab(prefab);
        return prefab;
    }

    /// <summary>
    /// The two views share components: panelInfo.playerImage and panelInfo.text are the same Image
    /// and Text as player.panel and player.playerText. The name and score texts exist only in
    /// panelInfo.
    /// </summary>
    static PlayerInfo MakePanel(string name, GameObject parent, string side, GameBoardPanelInfo panelInfo)
    {
        var panel = Make(name, parent);
        var player = new PlayerInfo();
        player.panel = panel.AddComponent<Image>();
        player.playerText = MakeText("Side", panel, side);
        player.playerButton = MakeButton("Button", panel, null);
        panelInfo.playerImage = player.panel;
        panelInfo.text = player.playerText;
        panelInfo.playerNameText = MakeText("Name", panel, string.Empty);
        panelInfo.scoreText = MakeText("Score", panel, string.Empty);
        return player;
    }
}
