/*
 * Builds the grid of square buttons at startup. Awake reads the panel size and board dimensions
 * from GM.Instance, derives the GridLayoutGroup cell size and spacing, and allocates arrays on
 * LineControllerChecker2. GenerateButtons then creates one button per square. Each button is
 * stored both in the 2D buttons array and, by flat index, in lineButtons.buttonList and
 * buttonText, so both views refer to the same objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsGenerator : MonoBehaviour
{
	const float UI_REF_SIZE = 1920.0f;

	public GameObject button;
	public RectTransform parentButtonHolderUI;
	public GridLayoutGroup gridLayoutGroup;
	public int row;
	public int col;
	public Button[][] buttons;
	public float buttonPanelWidth;
	public float buttonPanelHeight;

	public float vertiaclSteps;
	public float horizontalSteps;

	public float widthOfButton;
	public float deltaWidthOfButton;
	public float buttonWidth;
	public float buttonHeight;
	public float buttonSize;
	public float xSpacing;
	public float ySpacing;
	public Vector2 screenSize;
	public float ratioOfScreenToRef;
	public float spacingToAdd;
	public Vector2 deltaSpacing;
	public LineControllerChecker2 lineButtons;
	public float margen;



	
	void Awake()
	{
		buttonPanelWidth   = parentButtonHolderUI.rect.width   ;
		buttonPanelHeight  = parentButtonHolderUI.rect.height  ;
		row                = GM.Instance.horizontalSqr         ;
		col                = GM.Instance.verticalSqr           ;
		horizontalSteps    = buttonPanelWidth / GM.Instance.row;
		vertiaclSteps      = buttonPanelHeight / GM.Instance.col;
		// These arrays are sized by activetedSqrNumber and filled with one entry per square, so
		// that count must cover row times col.
		lineButtons.buttonList = new Button[GM.Instance.activetedSqrNumber];
		lineButtons.buttonText = new Text[GM.Instance.activetedSqrNumber];
		lineButtons.buttonFlags = new bool [GM.Instance.activetedSqrNumber];
		buttons            = new Button[GM.Instance.verticalSqr][];
		gridLayoutGroup.constraintCount  = GM.Instance.activatedSqrOnEachLoop;
		screenSize.x = Screen.width;
		screenSize.y = Screen.height;

		widthOfButton = button.GetComponent<RectTransform>().rect.width;
		ratioOfScreenToRef = UI_REF_SIZE / screenSize.y;
		// The cell size is the prefab width minus the square count and the margin. A 200-wide
		// prefab with 16 squares and margen 20 gives 164.
		deltaWidthOfButton = widthOfButton - GM.Instance.activetedSqrNumber;
		deltaWidthOfButton = deltaWidthOfButton - margen;
		spacingToAdd       = widthOfButton - deltaWidthOfButton + 100;
		// Spacing fills each slot of the panel size divided by GM.Instance.row or col with
		// whatever the cell leaves over. An 800-wide panel with row 4 and cell 164 gives 200 - 164
		// = 36.
		xSpacing = buttonPanelWidth / GM.Instance.row - deltaWidthOfButton;
		ySpacing = buttonPanelHeight / GM.Instance.col - deltaWidthOfButton;
		GenerateButtons();

	}
	void Start()
	{
		
	}
	void GenerateButtons()
	{
		int k = 0;
		for (int i = 0; i < row; i++)
		{
			buttons[i] = new Button[GM.Instance.verticalSqr];
			for (int j = 0; j < col; j++)
			{
				var instence     = Instantiate(button);
				buttonWidth      = buttonPanelWidth / row ;
				buttonHeight     = buttonPanelHeight / col;
				
	
				gridLayoutGroup.cellSize = new Vector2(deltaWidthOfButton, deltaWidthOfButton);
				gridLayoutGroup.spacing  = new Vector2( xSpacing, ySpacing);
				buttonSize = buttonWidth + buttonHeight ;
				Text text = instence.GetComponentInChildren<Text>();
				// The font size follows the cell size so the text fills the square, and
				// resizeTextMaxSize caps best-fit at that same value.
				text.fontSize = (int)deltaWidthOfButton;
				text.resizeTextMaxSize = text.fontSize;
                // Offsets each button from the panel's pivot by one step right per column and one
                // step down per row, so the first button sits one step in from the corner.
                instence.transform.position = new Vector3(parentButtonHolderUI.position.x + horizontalSteps * (j + 1), parentButtonHolderUI.position.y - vertiaclSteps * ( i + 1), 0);
				buttons[i][j] = instence.GetComponent<Button>();

				lineButtons.buttonList[k]      = instence.GetComponent<Button>();
				lineButtons.buttonText[k]      = instence.GetComponentInChildren<Text>();
				instence.transform.SetParent(parentButtonHolderUI);

				// k counts buttons in row-major order, giving each one its flat index in
				// buttonList and buttonText.
				k++;
			
			}
		}
	}

	public void GetButtonsCompenet()
	{
		
	}



}
