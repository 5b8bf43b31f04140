/*
 * Maps four board-size toggles to boards of 4 to 7 squares per side and pushes the choice into GM
 * and OnLineGM. Start forces the fourth toggle on. Update then reapplies the selection every frame
 * while any toggle is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardSize : MonoBehaviour
{
	public ToggleGroup boardToggleGroup;
	public Toggle[]    sizeToggles;
	int row;
	int col;

	void Start()
	{
		InitBoardSizeToggle();
	}
	void Update ()
	{
		// SetBoardSize runs once for each toggle that is on, but every call applies only the first
		// toggle it finds on, in order.
		for(int i = 0; i < sizeToggles.Length;i++)
		{
			if(sizeToggles[i].isOn)
			{
				SetBoardSize();
			}
		}
	}
	public void SetBoardSize()
	{
		// indexLevel is the side length minus two: 4x4 gives 2 and 7x7 gives 5. OnLineGM receives
		// the same value as a uint.
		if(sizeToggles[0].isOn)
		{
			row = 4;
			col = 4;
			GM.Instance.indexLevel = 2;
			OnLineGM.SetGameVarint = (uint)GM.Instance.indexLevel;
			GM.Instance.SetActivedSqr(row, col );
		}
		else if(sizeToggles[1].isOn)
		{
			row = 5;
			col = 5;
			GM.Instance.indexLevel = 3;

			OnLineGM.SetGameVarint = (uint)GM.Instance.indexLevel;
			GM.Instance.SetActivedSqr(row, col);
		}
		else if(sizeToggles[2].isOn)
		{
			row = 6;
			col = 6;
			GM.Instance.indexLevel = 4;

			OnLineGM.SetGameVarint = (uint)GM.Instance.indexLevel;
			GM.Instance.SetActivedSqr(row, col);
		}
		else if(sizeToggles[3].isOn)
		{
			row = 7;
			col = 7;
			GM.Instance.indexLevel  = 5;
			OnLineGM.SetGameVarint = (uint)GM.Instance.indexLevel;
			GM.Instance.SetActivedSqr(row, col);
		}
	}
	void InitBoardSizeToggle()
	{
		// The body ignores i and sets the same four toggles on each pass, leaving the fourth on.
		// sizeToggles therefore needs at least four entries.
		for(int i = 0 ; i < sizeToggles.Length; i++)
		{
			sizeToggles[0].isOn = false;
			sizeToggles[1].isOn = false;
			sizeToggles[2].isOn = false;
			sizeToggles[3].isOn = true;
		}
	}





}
