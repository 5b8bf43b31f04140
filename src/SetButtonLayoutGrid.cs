using UnityEngine;
using UnityEngine.UI;

//this script is responsible for adjusting the size of buttons and gaps among them
public class SetButtonLayoutGrid : MonoBehaviour
{
    public int leftPading;
    public int topPadding;
    public Vector2 cellSize;
    public Vector2 spacing;
    public Vector2 margen;

    /// <summary>
    /// Only left and top padding are copied. The grid keeps its own cell size and spacing.
    /// </summary>
    void Start()
    {
        GridLayoutGroup gridLayoutGroup = gameObject.GetComponent<GridLayoutGroup>();
        gridLayoutGroup.padding.left = this.leftPading;
        gridLayoutGroup.padding.top = this.topPadding;
    }
}
