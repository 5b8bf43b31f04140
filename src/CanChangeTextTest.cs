/*
 * Finds the scene's LineControllerChecker2 in Awake and, in Start, sizes a flag array to its
 * button list. Start runs after every Awake, so the list allocated in ButtonsGenerator's Awake
 * exists by then. CanThePlayerChangeSides always sets canChangeSides to true, because its local
 * flag starts false.
 */
using UnityEngine;
public class CanChangeTextTest : MonoBehaviour 
{
	public LineControllerChecker2 line;
	public SetSqrTextColor setPlayerCount;
	public int lengthOfhChildern;
	public bool[] tmp;
	public int count;

	void Awake()
	{
		line = FindObjectOfType<LineControllerChecker2>();
	}
	void Start()
	{
		lengthOfhChildern = line.buttonList.Length;
		tmp = new bool[lengthOfhChildern];

	}

	public void CanThePlayerChangeSides()
	{
		bool isTextActivet = false;

		if (isTextActivet)
		{
			line.canChangeSides = false;

		}
		else
		{
			line.canChangeSides = true;
		}
	}

	public void IncrementCount()
	{
		count = count + 1;
	}
}
