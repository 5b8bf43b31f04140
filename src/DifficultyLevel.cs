/*
 * Keeps the game manager's difficulty in step with a three-toggle menu. Start forces Easy on, and
 * then every frame ChooseDifficulty reads the toggles and writes the level to GM.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultyLevel : MonoBehaviour
{
    public Toggle[] toggleLevels;
    public ToggleGroup toggle;
    // Use this for initialization
    void Start()
    {
        InitToggles();
        ChooseDifficulty();
    }

    // Update is called once per frame
    void Update()
    {
        ChooseDifficulty();
    }

    /// <summary>
    /// Checks the toggles in order, and the first one that is on wins. When none is on, the level
    /// falls back to Easy. The array needs at least three entries, because indexes 0 to 2 are read
    /// directly.
    /// </summary>
    public void ChooseDifficulty()
    {
        if (toggleLevels[0].isOn)
        {
            GM.Instance.levelDifficulty = LevelDifficulty.Easy;
        }
        else if (toggleLevels[1].isOn)
        {
            GM.Instance.levelDifficulty = LevelDifficulty.Medium;
        }
        else if (toggleLevels[2].isOn)
        {
            GM.Instance.levelDifficulty = LevelDifficulty.Hard;
        }
        else
        {
            GM.Instance.levelDifficulty = LevelDifficulty.Easy;
        }
    }
    /// <summary>
    /// Leaves only the first toggle on, so the first ChooseDifficulty call yields Easy.
    /// </summary>
    void InitToggles()
    {
        int maxLenght = toggleLevels.Length;
        for (int i = 0; i < maxLenght; i++)
        {
            toggleLevels[0].isOn = true;
            toggleLevels[1].isOn = false;
            toggleLevels[2].isOn = false;
        }
    }
}
