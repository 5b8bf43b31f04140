/*
 * In Start, applies the Inspector padding and spacing to the GridLayoutGroup on this GameObject,
 * and sets the cell size only when GM.Instance.row is 6 or 7.
 */
using UnityEngine;
using UnityEngine.UI;

//This script is responsible for adjusting the size of the grid manager and the distances between the points horizontally
public class SetHorizontalLayoutGrid : MonoBehaviour
{
    public int leftPading;
    public int topPadding;
    public Vector2 cellSize;
    public Vector2 spacing;
    public Vector2 margen;

    void Start()
    {
        GridLayoutGroup gridLayoutGroup = gameObject.GetComponent<GridLayoutGroup>();
        gridLayoutGroup.padding.left = this.leftPading;
        gridLayoutGroup.padding.top = this.topPadding;

        // Spacing is set before the row check, so it applies for every row count. The branches for
        // 6 and 7 assign the same values, and other row counts keep the grid's existing cell size.
        gridLayoutGroup.spacing = new Vector2(this.spacing.x, this.spacing.y);

        if (GM.Instance.row == 6)
        {
            gridLayoutGroup.cellSize = new Vector2(this.cellSize.x, this.cellSize.y);
            gridLayoutGroup.spacing = new Vector2(this.spacing.x, this.spacing.y);
        }

        if(GM.Instance.row == 7)
        {
            gridLayoutGroup.cellSize = new Vector2(this.cellSize.x, this.cellSize.y);
            gridLayoutGroup.spacing = new Vector2(this.spacing.x, this.spacing.y);
        }

    }

}
