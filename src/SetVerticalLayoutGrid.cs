/*
 * Sets up the GridLayoutGroup on this GameObject from Inspector values. Padding and spacing are
 * applied in Awake and again in Start; the cell size is set in Start only when GM.Instance.col is
 * 6 or 7.
 */
using UnityEngine;
using UnityEngine.UI;

//This script is responsible for adjusting the size of the grid manager and the distances between the points vertically
public class SetVerticalLayoutGrid : MonoBehaviour
{
    public int leftPading;
    public int topPadding;
    public Vector2 cellSize;
    public Vector2 spacing;
    public Vector2 margen;

    /// <summary>
    /// Awake sets only the padding and spacing, which do not depend on GM.Instance.
    /// </summary>
    void Awake()
    {
        GridLayoutGroup gridLayoutGroup = gameObject.GetComponent<GridLayoutGroup>();
        gridLayoutGroup.padding.left = this.leftPading;
        gridLayoutGroup.padding.top = this.topPadding;
        gridLayoutGroup.spacing = new Vector2(this.spacing.x, this.spacing.y);

    }

    void Start()
    {
        GridLayoutGroup gridLayoutGroup = gameObject.GetComponent<GridLayoutGroup>();
        gridLayoutGroup.padding.left = this.leftPading;
        gridLayoutGroup.padding.top = this.topPadding;
        gridLayoutGroup.spacing = new Vector2(this.spacing.x, this.spacing.y);

        // Both branches assign the same cellSize; for any other column count the grid keeps its
        // existing cell size.
        if (GM.Instance.col == 6)
        {
            gridLayoutGroup.cellSize = new Vector2(this.cellSize.x, this.cellSize.y);
        }

        if(GM.Instance.col ==7)
        {
            gridLayoutGroup.cellSize = new Vector2(this.cellSize.x, this.cellSize.y);
        }
    }
}
