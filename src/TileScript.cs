/*
 * Builds one placement grid cell. Setup names the cell, places it and records it in the
 * LevelManager lookup tables, both by grid point and by [row, column] index. WildTreesSetup uses
 * that index table to snap a tree onto a cell and mark the cell as taken, so Setup must already
 * have run for that index. The mouse handlers pass hover, click and release on to LevelManager,
 * and each one acts only in a particular game state.
 */
using UnityEngine;

public class TileScript : MonoBehaviour
{
    public bool IsEmpty, isReserved, cantPlacable;

    private Color32 fullColor = new Color32(255, 118, 118, 255);

    private Color32 emptyColor = new Color32(96, 255, 90, 255);
    private SpriteRenderer spriteRenderer;

    public GameObject occupiedBy;
    public int Sort;

    //Variables for Tile
    public Point GridPosition { get; private set; }

    public Index GridIndex { get; private set; }

    // Use this for initialization
    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void Setup(Point gridPos, Vector3 worldPos, Index index)
    {
        IsEmpty = true;
        // Each index under 10 gets a leading zero so the name has two digits per axis. For
        // example, indexX 3 and indexY 12 take the second branch and give "Object0312".
        if (index.indexX < 10 && index.indexY < 10)
        {
            this.gameObject.name = "Object0" + index.indexX + "0" + index.indexY;
        }
        else if (index.indexX < 10 && index.indexY >= 10)
        {
            this.gameObject.name = "Object0" + index.indexX + index.indexY;
        }
        else if (index.indexX >= 10 && index.indexY < 10)
        {
            this.gameObject.name = "Object" + index.indexX + "0" + index.indexY;
        }
        else
        {
            this.gameObject.name = "Object" + index.indexX + index.indexY;
        }
        GridPosition = gridPos;
        GridIndex = index;
        transform.position = worldPos;
        LevelManager.Instance.Tiles.Add(gridPos, this);
        // The index tables are addressed [indexY, indexX], row first, and the stored Vector2 also
        // holds the point's Y before its X.
        LevelManager.Instance.TilesPos[index.indexY, index.indexX] = new Vector2(gridPos.Y, gridPos.X);
        // The draw order comes from the same OrderSprites cell that WildTreesSetup later gives to
        // any tree placed here.
        Sort = LevelManager.Instance.OrderSprites[index.indexY, index.indexX];

        LevelManager.Instance.TileIndex[index.indexY, index.indexX] = this;
    }

    public void WildTreesSetup(GameObject obj, Index index)
    {
        // This reads the tile registered by Setup at this index, so the tree takes that tile's
        // local position, draw order and occupiedBy link.
        obj.transform.localPosition = LevelManager.Instance.TileIndex[index.indexY, index.indexX].transform.localPosition;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.GetComponent<SpriteRenderer>().sortingOrder = LevelManager.Instance.OrderSprites[index.indexY, index.indexX];
        obj.transform.GetComponent<Building>().baseTiles.Add(LevelManager.Instance.TileIndex[index.indexY, index.indexX]);
        LevelManager.Instance.TileIndex[index.indexY, index.indexX].occupiedBy = obj;
    }

    private void OnMouseEnter()
    {
        if (LevelManager.Instance._GameState == LevelManager.GameState.Building)
        {
            // A placement preview only appears while a drag placement is active over a free cell,
            // and never when the pointer is above UI. The -1 is passed through unchanged.
            if (LevelManager.Instance.checkPlacement && IsEmpty)
            {
                if (!LevelManager.Instance.IsPointerOverUIObject())
                {
                    LevelManager.Instance.CheckForSpaceAvailibility(this, -1);
                }
            }
        }
    }

    private void OnMouseOver()
    {
    }

    private void OnMouseExit()
    {
        if (LevelManager.Instance._GameState == LevelManager.GameState.Building)
        {
            // Leaving any cell during an active placement clears the preview, so OnMouseEnter on
            // the next cell starts again from a clean selection.
            if (LevelManager.Instance.checkPlacement)
            {
                LevelManager.Instance.ResetSelection();
            }
        }
    }

    private void OnMouseDown()
    {
        print("Evtavio123");
        if (LevelManager.Instance._GameState == LevelManager.GameState.PlaceBuilding)
        {
            Debug.Log("IsPointerOverUIObject :" + LevelManager.Instance.IsPointerOverUIObject());
            // Reserved cells ignore clicks. placingExistingBuilding is set to true by
            // TreeManager.LoadGame, and while it is true, clicks do not open the placement panel.
            if (!LevelManager.Instance.IsPointerOverUIObject() && !isReserved)
            {
                print("Evtavio");
                print("PlaceBuilding");
                if (LevelManager.Instance.placingExistingBuilding == false)
                {
                    Debug.Log("Enable3");
                    LevelManager.Instance.PlaceBuildingPanelEnable();
                    // The old selection is cleared before the new space check, so only the
                    // footprint at the clicked cell stays selected.
                    LevelManager.Instance.ResetSelection();
                    LevelManager.Instance.CheckForSpaceAvailibility(this, -1);
                }
            }
        }
    }

    private void OnMouseUp()
    {
        if (LevelManager.Instance._GameState == LevelManager.GameState.Building)
        {
            // Releasing the mouse ends the drag, and after that OnMouseEnter and OnMouseExit stop
            // changing the preview.
            LevelManager.Instance.checkPlacement = false;
        }
    }

    /// <summary>
    /// This tints every cell in the shared TempTiles list, not only this one.
    /// </summary>
    private void ColorTile(Color newColor)
    {
        for (int i = 0; i < LevelManager.Instance.TempTiles.Count; i++)
        {
            LevelManager.Instance.TempTiles[i].GetComponent<SpriteRenderer>().color = newColor;
        }
    }
}
