using UnityEngine;
using UnityEngine.UI;

//This script is responsible for determining the size of each board and the distances between them
public class SetPointLayoutGrid : MonoBehaviour
{
    public Vector2 cellSize;
    public Vector2 spacing;

    /// <summary>
    /// Overrides the grid's cell size and spacing at Start, whatever the board size.
    /// </summary>
    void Start()
    {
        GridLayoutGroup gridLayoutGroup = gameObject.GetComponent<GridLayoutGroup>();
        gridLayoutGroup.cellSize = new Vector2(this.cellSize.x, this.cellSize.y);
        gridLayoutGroup.spacing = new Vector2(this.spacing.x, this.spacing.y);
 
    }

}
