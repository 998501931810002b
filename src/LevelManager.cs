/*
 * Builds a 60 by 60 isometric tile grid and manages everything placed on it: buildings,
 * decorations, farm plots and wild trees, plus the player's coins, gems, XP, level and happiness.
 * CreateLevel instantiates the tiles, fills a per-cell sorting-order table, reserves fixed blocked
 * areas and, on a first run, scatters wild trees. To place a new item, PickTower creates a hidden
 * preview. CheckForSpaceAvailibility then collects the footprint for an anchor tile into TempTiles
 * and OrderList and sets canBuild, and PlaceBuildingOnGrid claims those tiles. Moving an existing
 * item runs SelectBuildingObject, ResettingPositionWhenMovingInGrid and the same check, then
 * DropBuildingObject. _GameState gates which of these acts, and the currency and XP values live in
 * static fields whose setters refresh the HUD.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Other code reaches this manager through Singleton&lt;LevelManager&gt;.Instance, and several of
/// its own methods call themselves back through that same instance rather than through this.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{

    /// <summary>
    /// PlaceTile picks the prefab by parsing its tile-type string, and CreateLevel always passes
    /// "0", so index 0 is the ground tile. SetHurdles parents a copy of index 1 under each castle
    /// tile.
    /// </summary>
    [SerializeField]
    GameObject[] tilePrefabs;

    /// <summary>
    /// SetWildTrees and BuildingAdd only ever pick index 0 or 1. Each prefab needs a Building
    /// component on its root and a SpriteRenderer on its fourth child, because both are read when a
    /// tree is created.
    /// </summary>
    [SerializeField]
    GameObject[] wildTrees;

    [Space]
    [SerializeField]
    public GameObject[] buildingObjects;

    [SerializeField]
    public GameObject placingObjectPanel;

    [SerializeField]
    public GameObject deleteObjectPanel;

    [SerializeField]
    public GameObject farmingPanel;

    [SerializeField]
    public GameObject GemsPurchasePopup;

    public GameObject chainsawPurchasePopup;

    public Button CancelPlacementButton;

    /// <summary>
    /// Set by PickTower once a shop item has been paid for and chosen; cleared when that item is
    /// placed or the placement is cancelled.
    /// </summary>
    [SerializeField]
    public bool objectPicked;

    public GameObject rewardPrefab;
    #region Farming Stuff
    [Space]
    [SerializeField]
    public string[] seedsLocations;

    [SerializeField]
    int[] seedsTimeToHarvest;

    [SerializeField]
    string[] cropNames;



    [Space]
    [SerializeField]
    public GameObject buildingInfoPanel;
    #endregion

    #region Objectives Stuff
    public Text timeLeft;
    public GameObject ObjectivesPanel;

    [Space]
    [SerializeField]
    CameraMovement _CameraMovement;

    public GameObject constructionButton;
    public GameObject rightBottomButtons;
    public GameObject objectiveButton;
    #endregion
    /// <summary>
    /// Ground parents every tile and BuildingsRoot parents placed buildings. CreateLevel gives both
    /// the same offset, so a building set to a tile's local position lines up with it. TreesRoot
    /// parents wild trees and type-50 previews. CheckSatisfactionLevel reads a Building from every
    /// child of BuildingsRoot.
    /// </summary>
    public GameObject Ground, BuildingsRoot, TreesRoot;
    [SerializeField]
    public Building selectedBuildingObject;

    public bool checkPlacement;
    /// <summary>
    /// HideAllPopups treats this as an open panel whose parent carries the UIInfo, and uses the
    /// panel's tag to choose which close call to make.
    /// </summary>
    public GameObject currentBuildingObj;
    public TileScript _TileScript;
    bool isTutorial;
    public Text TapToPlaceText;

    public Dictionary<Point, TileScript> Tiles { get; set; }
    public Vector2[,] TilesPos { get; set; }
    /// <summary>
    /// Indexed as [col, row] in SetWildTrees and as [indexY, indexX] of a tile's grid index in
    /// CheckForSpaceAvailibility. Every cell must hold a tile before SetHurdles or SetWildTrees
    /// runs, since both index it without null checks.
    /// </summary>
    public TileScript[,] TileIndex { get; set; }
    /// <summary>
    /// The footprint collected by the last CheckForSpaceAvailibility call. PlaceBuildingOnGrid and
    /// DropBuildingObject claim these tiles and clear the list; ResetSelection releases them.
    /// </summary>
    public List<TileScript> TempTiles { get; set; }
    /// <summary>
    /// Sprite sorting order for each grid cell, filled once in CreateLevel; see the trace there.
    /// </summary>
    public int[,] OrderSprites { get; set; }
    /// <summary>
    /// Holds one sorting order per TempTiles entry, in the same order. Only element 0, the anchor
    /// tile's order, is ever read.
    /// </summary>
    public List<int> OrderList { get; set; }
    /// <summary>
    /// The shop button of the item being placed. PlaceBuildingOnGrid instantiates its TowerPrefab
    /// and copies its cost, time and rewards onto the new Building.
    /// </summary>
    public TowerBtn ClickedBtn { get; set; }
    public Building BlockSize { get; set; }
    /// <summary>
    /// True means the tutorial has finished, so CheckIfInTutorialPhase returns the opposite.
    /// CreateFarmPlane sets it to true.
    /// </summary>
    public bool IsTutorial { get { return isTutorial; } set { isTutorial = value; } }
    int castleUpgradeLevel;
    public int CastleUpgradeLevel { get { return castleUpgradeLevel; } set { castleUpgradeLevel = value; } }
    float tileSizeX, tileSizeY;
    public float TileSizeX
    {
        get { return tileSizeX; }
        set { tileSizeX = value; }
    }
    public float TileSizeY
    {
        get { return tileSizeY; }
        set { tileSizeY = value; }
    }
    int mapX, mapY;
    public int MapX
    {
        get { return mapX; }
        set { mapX = value; }
    }
    public int MapY
    {
        get { return mapY; }
        set { mapY = value; }
    }

    /// <summary>
    /// The result of the most recent space check. It is true only if every footprint tile was
    /// inside the map and empty.
    /// </summary>
    public bool canBuild;

    [SerializeField]
    public bool buildingSelectedForPickUp;

    /// <summary>
    /// Makes a picked-up building free its own tiles only once per pick-up. DropBuildingObject and
    /// DeleteBuildingObject clear it again.
    /// </summary>
    [SerializeField]
    bool resetBuildingTiles;
    public int tempBuildingOrder;

    public bool longClick;
    public bool shortClick;

    /// <summary>
    /// PlaceBuilding is set while a new shop item is being positioned and Building while an
    /// existing one is picked. PlaceBuildingOnGrid acts only in PlaceBuilding, while
    /// DropBuildingObject acts only in None.
    /// </summary>
    public enum GameState
    {
        None,
        Building,
        ObjectSelected,
        PlaceBuilding
    }

    public GameState _GameState;

    /// <summary>
    /// Set to CantPick while the selection or storage panel is open, and back to CanPick when a
    /// panel closes or a placement or drop ends.
    /// </summary>
    public enum BuildingStatus
    {
        CanPick,
        CantPick
    }
    public BuildingStatus _BuildingStatus;

    #region Common Variables
    string str;
    int parsedCoord;
    /// <summary>
    /// Column and row cursors for CheckForSpaceAvailibility; ResetSelection sets both to -1. Loops
    /// elsewhere that declare their own i hide this field.
    /// </summary>
    int i, j;
    Building prevBuildingObject;
    /// <summary>
    /// When true, the space check also tints the selected building's own sprite white or red.
    /// SelectBuilding and StorageClicked clear it; closing those panels or placing a new item sets
    /// it.
    /// </summary>
    public bool placingExistingBuilding;
    #endregion

    #region Buildings / Decoration / Plantation Variables
    [Space]
    public Button[] CategoryButtons;
    [SerializeField]
    GameObject selectionPanel;
    [SerializeField]
    GameObject buildingsPanel, decorationPanel, plantationPanel;
    int buildObjectNumber;
    public GameObject tempBuildingObject;
    #endregion

    #region Storage Variables
    [Space]
    public Button[] StorageCategoryButtons;
    [SerializeField]
    GameObject storagePanel;
    [SerializeField]
    GameObject buildingsStoragePanel, decorationStoragePanel, plantationStoragePanel;
    #endregion

    #region Plantation Variables
    string imgLoc;
    int seedTag;
    CropScript cs;
    #endregion

    #region Satisfaction Vairable
    [Space]
    public Sprite[] SatisfactoryLevImg;
    #endregion


    #region Main Variables
    [Space]
    [SerializeField]
    Text profileNameText;
    /// <summary>
    /// These backing fields are static, so every LevelManager shares them and they keep their
    /// values across scene loads for the life of the process. Each matching property setter also
    /// refreshes its HUD text.
    /// </summary>
    static string profileName;
    [SerializeField]
    Text levelNoText;
    static int levelNo;
    public Image xpBar;
    [SerializeField]
    Text expText;
    static int currentXp;
    [SerializeField]
    Text currencyText;
    static int coins;
    [SerializeField]
    Text gemText;
    static int gems;
    static int chainsawCount;
    [SerializeField]
    Text happinessText;
    [SerializeField]
    public Image overallHappinessTopBarImage;
    static int happiness;
    static int production;
    /// <summary>
    /// Buffer for the two two-digit numbers parsed from a tile code in SetHurdles and
    /// SetAreaForWildTrees: [0] holds the first pair and [1] the second.
    /// </summary>
    int[] tileCoords = new int[2];
    [SerializeField]
    float satisfactionLevel;
    public Image topBarSatisfactionImg;
    public Sprite[] SmileyFaces;

    static int farmPlaneCount;
    static int buildingTotalHappiness;
    static int decorationTotalHappiness;
    static int plantationTotalHappiness;
    #endregion
    #region XpBar Variables
    [SerializeField]
    GameObject LevelUpPopup;
    #endregion
    /// <summary>
    /// Indexed by a Building's CropId when a saved farm plot is restored.
    /// </summary>
    public Sprite[] CropPopupSprites;
    /// <summary>
    /// CheckForMaxLevel returns true while the level is at or below this value.
    /// </summary>
    [SerializeField]
    int MaxLevel;
    /// <summary>
    /// The last object created by BuildingAdd.
    /// </summary>
    public GameObject buildingHolder;

    void Start()
    {
        CreateLevel();
    }
    private void Update()
    {
        // A press of A scatters another round of wild trees over free tiles, and a press of K
        // grants 63 XP.
        if (Input.GetKeyDown(KeyCode.A))
            SetWildTrees();
        if (Input.GetKeyDown(KeyCode.K))
            AddXP(63);
        // Both of these act only on a left-button release while in the matching game state.
        HandleEscape();
        DropBuilding();
    }
    /// <summary>
    /// Creates the level: the tile grid, its blocked areas and, on a first start, the wild trees.
    /// </summary>
    public void CreateLevel()
    {
        // Everything below rebuilds the grid from scratch, so the collections are recreated before
        // any tile registers itself.
        Tiles = new Dictionary<Point, TileScript>();
        TempTiles = new List<TileScript>();
        OrderList = new List<int>();
        string[] mapData = new string[] { "0101001010", "1010110101", "0101001010", "1010110101", "0101001010" };
        MapX = 60;
        MapY = 60;

        // One step along a row moves a tile 0.43 left and 0.25 up. One row down moves it 0.43 left
        // and 0.25 down, which gives the diamond layout.
        TileSizeX = 0.43f;
        TileSizeY = 0.25f;

        TilesPos = new Vector2[mapX, mapY];
        TileIndex = new TileScript[mapX, mapY];
        OrderSprites = new int[mapX, mapY];

        Vector3 worldStart = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2));

        float x = 0;

        float tileX = 0;
        float tileY = 0;

        // Trace of the sorting table: row 0 takes 15000, 14996, 14992 and so on for cells 0, 1, 2,
        // dropping by 4 per cell. In later rows highestOrder cancels out, so each cell is the one
        // above it plus 3. In general OrderSprites[k, r] = 15000 - 4k + 3r, so [0, 1] is 15003.
        int highestOrder = 15000;

        for (int row = 0; row < mapY; row++)
        {
            x = TileSizeX * -row;

            int rowOrder = 0;

            // Counts from 0 down to -59 only to run 60 times; rowOrder is the real cell index.
            for (int col = 0; col > -mapX; col--)
            {
                int colOrder;

                if (row == 0)
                    colOrder = highestOrder;
                else
                    colOrder = highestOrder + (OrderSprites[rowOrder, row - 1] - highestOrder + 3);

                OrderSprites[rowOrder, row] = colOrder;
                rowOrder++;
                highestOrder -= 4;
            }

            // The first tile of row r starts at x = -0.43r and y = -0.25r. Tile c of that row sits
            // at x = -0.43(r + c) and y = 0.25(c - r); for example row 2, column 3 lands at
            // (-2.15, 0.25).
            tileY = tileX;

            for (int col = 0; col < mapX; col++)
            {
                PlaceTile("0", x, tileY, worldStart, row, col);
                x = x - (TileSizeX);
                tileY = tileY + (TileSizeY);
            }
            tileX = tileX - (TileSizeY);
        }

        // Ground and BuildingsRoot are moved together so tile positions and building positions
        // stay in the same local frame.
        Ground.transform.localPosition = new Vector3(45f, -2.1f, 0);
        BuildingsRoot.transform.localPosition = new Vector3(45f, -2.1f, 0);

        // Tile codes are read as two two-digit pairs. The first call blocks first-pair values 39
        // to 49 against second-pair values 27 to 35, and only the second call adds castle
        // overlays.
        SetHurdles(3927, 11, 9, false);
        SetHurdles(2328, 9, 8, true);
        SetHurdles(927, 7, 10, false);
        // This only marks the area as unplaceable for trees, so SetWildTrees leaves it bare while
        // buildings can still go there.
        SetAreaForWildTrees(2025, 15, 14);

        // PlayerPrefs.GetInt returns 0 for a missing key, so trees are scattered only on a first
        // run. The flag is written before the delayed call, so the next start skips it even if
        // trees were never saved.
        if (PlayerPrefs.GetInt("SetWildTrees") == 0)
        {
            PlayerPrefs.SetInt("SetWildTrees", 1);
            Invoke("SetWildTrees", 1);
        }
        // Loading is deferred by 0.01 s through Invoke rather than done inline.
        Invoke("WithDelay", 0.01f);
    }
    public void WithDelay()
    {
        // Loading restores the saved values first, so the XP bar is then drawn from the loaded XP.
        // Outside the tutorial, the construction button's first child is hidden.
        Singleton<DataControl>.Instance.LoadGame();
        SetXpBar(CurrentXP);
        if (!Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
            constructionButton.transform.GetChild(0).gameObject.SetActive(false);
    }
    //Setting some Area Blocked
    public void SetHurdles(int startRange, int xLimit, int yLimit, bool isCastleTile)
    {
        // Codes form a grid: each column starts at range and counts yLimit codes upward, and the
        // next column adds 100. For 3927 with limits 11 and 9, the first column is 3927 to 3935
        // and the last starts at 4927.
        int range = startRange;
        int row = 0;
        int col = 0;
        while (col < xLimit)
        {
            int tileCode = range;
            while (row < yLimit)
            {
                string tileCodeText;
                // The zero padding tests range, not tileCode, so "0927" splits into 09 and 27
                // while 1027 needs none. Every code must come out as exactly four digits.
                if (range < 1000)
                    tileCodeText = "0" + tileCode.ToString();
                else
                    tileCodeText = tileCode.ToString();
                int index = 0;
                for (int i = 0; i < tileCodeText.Length; i += 2)
                {
                    int.TryParse(tileCodeText.Substring(i, 2), out parsedCoord);
                    tileCoords[index] = parsedCoord;
                    // The first pass stores the first pair and skips ahead; the work happens on
                    // the second pass, once both coordinates are known. The tile touched is
                    // TileIndex[second pair, first pair], so 3927 reaches TileIndex[27, 39].
                    if (index++ == 0)
                        continue;
                    if (isCastleTile)
                    {
                        Debug.Log("Pakro Isko: " + gameObject.name);
                        // The overlay is added only when the tile has no children yet, so running
                        // this twice does not stack overlays.
                        if (TileIndex[tileCoords[1], tileCoords[0]].transform.childCount == 0)
                        {
                            GameObject obj = Instantiate(tilePrefabs[1]);
                            obj.transform.SetParent(TileIndex[tileCoords[1], tileCoords[0]].transform);
                            obj.transform.localPosition = Vector2.zero;
                        }
                    }
                    // A blocked tile loses its collider and is marked reserved and not empty. The
                    // space check then rejects it through IsEmpty, and SetWildTrees skips it
                    // through isReserved.
                    TileIndex[tileCoords[1], tileCoords[0]].GetComponent<PolygonCollider2D>().enabled = false;
                    TileIndex[tileCoords[1], tileCoords[0]].GetComponent<TileScript>().isReserved = true;
                    TileIndex[tileCoords[1], tileCoords[0]].GetComponent<TileScript>().IsEmpty = false;
                }
                tileCode += 1;
                row += 1;
            }
            row = 0;
            col += 1;
            // Moving to the next column adds 100, which advances the first pair by one.
            range += 100;
        }
    }
    /// <summary>
    /// Walks the same code layout as SetHurdles. For 2025 with limits 15 and 14 it covers first
    /// pairs 20 to 34 and second pairs 25 to 38, setting only cantPlacable on those tiles.
    /// </summary>
    public void SetAreaForWildTrees(int startRange, int xLimit, int yLimit)
    {
        int range = startRange;
        int row = 0;
        int col = 0;
        while (col < xLimit)
        {
            int tileCode = range;
            while (row < yLimit)
            {
                string tileCodeText;
                if (range < 1000)
                    tileCodeText = "0" + tileCode.ToString();
                else
                    tileCodeText = tileCode.ToString();
                int index = 0;
                for (int i = 0; i < tileCodeText.Length; i += 2)
                {
                    int.TryParse(tileCodeText.Substring(i, 2), out parsedCoord);
                    tileCoords[index] = parsedCoord;
                    if (index++ == 0)
                        continue;
                    TileIndex[tileCoords[1], tileCoords[0]].GetComponent<TileScript>().cantPlacable = true;
                }
                tileCode += 1;
                row += 1;
            }
            row = 0;
            col += 1;
            range += 100;
        }
    }

    public void SetWildTrees()
    {
        // Numbers the trees so each created object gets a distinct name.
        int wildPosInstaniateCount = 0;
        for (int row = 0; row < MapY; row++)
        {
            for (int col = 0; col < MapX; col++)
            {
                // Tiles that are reserved, by hurdles or an earlier tree, or marked cantPlacable
                // are skipped.
                if (!TileIndex[col, row].GetComponent<TileScript>().isReserved && !TileIndex[col, row].GetComponent<TileScript>().cantPlacable)
                {
                    // Random.Range with int bounds excludes the upper one, so values run from 0 to
                    // 10. Only 0 and 1 plant a tree, about 2 tiles in 11, and the same value picks
                    // the prefab, so 1 plants wildTrees[1].
                    int random = UnityEngine.Random.Range(0, 11);
                    if (random < 2)
                    {
                        GameObject treeObj = Instantiate(wildTrees[random].gameObject);
                        treeObj.transform.SetParent(TreesRoot.transform);
                        treeObj.name = "wildTree" + wildPosInstaniateCount;
                        wildPosInstaniateCount++;
                        treeObj.transform.localPosition = TileIndex[col, row].transform.localPosition;
                        treeObj.transform.localRotation = Quaternion.identity;
                        // The tree and its fourth child take the tile's order from OrderSprites so
                        // they overlap neighbours correctly.
                        treeObj.transform.GetComponent<SpriteRenderer>().sortingOrder = OrderSprites[col, row];
                        treeObj.transform.GetChild(3).GetComponent<SpriteRenderer>().sortingOrder = OrderSprites[col, row];
                        // Tree and tile point at each other. ResetTile later frees a tree by its
                        // baseTiles[0].
                        treeObj.transform.GetComponent<Building>().baseTiles.Add(TileIndex[col, row]);
                        TileIndex[col, row].occupiedBy = treeObj;
                        TileIndex[col, row].GetComponent<TileScript>().IsEmpty = false;
                        TileIndex[col, row].GetComponent<TileScript>().isReserved = true;
                    }
                }
            }
        }
        // The tree layout is saved once, after all tiles are visited.
        Singleton<TreeManager>.Instance.SaveGame();
    }
    #region World Stuff
    /// <summary>
    /// Fills TempTiles and OrderList with the footprint of tempBuildingObject anchored at ts and
    /// sets canBuild. It also moves, sorts and tints the preview. The type picks the parent root
    /// (50 for TreesRoot) and whether construction sprites are sorted; -1 skips that step.
    /// </summary>
    public void CheckForSpaceAvailibility(TileScript ts, int type)
    {
        TempTiles.Clear();
        OrderList.Clear();
        i = ts.GridIndex.indexX;
        j = ts.GridIndex.indexY;
        // A negative column index on the tile makes the whole call do nothing, leaving the lists
        // empty and canBuild unchanged.
        if (i > -1)
        {
            canBuild = true;
            _TileScript = ts;
            // With no preview, only canBuild and the anchor tile are recorded.
            if (tempBuildingObject == null)
                return;
            Building building = tempBuildingObject.GetComponent<Building>();

            float x = ts.GridPosition.X;
            // Both loops run BlockSize times along their axis. For a 2 by 2 block anchored at
            // indexX 5 and indexY 7, TempTiles gets TileIndex[7,5], [8,5], [7,6] and [8,6]. The
            // anchor is always first, so OrderList[0] is its order.
            while (x < ts.GridPosition.X + (building.BlockSize.x * TileSizeX))
            {
                float y = ts.GridPosition.Y;
                while (y < ts.GridPosition.Y + (building.BlockSize.y * TileSizeY))
                {
                    // A footprint cell past the map's upper edge makes the spot unbuildable but is
                    // not added. With MapX 60, a width-2 block anchored at indexX 59 fails here.
                    if (i < MapX && j < MapY)
                    {
                        TempTiles.Add(TileIndex[j, i]);
                        OrderList.Add(OrderSprites[j, i]);
                        if (!(TileIndex[j, i].IsEmpty))
                        {
                            canBuild = false;
                        }
                    }
                    else
                    {
                        canBuild = false;
                    }
                    y += TileSizeY;
                    j += 1;
                }
                j = ts.GridIndex.indexY;
                x += TileSizeX;
                i += 1;
            }
            // PickTower creates the preview inactive, so it first shows up here.
            tempBuildingObject.SetActive(true);
            Debug.Log("tempBuildingObject : " + tempBuildingObject.name);
            UIInfo info = getUIComponent(tempBuildingObject);
            if (info == null)
                Debug.Log("NTYLLL");
            info.building = building;
            if (type == 50)
                tempBuildingObject.transform.SetParent(TreesRoot.transform);
            else
                tempBuildingObject.transform.SetParent(BuildingsRoot.transform);
            // The preview hovers 0.1 above the tile. The drop code places it without that offset,
            // and flipped objects add their PositionAfterFlip.
            if (tempBuildingObject.GetComponent<SpriteRenderer>().flipX)
                tempBuildingObject.transform.localPosition = (Vector2)_TileScript.transform.localPosition + tempBuildingObject.GetComponent<Building>().PositionAfterFlip + new Vector2(0f, 0.1f);
            else
                tempBuildingObject.transform.localPosition = new Vector2(_TileScript.transform.localPosition.x, _TileScript.transform.localPosition.y + 0.1f);
            // The whole preview, including its second child, takes the anchor tile's sorting
            // order.
            tempBuildingObject.GetComponent<SpriteRenderer>().sortingOrder = OrderList[0];
            tempBuildingObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0];
            int categoryType = tempBuildingObject.GetComponent<Building>().CategoryType;

            // For construction visuals, child 0 goes one order behind and the rest one in front.
            // Types above 2 also have a third construction child and the decomposed sprites to
            // sort.
            if (categoryType == 1 && type != 2 && type != 30 && type > 0 && type <= 6)
            {
                building.uiInfo.ConstructionGO.GetComponent<SpriteRenderer>().sortingOrder = OrderList[0];
                building.uiInfo.ConstructionGO.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0] - 1;
                building.uiInfo.ConstructionGO.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0] + 1;
                if (type > 2)
                {
                    building.uiInfo.ConstructionGO.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0] + 1;
                    building.uiInfo.DecomposedGO.GetComponent<SpriteRenderer>().sortingOrder = OrderList[0];
                    building.uiInfo.DecomposedGO.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0] - 1;
                    building.uiInfo.DecomposedGO.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0] + 1;
                    building.uiInfo.DecomposedGO.transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0] + 1;
                }
            }
            if (type == 50)
                tempBuildingObject.transform.GetChild(3).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0];
            if (tempBuildingObject.GetComponent<Building>().IsFarming)
            {
                tempBuildingObject.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0];
            }
            // The first child's sprites are the footprint markers. They are sorted here and tinted
            // white or red below to show canBuild.
            for (int i = 0; i < tempBuildingObject.transform.GetChild(0).childCount; i++)
            {
                tempBuildingObject.transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0];
            }
            if (canBuild)
            {
                if (placingExistingBuilding)
                    selectedBuildingObject.GetComponent<SpriteRenderer>().color = Color.white;
                for (int i = 0; i < tempBuildingObject.transform.GetChild(0).childCount; i++)
                {
                    tempBuildingObject.transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().color = Color.white;
                }
            }
            else
            {
                if (placingExistingBuilding)
                    selectedBuildingObject.GetComponent<SpriteRenderer>().color = Color.red;
                for (int i = 0; i < tempBuildingObject.transform.GetChild(0).childCount; i++)
                {
                    tempBuildingObject.transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().color = Color.red;
                }
            }
        }
    }

    /// <summary>
    /// tileType is parsed as an index into tilePrefabs, so it must be numeric and in range.
    /// </summary>
    private void PlaceTile(string tileType, float x, float y, Vector3 worldStart, int colCount, int rowCount)
    {
        int tileIndex = int.Parse(tileType);
        TileScript tile = Instantiate(tilePrefabs[tileIndex]).GetComponent<TileScript>();
        tile.transform.SetParent(Ground.transform);
        // The tile gets its position as both a Point and a Vector3, and a grid Index built from
        // (row, col) in that order.
        tile.Setup(new Point(x, y), new Vector3(x, y, 0), new Index(colCount, rowCount));
    }
    #endregion

    #region Buildings / Decoration / Plantation
    /// <summary>
    /// Picking up an existing building: it becomes the preview that the space check moves around.
    /// </summary>
    public void SelectBuildingObject(Building bo)
    {
        buildingSelectedForPickUp = true;
        tempBuildingObject = bo.gameObject;
        // Selecting the same building again keeps the state as it is. Otherwise the previous
        // selection's red tint is cleared first.
        if (selectedBuildingObject == bo)
        {
            return;
        }
        if (selectedBuildingObject)
        {
            selectedBuildingObject.GetComponent<SpriteRenderer>().color = Color.white;
        }
        selectedBuildingObject = bo;
        _GameState = GameState.Building;
    }
    public void SelectBuildingOnShortClick(Building bo)
    {
        // Unlike a pick-up, a short click leaves _GameState alone. It shows the building's second
        // child and re-enables its collider.
        selectedBuildingObject = bo;
        if (selectedBuildingObject)
        {
            selectedBuildingObject.GetComponent<SpriteRenderer>().color = Color.white;
            selectedBuildingObject.transform.GetChild(1).gameObject.SetActive(true);
            prevBuildingObject = selectedBuildingObject;
            prevBuildingObject.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    public void DeleteBuildingObject(bool isDelete)
    {
        // With false, the building goes to storage instead of being destroyed outright. A type-29
        // building lowers the farm count. Category 1 adds its happiness reward while other
        // categories subtract theirs; with true, this step is skipped.
        if (!isDelete)
        {
            if (selectedBuildingObject.BuildingType == 29)
                FarmPlaneCount--;
            Singleton<Storage>.Instance.AddItemsToStorageList(selectedBuildingObject.gameObject);
            Debug.Log("HapinessReward : " + selectedBuildingObject.uiInfo.building.HapinessReward);
            if (selectedBuildingObject.CategoryType == 1)
                Singleton<LevelManager>.Instance.AddHappiness(selectedBuildingObject.uiInfo.building.HapinessReward, selectedBuildingObject.CategoryType);
            else
                Singleton<LevelManager>.Instance.SubstractHappiness(selectedBuildingObject.uiInfo.building.HapinessReward, selectedBuildingObject.CategoryType);
        }
        // Walking backwards lets each tile be removed from baseTiles without shifting the indexes
        // still to visit. Each freed tile gets its collider back and loses its occupant.
        for (int i = selectedBuildingObject.baseTiles.Count - 1; i >= 0; i -= 1)
        {
            selectedBuildingObject.baseTiles[i].IsEmpty = true;
            selectedBuildingObject.baseTiles[i].isReserved = false;
            selectedBuildingObject.baseTiles[i].GetComponent<PolygonCollider2D>().enabled = true;
            selectedBuildingObject.baseTiles[i].occupiedBy = null;
            selectedBuildingObject.baseTiles.RemoveAt(i);
        }
        // Destroy only takes effect at the end of the frame, so the save is delayed by 0.1 s until
        // the object is gone.
        Destroy(selectedBuildingObject.gameObject);
        selectedBuildingObject = null;
        TempTiles.Clear();
        OrderList.Clear();
        buildingSelectedForPickUp = false;
        resetBuildingTiles = false;
        _GameState = GameState.None;
        _BuildingStatus = BuildingStatus.CanPick;
        shortClick = false;
        longClick = false;
        deleteObjectPanel.SetActive(false);
        GameUIEnable();
        // Every UI flag is reset and camera panning is restored, so the next tap starts from a
        // clean state.
        Singleton<CameraController>.Instance.camPanningUse = true;
        Invoke("SaveGame", 0.1f);
        Singleton<SoundController>.Instance.TapSound();
    }
    /// <summary>
    /// Toggles flipX on the selected building and its second child. Unflipping puts it back on
    /// baseTiles[0] with child 0 at its origin. Flipping moves it by PositionAfterFlip and child 0
    /// to TileSpacePositionAfterFlip. Needs at least one base tile.
    /// </summary>
    public void RotateBuildingObject(bool isFromXml)
    {
        if (selectedBuildingObject == null)
        {
            Debug.Log("DeleteBuildingObject is NULL");
            return;
        }
        if (selectedBuildingObject.GetComponent<SpriteRenderer>().flipX)
        {
            selectedBuildingObject.GetComponent<SpriteRenderer>().flipX = false;
            selectedBuildingObject.transform.GetChild(1).GetComponent<SpriteRenderer>().flipX = false;

            selectedBuildingObject.transform.localPosition = selectedBuildingObject.baseTiles[0].transform.localPosition;
            selectedBuildingObject.transform.GetChild(0).localPosition = Vector2.zero;
            BoxCollider2D col = selectedBuildingObject.GetComponent<BoxCollider2D>();
            // When restoring from saved data, the tween range and collider offset are left as they
            // are. A manual rotation mirrors them by negating x.
            if (isFromXml)
            {
                selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().from.x = selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().from.x;
                selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().to.x = selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().to.x;
                col.offset = new Vector2(col.offset.x, col.offset.y);
            }
            else
            {
                selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().from.x = selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().from.x * -1;
                selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().to.x = selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().to.x * -1;
                col.offset = new Vector2(col.offset.x * -1, col.offset.y);
            }
        }
        else
        {
            // A flip always mirrors the tween's x range and the collider offset, whatever
            // isFromXml is.
            selectedBuildingObject.GetComponent<SpriteRenderer>().flipX = true;
            selectedBuildingObject.transform.GetChild(1).GetComponent<SpriteRenderer>().flipX = true;
            selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().from.x = selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().from.x * -1;
            selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().to.x = selectedBuildingObject.transform.GetChild(1).GetComponent<TweenPosition>().to.x * -1;

            selectedBuildingObject.transform.localPosition = new Vector3(selectedBuildingObject.baseTiles[0].transform.localPosition.x + selectedBuildingObject.PositionAfterFlip.x, selectedBuildingObject.baseTiles[0].transform.localPosition.y + selectedBuildingObject.PositionAfterFlip.y, 0);
            selectedBuildingObject.transform.GetChild(0).localPosition = new Vector3(selectedBuildingObject.TileSpacePositionAfterFlip.x, selectedBuildingObject.TileSpacePositionAfterFlip.y, 0);
            BoxCollider2D col = selectedBuildingObject.GetComponent<BoxCollider2D>();
            col.offset = new Vector2(col.offset.x * -1, col.offset.y);
        }
        Singleton<DataControl>.Instance.SaveGame();
        Singleton<SoundController>.Instance.TapSound();
    }
    /// <summary>
    /// Opening any panel hides the construction button, the bottom-right buttons and the objective
    /// button's image; PanelDisable brings them back.
    /// </summary>
    public void PanelEnable(GameObject obj)
    {
        Debug.Log("Panel enable");
        obj.SetActive(true);
        GameUIDisable();
    }
    public void PanelDisable(GameObject obj)
    {
        Debug.Log("OYYYYEEE 2");
        obj.SetActive(false);
        GameUIEnable();
    }
    public void ResetSelection()
    {
        for (int i = 0; i < TempTiles.Count; i += 1)
        {
            // Only tiles that were never claimed are marked empty again, so a footprint
            // overlapping a placed building does not free that building's tiles.
            if (!TempTiles[i].isReserved)
            {
                TempTiles[i].IsEmpty = true;
            }
        }
        i = -1;
        j = -1;
        TempTiles.Clear();
        OrderList.Clear();
        canBuild = false;
    }
    /// <summary>
    /// The first time a picked-up building moves, its own tiles are freed so the space check does
    /// not count the building as blocking itself. It is then re-checked at its current anchor with
    /// type -1. Its marker and second child are shown on every call.
    /// </summary>
    public void ResettingPositionWhenMovingInGrid()
    {
        if (!resetBuildingTiles)
        {
            resetBuildingTiles = true;
            for (int i = 0; i < tempBuildingObject.GetComponent<Building>().baseTiles.Count; i++)
            {
                tempBuildingObject.GetComponent<Building>().baseTiles[i].GetComponent<TileScript>().occupiedBy = null;
                tempBuildingObject.GetComponent<Building>().baseTiles[i].GetComponent<TileScript>().IsEmpty = true;
                tempBuildingObject.GetComponent<Building>().baseTiles[i].GetComponent<TileScript>().isReserved = false;
                tempBuildingObject.GetComponent<Building>().baseTiles[i].GetComponent<PolygonCollider2D>().enabled = true;
            }
            CheckForSpaceAvailibility(tempBuildingObject.GetComponent<Building>().baseTiles[0].GetComponent<TileScript>(), -1);
        }
        tempBuildingObject.transform.GetChild(0).gameObject.SetActive(true);
        tempBuildingObject.transform.GetChild(1).gameObject.SetActive(true);
    }
    /// <summary>
    /// Frees only baseTiles[0], so it fits single-tile objects such as wild trees. The tree storage
    /// is saved 0.1 s later, once the deferred Destroy has happened.
    /// </summary>
    public void ResetTile(Building b)
    {
        Debug.Log("BASE : " + b.baseTiles[0].name);
        b.baseTiles[0].IsEmpty = true;
        b.baseTiles[0].isReserved = false;
        b.baseTiles[0].occupiedBy = null;
        b.baseTiles[0].GetComponent<PolygonCollider2D>().enabled = true;
        b.baseTiles.RemoveAt(0);
        Destroy(b.gameObject);
        Singleton<LevelManager>.Instance.shortClick = false;
        Invoke("SaveTreeStorage", 0.1f);
    }
    public void SaveTreeStorage()
    {
        Debug.Log("SAVE");
        Singleton<TreeManager>.Instance.SaveGame();
    }
    /// <summary>
    /// Acts only while a new shop item is being positioned. If the last check passed, a fresh copy
    /// of ClickedBtn.TowerPrefab is placed at the anchor tile. The preview is discarded through
    /// ExitBuildObject whether or not placement happened.
    /// </summary>
    public void PlaceBuildingOnGrid()
    {
        Debug.Log("Event : " + EventSystem.current.IsPointerOverGameObject());
        if (_GameState == GameState.PlaceBuilding)
        {
            GameObject buildingObj = null;
            if (canBuild)
            {
                _GameState = GameState.None;
                placingExistingBuilding = true;
                objectPicked = false;
                buildingObj = Instantiate(ClickedBtn.TowerPrefab);
                buildingObj.name = "placedBuilding";
                buildingObj.transform.SetParent(BuildingsRoot.transform);
                buildingObj.transform.localPosition = _TileScript.transform.localPosition;
                // The placed copy hides its marker child and second child and enables its collider
                // so it can be tapped.
                buildingObj.transform.GetChild(0).gameObject.SetActive(false);
                buildingObj.transform.GetChild(1).gameObject.SetActive(false);
                buildingObj.GetComponent<BoxCollider2D>().enabled = true;
                buildingObj.GetComponent<SpriteRenderer>().sortingOrder = OrderList[0];
                buildingObj.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0];
                if (buildingObj.GetComponent<Building>().IsFarming)
                    buildingObj.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = OrderList[0];

                // During the tutorial the construction button is locked and the new building's
                // TutorialHint sprite is shown.
                if (Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
                {
                    constructionButton.GetComponent<Button>().interactable = false;
                    buildingObj.transform.Find("TutorialHint").GetComponent<SpriteRenderer>().enabled = true;
                }

                Building building = buildingObj.GetComponent<Building>();
                if (building.CategoryType == 1)
                {
                    // Category-1 buildings other than types 2, 29 and 30 start under construction.
                    // The finished sprite is hidden, the construction sprites are shown and the
                    // timer starts full. It is later overwritten from ClickedBtn.TimeRequired.
                    if (building.BuildingType != 2 && building.BuildingType != 29 && building.BuildingType != 30)
                    {
                        building.GetComponent<SpriteRenderer>().enabled = false;
                        building.InUpgrade = true;
                        building.UpgradeTimeLeft = building.UpgradeTimeTotal;
                        if (building.BuildingType == 0 || building.BuildingType == 1)
                            building.transform.Find("UIBuilding").GetChild(1).GetChild(1).gameObject.SetActive(true);
                        int order = building.GetComponent<SpriteRenderer>().sortingOrder;

                        GameObject g = building.uiInfo.ConstructionGO;
                        GameObject d = building.uiInfo.DecomposedGO;
                        g.SetActive(true);
                        g.GetComponent<SpriteRenderer>().sortingOrder = order;
                        g.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = order - 1;
                        g.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = order + 1;

                        if (building.BuildingType > 2)
                        {
                            g.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                            d.GetComponent<SpriteRenderer>().sortingOrder = order;
                            d.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = order - 1;
                            d.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                            d.transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                        }

                        building.uiInfo.ProgressBar.SetActive(true);

                        // An active objective counts the building only if it asks for this
                        // building type. When no objective is valid, the coming-soon popup opens
                        // instead.
                        if (Singleton<ObjectivesManager>.Instance.CheckForObjectiveNoValidity())
                        {
                            if (Singleton<ObjectivesManager>.Instance.goals[Singleton<ObjectivesManager>.Instance.ObjectiveNo]._objectType == ObjectivesManager.ObjectivesInEachGoal.ObjectType.Building && Singleton<ObjectivesManager>.Instance.goals[Singleton<ObjectivesManager>.Instance.ObjectiveNo].buildingType == building.BuildingType)
                            {
                                Debug.Log("BuildingType " + Singleton<ObjectivesManager>.Instance.goals[Singleton<ObjectivesManager>.Instance.ObjectiveNo].buildingType);
                                Singleton<ObjectivesManager>.Instance.CurrentObjectiveCount += Singleton<ObjectivesManager>.Instance.goals[Singleton<ObjectivesManager>.Instance.ObjectiveNo].increamenter;
                                Singleton<ObjectivesManager>.Instance.CheckObjectiveComplition();
                            }
                        }
                        else
                        {
                            Singleton<ObjectivesManager>.Instance.ObjectivesComingSoonPopupEnable();
                        }

                    }
                    else if (building.BuildingType == 29)
                    {
                        // Type 29 skips construction and only raises the farm plot count, which
                        // DeleteBuildingObject lowers again.
                        FarmPlaneCount++;
                    }
                }

                if (TempTiles.Count <= 0)
                {
                    Debug.Log("Nill");
                }
                // Claims every footprint tile for the new building: each is marked occupied and
                // reserved, loses its collider and is recorded in baseTiles.
                for (int i = 0; i < TempTiles.Count; i += 1)
                {
                    TempTiles[i].IsEmpty = false;
                    TempTiles[i].isReserved = true;
                    TempTiles[i].occupiedBy = buildingObj;
                    Debug.Log("Polygon False");
                    TempTiles[i].GetComponent<PolygonCollider2D>().enabled = false;
                    building.baseTiles.Add(TempTiles[i]);
                }
                TempTiles.Clear();
                OrderList.Clear();
                // Coins are not deducted here; BuyTower does that.
                building.PlaceItemCost = ClickedBtn.CoinsRequired;
                building.UpgradeTimeTotal = ClickedBtn.TimeRequired;
                building.UpgradeTimeLeft = ClickedBtn.TimeRequired;
                building.BuildingName = ClickedBtn.BuildingName;
                building.CoinGenQuantity = ClickedBtn.CoinsGen;
                building.XpReward = ClickedBtn.XpRewardFirstTime;
                building.HapinessReward = ClickedBtn.HappinessReward;

                UIInfo uiInfo = buildingObj.transform.Find("UIBuilding").GetComponent<UIInfo>();
                uiInfo.building = building;
                if (uiInfo == null)
                    Debug.Log("NUTLA");
                if (uiInfo.building == null)
                    Debug.Log("NUTLA BUILDING");

                Debug.Log("UI k pita ji : " + uiInfo.transform.parent.name);
                // The reward animation code depends on category: 1 for category 1, and 14 for
                // categories 2 and 3.
                if (building.CategoryType == 1)
                {
                    Singleton<RewardAnimation>.Instance.EnableRewardAnimation(uiInfo, 1);
                }
                else if (building.CategoryType == 2 || building.CategoryType == 3)
                {
                    Singleton<RewardAnimation>.Instance.EnableRewardAnimation(uiInfo, 14);
                }
            }
            ExitBuildObject();
            Singleton<SoundController>.Instance.TapSound();
        }
    }
    public void CancelPlacement()
    {
        // Ignored during the tutorial, so the player cannot back out of the guided placement.
        if (!Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
        {
            ClickedBtn = null;
            buildObjectNumber = 0;
            Destroy(tempBuildingObject);
            objectPicked = false;
            _GameState = GameState.None;
            _BuildingStatus = BuildingStatus.CanPick;
            GameUIEnable();
            PlaceBuildingPanelDisable();
            Singleton<CameraController>.Instance.camPanningUse = true;
            Singleton<SoundController>.Instance.TapSound();
        }
    }
    /// <summary>
    /// Acts only in GameState.None. If the last check passed, the building moves to the new anchor
    /// and claims those tiles. Otherwise it returns to its old base tiles. The game is saved either
    /// way.
    /// </summary>
    public void DropBuildingObject(int buildingType)
    {
        if (_GameState == GameState.None)
        {
            GameUIEnable();
            if (selectedBuildingObject)
            {
                selectedBuildingObject.GetComponent<SpriteRenderer>().color = Color.white;
            }
            if (canBuild)
            {
                if (tempBuildingObject == null)
                    Debug.Log("NUUUUULLLLAAAA");
                tempBuildingObject.transform.GetChild(0).gameObject.SetActive(false);
                tempBuildingObject.transform.GetChild(1).gameObject.SetActive(false);
                tempBuildingObject.GetComponent<BoxCollider2D>().enabled = true;
                if (tempBuildingObject.GetComponent<SpriteRenderer>().flipX)
                    tempBuildingObject.transform.localPosition = (Vector2)_TileScript.transform.localPosition + tempBuildingObject.GetComponent<Building>().PositionAfterFlip;
                else
                    tempBuildingObject.transform.localPosition = new Vector2(_TileScript.transform.localPosition.x, _TileScript.transform.localPosition.y);
                tempBuildingObject.GetComponent<Building>().baseTiles.Clear();
                // A type-50 object claims only the anchor tile, whatever the size of the
                // footprint.
                int iteratorCount = buildingType == 50 ? 1 : TempTiles.Count;
                for (int i = 0; i < iteratorCount; i++)
                {
                    TempTiles[i].IsEmpty = false;
                    TempTiles[i].isReserved = true;
                    TempTiles[i].GetComponent<PolygonCollider2D>().enabled = false;
                    TempTiles[i].occupiedBy = tempBuildingObject;
                    tempBuildingObject.GetComponent<Building>().baseTiles.Add(TempTiles[i]);
                }
                TempTiles.Clear();
                OrderList.Clear();
                buildingSelectedForPickUp = false;
                resetBuildingTiles = false;
                _GameState = GameState.None;
                _BuildingStatus = BuildingStatus.CanPick;
            }
            else
            {
                // Failed drop: the old tiles, freed when the move began, are reserved again.
                // Objects other than type 50 are moved back to baseTiles[0] and take that tile's
                // sort value.
                Debug.Log("tempBuildingObject :" + tempBuildingObject.name);
                if (tempBuildingObject.GetComponent<Building>().BuildingType != 50)
                {

                    if (tempBuildingObject.GetComponent<SpriteRenderer>().flipX)
                        tempBuildingObject.transform.localPosition = (Vector2)tempBuildingObject.GetComponent<Building>().baseTiles[0].transform.localPosition + tempBuildingObject.GetComponent<Building>().PositionAfterFlip;
                    else
                        tempBuildingObject.transform.localPosition = tempBuildingObject.GetComponent<Building>().baseTiles[0].transform.localPosition;
                    tempBuildingObject.GetComponent<SpriteRenderer>().sortingOrder = tempBuildingObject.GetComponent<Building>().baseTiles[0].GetComponent<TileScript>().Sort;
                    tempBuildingObject.GetComponent<Building>().Sort = tempBuildingObject.GetComponent<Building>().baseTiles[0].GetComponent<TileScript>().Sort;

                }
                tempBuildingObject.transform.GetChild(0).gameObject.SetActive(false);
                tempBuildingObject.transform.GetChild(1).gameObject.SetActive(false);
                tempBuildingObject.GetComponent<BoxCollider2D>().enabled = true;
                for (int i = 0; i < tempBuildingObject.GetComponent<Building>().baseTiles.Count; i++)
                {
                    tempBuildingObject.GetComponent<Building>().baseTiles[i].IsEmpty = false;
                    tempBuildingObject.GetComponent<Building>().baseTiles[i].isReserved = true;
                    tempBuildingObject.GetComponent<Building>().baseTiles[i].GetComponent<PolygonCollider2D>().enabled = false;
                }

                TempTiles.Clear();
                OrderList.Clear();
                buildingSelectedForPickUp = false;
                resetBuildingTiles = false;
                _GameState = GameState.None;
                _BuildingStatus = BuildingStatus.CanPick;
            }
            Singleton<DataControl>.Instance.SaveGame();
        }
    }
    public void PlaceBuildingPanelEnable()
    {
        // During the tutorial the cancel button is locked and the tap-to-place hint is hidden.
        placingObjectPanel.SetActive(true);
        if (Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
        {
            CancelPlacementButton.interactable = false;
            TapToPlaceText.GetComponent<ScalePingPong>().CancelPingPong();
            TapToPlaceText.gameObject.SetActive(false);
        }
    }
    public void PlaceBuildingPanelDisable()
    {
        placingObjectPanel.SetActive(false);
    }
    public void GameUIEnable()
    {
        constructionButton.SetActive(true);
        rightBottomButtons.SetActive(true);
        objectiveButton.GetComponent<Image>().enabled = true;

    }
    public void GameUIDisable()
    {
        constructionButton.SetActive(false);
        rightBottomButtons.SetActive(false);
        objectiveButton.GetComponent<Image>().enabled = false;

    }
    public void PlaceBuildingFromDeletePanel(GameObject obj)
    {
        shortClick = false;
        // Closes a building's panel and restores its tappable state. Its coins icon comes back
        // only if coins are waiting.
        if (selectedBuildingObject.IsCoinsReady)
            selectedBuildingObject.uiInfo.coinsGO.SetActive(true);
        selectedBuildingObject.GetComponent<BoxCollider2D>().enabled = true;
        selectedBuildingObject.transform.GetChild(1).gameObject.SetActive(false);
        _BuildingStatus = BuildingStatus.CanPick;
        Singleton<CameraController>.Instance.camPanningUse = true;
        PanelDisable(obj.gameObject);
        Singleton<SoundController>.Instance.TapSound();
    }

    //Buildings Panel
    public void CategoryClick(int tag)
    {
        // Tag 0, 1 or 2 shows the buildings, decoration or plantation tab. The clicked button
        // becomes non-interactive and the other two interactive. During the tutorial only the tap
        // sound plays.
        if (!Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
        {
            CategoryButtons[tag].interactable = false;
            if (tag == 0)
            {
                CategoryButtons[1].interactable = true;
                CategoryButtons[2].interactable = true;
                buildingsPanel.SetActive(true);
                decorationPanel.SetActive(false);
                plantationPanel.SetActive(false);
            }
            else if (tag == 1)
            {
                CategoryButtons[0].interactable = true;
                CategoryButtons[2].interactable = true;
                buildingsPanel.SetActive(false);
                decorationPanel.SetActive(true);
                plantationPanel.SetActive(false);
            }
            else if (tag == 2)
            {
                CategoryButtons[0].interactable = true;
                CategoryButtons[1].interactable = true;
                buildingsPanel.SetActive(false);
                decorationPanel.SetActive(false);
                plantationPanel.SetActive(true);
            }
        }
        Singleton<SoundController>.Instance.TapSound();
    }
    public void SelectBuilding(GameObject gObj)
    {
        if (Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
        {
            constructionButton.transform.GetChild(0).gameObject.SetActive(false);
        }
        // Camera panning is locked while the shop is open; PickTower and CloseBuildingPopup unlock
        // it.
        Singleton<CameraController>.Instance.camPanningUse = false;
        placingExistingBuilding = false;
        _BuildingStatus = BuildingStatus.CantPick;
        GameUIDisable();
        selectionPanel.SetActive(true);
        Singleton<SoundController>.Instance.TapSound();

    }
    public void CloseBuildingPopup()
    {
        if (!Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
        {
            placingExistingBuilding = true;
            _BuildingStatus = BuildingStatus.CanPick;
            selectionPanel.SetActive(false);
            GameUIEnable();
            Singleton<CameraController>.Instance.camPanningUse = true;
            Singleton<SoundController>.Instance.TapSound();
        }
    }
    public void PickTower(TowerBtn towerBtn)
    {
        if (Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
        {
            TapToPlaceText.GetComponent<TweenScale>().enabled = true;
            Singleton<SoundController>.Instance.TapSound();
        }
        // The preview is created only if the player can afford the item, but nothing is charged
        // yet. A short balance leaves the shop open, apart from the tutorial's hint tween and
        // sound.
        if (Coins >= towerBtn.CoinsRequired)
        {
            ClickedBtn = towerBtn;
            buildObjectNumber = towerBtn.TagNo;
            // The preview stays inactive until the first space check positions and shows it.
            tempBuildingObject = Instantiate(buildingObjects[buildObjectNumber]);
            tempBuildingObject.SetActive(false);
            objectPicked = true;
            Singleton<Hover>.Instance.Activate(towerBtn.Sprite);
            _GameState = GameState.PlaceBuilding;
            _BuildingStatus = BuildingStatus.CanPick;
            selectionPanel.SetActive(false);
            GameUIDisable();
            Singleton<CameraController>.Instance.camPanningUse = true;
            Singleton<SoundController>.Instance.TapSound();
        }
    }
    #endregion

    #region Storage
    public void StorageClicked()
    {
        // Outside the tutorial this opens storage and blocks picking. The tap sound plays in every
        // case.
        if (!Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
        {
            placingExistingBuilding = false;
            _BuildingStatus = BuildingStatus.CantPick;
            GameUIDisable();
            storagePanel.SetActive(true);
        }
        Singleton<SoundController>.Instance.TapSound();
    }
    public void StorageClosed()
    {
        placingExistingBuilding = true;
        _BuildingStatus = BuildingStatus.CanPick;
        storagePanel.SetActive(false);
        GameUIEnable();
        Singleton<SoundController>.Instance.TapSound();
    }
    public void StorageCategoryClick(int tag)
    {
        // Same tab logic as CategoryClick but for storage panels, and it is not blocked during the
        // tutorial.
        StorageCategoryButtons[tag].interactable = false;
        if (tag == 0)
        {
            StorageCategoryButtons[1].interactable = true;
            StorageCategoryButtons[2].interactable = true;
            buildingsStoragePanel.SetActive(true);
            decorationStoragePanel.SetActive(false);
            plantationStoragePanel.SetActive(false);
        }
        else if (tag == 1)
        {
            StorageCategoryButtons[0].interactable = true;
            StorageCategoryButtons[2].interactable = true;
            buildingsStoragePanel.SetActive(false);
            decorationStoragePanel.SetActive(true);
            plantationStoragePanel.SetActive(false);
        }
        else if (tag == 2)
        {
            StorageCategoryButtons[0].interactable = true;
            StorageCategoryButtons[1].interactable = true;
            buildingsStoragePanel.SetActive(false);
            decorationStoragePanel.SetActive(false);
            plantationStoragePanel.SetActive(true);
        }
        Singleton<SoundController>.Instance.TapSound();
    }
    #endregion

    #region Loaders
    //Building Status Loader
    public void LoadBuildingStatus(GameObject g, int bType)
    {
        // Rebuilds a loaded building's visuals from its saved flags. Any remaining upgrade time
        // shows the progress bar. For category 1, types 0 and 1 restore upgrade sprites and coin
        // state, while types 3 to 35 restore maintenance and decay sprites.
        Debug.Log("bType :" + bType);
        Building building = g.GetComponent<Building>();
        SpriteRenderer renderer = g.GetComponent<SpriteRenderer>();
        if (building.UpgradeTimeLeft > 0)
        {
            building.uiInfo.ProgressBar.SetActive(true);
        }
        if (building.CategoryType == 1)
        {
            if (bType == 0 || bType == 1)
            {
                if (building.UpgradeLevel == 1)
                {
                    if (building.uiInfo == null)
                        Debug.Log("NUUUUUUUULLLLLLLLLLLLLLLLLLLLLLLLLL");
                }
                else if (building.UpgradeLevel == 2)
                {
                    // Level-2 art is loaded from Resources with the type number appended to the
                    // stored path, for example upgradedImgPath followed by 1 for type 1.
                    building.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(building.upgradedImgPath + bType);
                    building.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(building.upgradedImgHintPath + bType);
                    building.uiInfo.ChangeUpgradeImage();
                }

                // Collectable coins show the coins icon. Otherwise a generation in progress shows
                // its timer text.
                if (building.CoinGenCompleted && building.IsCoinsReady)
                {
                    building.uiInfo.gameObject.SetActive(true);
                    building.uiInfo.coinsGO.SetActive(true);
                }
                else if (building.CoinGenInProgress)
                    building.uiInfo.IsShowCoinGenTimeText(true);
            }
            else if (bType > 2 && bType <= 35)
            {
                // Maintenance in progress shows the bar and the decomposed object with its first
                // child.
                if (building.InMaintenance)
                {
                    building.uiInfo.ProgressBar.SetActive(true);
                    building.uiInfo.DecomposedGO.SetActive(true);
                    building.uiInfo.DecomposedGO.transform.GetChild(0).gameObject.SetActive(true);
                }
                Debug.Log(building.name);
                Debug.Log("IsDecomposedCompletely : " + building.IsDecomposedCompletely);
                Debug.Log("IsDecomposedPartially : " + building.IsDecomposedPartially);
                // Fully decomposed, which needs both flags set, shows the upgraded sprite on the
                // decomposed object with both maintain and clean-up buttons. Partially decomposed
                // shows the partial sprite with only the maintain button. In both cases the
                // building's own renderer is hidden.
                if (building.IsDecomposedCompletely && building.IsDecomposedPartially)
                {
                    renderer.enabled = false;
                    building.uiInfo.DecomposedGO.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(building.upgradedImgPath + bType);
                    building.uiInfo.DecomposedGO.SetActive(true);
                    building.uiInfo.EnableMaintainButton();
                    building.uiInfo.EnableCleanUpButton();
                }
                else if (building.IsDecomposedPartially)
                {
                    renderer.enabled = false;
                    building.uiInfo.DecomposedGO.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(building.partiallyDecomposedImgPath + bType);
                    building.uiInfo.DecomposedGO.SetActive(true);
                    building.uiInfo.EnableMaintainButton();
                }
            }
        }
    }

    #endregion

    #region Farming Stuff
    public void SeedClick(string imgPath)
    {
        imgLoc = imgPath;
    }
    public void SeedTag(int tag)
    {
        // The crop data comes from whichever UI object the EventSystem currently has selected, so
        // this must be called from a button carrying a CropScript.
        cs = EventSystem.current.currentSelectedGameObject.GetComponent<CropScript>();
        if (Coins >= cs.Cost)
        {
            seedTag = tag;
            Debug.Log("ALLLAAAA : " + EventSystem.current.currentSelectedGameObject.name);
            // Affordability is checked but coins are not deducted here. The plot is set up a
            // moment later by CreateFarmPlane.
            Invoke("CreateFarmPlane", 0.001f);
        }
        Singleton<SoundController>.Instance.TapSound();
    }
    /// <summary>
    /// Copies the chosen crop's timing, rewards and costs onto the selected farm plot and shows its
    /// crop child at the "5" stage. It then closes the farming panel and starts growth. The tag is
    /// 1-based, so tag 2 loads seedsLocations[1] followed by "5".
    /// </summary>
    public void CreateFarmPlane()
    {
        Debug.Log("ALLLAAAA : " + EventSystem.current.currentSelectedGameObject.name);
        selectedBuildingObject.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(seedsLocations[seedTag - 1] + "5");
        selectedBuildingObject.SeedType = seedTag;
        selectedBuildingObject.CropId = cs.CropId;
        selectedBuildingObject.BuildingName = cs.Name;
        selectedBuildingObject.UpgradeTimeLeft = cs.Spend;
        selectedBuildingObject.UpgradeTimeTotal = cs.Spend;
        selectedBuildingObject.CutCropsRewardCoins = cs.EarnCoins;
        selectedBuildingObject.CutCropsRewardXp = cs.EarnsXp;
        selectedBuildingObject.SeedCropCost = cs.Cost;
        selectedBuildingObject.UpgradeLevel = 0;
        selectedBuildingObject.FarmPlaneDuration = cs.Spend;
        selectedBuildingObject.SpeedUpHarvestCost = cs.SpeedUpCost;
        selectedBuildingObject.uiInfo.cropImage.sprite = cs.CropImg;
        PlaceBuildingFromDeletePanel(farmingPanel);
        selectedBuildingObject.transform.GetChild(2).gameObject.SetActive(true);
        selectedBuildingObject.InUpgrade = true;
        selectedBuildingObject.uiInfo.ProgressBar.SetActive(true);
        Singleton<RewardAnimation>.Instance.EnableRewardAnimation(selectedBuildingObject.uiInfo, 13);
        _BuildingStatus = BuildingStatus.CanPick;
        // Planting a crop ends the tutorial: IsTutorial becomes true and the locked construction
        // and cancel buttons are released.
        if (Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
        {
            Singleton<LevelManager>.Instance.IsTutorial = true;
            Singleton<LevelManager>.Instance.constructionButton.GetComponent<Button>().interactable = true;
            Singleton<LevelManager>.Instance.CancelPlacementButton.interactable = true;
        }
        Debug.Log("Saved2");
        Singleton<DataControl>.Instance.SaveGame();
    }
    public void LoadFarmPlanes(GameObject g, int seedType)
    {
        Building building = g.GetComponent<Building>();

        // Seed type 0 means nothing is planted, so the plot is left as loaded.
        if (seedType != 0)
        {
            GameObject child = g.transform.GetChild(2).gameObject;
            Debug.Log("seedType :" + seedType + "->" + seedsLocations[seedType - 1] + "1");
            Debug.Log("UpgradeTimeLeft :" + building.UpgradeTimeLeft);
            child.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(seedsLocations[seedType - 1] + "1");
            building.uiInfo.cropImage.sprite = CropPopupSprites[building.CropId];

            if (building.UpgradeTimeLeft > 0)
            {
                building.uiInfo.ProgressBar.SetActive(true);
            }
            // The crop child is activated 0.1 s later by the Sort coroutine rather than at once.
            StartCoroutine(Sort(child));
        }
    }
    IEnumerator Sort(GameObject g)
    {
        yield return new WaitForSeconds(0.1f);
        g.SetActive(true);
    }
    #endregion

    public void OpenBuildingInfoPanel()
    {
        buildingInfoPanel.SetActive(true);
    }
    public void CloseBuildingInfoPanel()
    {
        // Closing the info panel also ends the short-click state and lets buildings be picked
        // again.
        shortClick = false;
        buildingInfoPanel.SetActive(false);
        Debug.Log("OYYYYEEE 6");
        GameUIEnable();
        _BuildingStatus = BuildingStatus.CanPick;
    }


    #region Getters/Setters

    public string ProfileName
    {
        get { return profileName; }
        set
        {
            profileName = value;
            profileNameText.text = value.ToString();
        }

    }
    public int LevelNo
    {
        get { return levelNo; }
        // When the new level is above MaxLevel, the stored level is forced to 25 and shown as "LV
        // 24 MAX"; otherwise it shows "LEVEL n".
        set
        {
            levelNo = value;
            Debug.Log("CheckForMaxLevel : " + CheckForMaxLevel());

            if (CheckForMaxLevel())
                levelNoText.text = "LEVEL " + value.ToString();
            else
            {
                levelNo = 25;
                levelNoText.text = "LV " + (levelNo - 1) + " MAX";
            }
        }
    }
    public int CurrentXP
    {
        get { return currentXp; }
        set
        {
            currentXp = value;

            Debug.Log("CheckForMaxLevel : " + CheckForMaxLevel());
            // Shows progress as "xp / target", with the target looked up by the current level.
            // Past the max level the text is blank.
            if (CheckForMaxLevel())
                expText.text = CurrentXP.ToString() + " / " + Constants.TARGET_FOR_EACH_LEVEL[Singleton<LevelManager>.Instance.LevelNo];
            else
                expText.text = string.Empty;
        }
    }
    public int Coins
    {
        get { return coins; }
        set
        {
            coins = value;
            currencyText.text = value.ToString();
        }
    }
    public int Gems
    {
        get { return gems; }
        set
        {
            gems = value;
            gemText.text = value.ToString();
        }
    }
    public int ChainsawCount
    {
        get { return chainsawCount; }
        set
        {
            chainsawCount = value;
        }
    }
    public int Happiness
    {
        get { return happiness; }
        // Every change also redraws the top-bar smiley.
        set
        {
            happiness = value;
            happinessText.text = "Happiness: " + value.ToString();
            SetTopBarSmiley();
        }
    }
    public int Production
    {
        get { return production; }
        set { production = value; }
    }

    #region Satisfactory Leevl
    public float SatisfactionLevel
    {
        get { return satisfactionLevel; }
        set { satisfactionLevel = value; }
    }
    /// <summary>
    /// Picks a face by threshold: below 0 uses face 0, 0 to 49 face 1, 50 to 149 face 2, and 150 or
    /// more face 3. For example, 75 shows SmileyFaces[2].
    /// </summary>
    public void SetSmileys(int happiness, Image img)
    {
        if (happiness < 0)
            img.sprite = SmileyFaces[0];
        else if (happiness >= 0 && happiness < 50)
            img.sprite = SmileyFaces[1];
        else if (happiness >= 50 && happiness < 150)
            img.sprite = SmileyFaces[2];
        else if (happiness >= 150)
            img.sprite = SmileyFaces[3];
    }
    public void SetTopBarSmiley()
    {
        SetSmileys(Happiness, overallHappinessTopBarImage);
    }
    #endregion

    #region Farming Stuff
    public int FarmPlaneCount
    {
        get { return farmPlaneCount; }
        set { farmPlaneCount = value; }
    }
    #endregion


    #region Happiness Totals
    public int BuildingTotalHappiness
    {
        get { return buildingTotalHappiness; }
        set { buildingTotalHappiness = value; }
    }
    public int DecorationTotalHappiness
    {
        get { return decorationTotalHappiness; }
        set { decorationTotalHappiness = value; }
    }
    public int PlantationTotalHappiness
    {
        get { return plantationTotalHappiness; }
        set { plantationTotalHappiness = value; }
    }
    #endregion

    #endregion


    #region XpBar Methods
    public void EnableLevelUpPopup()
    {
        LevelUpPopup.SetActive(true);
    }
    public void EnableObjectivesPanel()
    {
        if (!Singleton<LevelManager>.Instance.CheckIfInTutorialPhase())
        {
            if (Singleton<ObjectivesManager>.Instance.CheckForObjectiveNoValidity())
            {
                ObjectivesPanel.SetActive(true);
            }
            else
            {
                Singleton<ObjectivesManager>.Instance.ObjectivesComingSoonPopupEnable();
            }
        }
        Singleton<SoundController>.Instance.TapSound();
    }
    /// <summary>
    /// Satisfaction is the average UpgradeLevel of everything under BuildingsRoot, rounded. Levels
    /// 1, 2 and 2 average 1.67 and round to 2, giving SatisfactoryLevImg[1]. A rounded value of 0
    /// leaves the image unchanged.
    /// </summary>
    public void CheckSatisfactionLevel()
    {
        int childCount = BuildingsRoot.transform.childCount;
        int sum = 0;
        for (int i = 0; i < childCount; i++)
        {
            Building building = BuildingsRoot.transform.GetChild(i).GetComponent<Building>();
            sum += building.UpgradeLevel;
        }
        SatisfactionLevel = (float)sum / childCount;

        int satVal = Mathf.RoundToInt(SatisfactionLevel);

        if (satVal > 0)
            topBarSatisfactionImg.sprite = SatisfactoryLevImg[satVal - 1];
    }
    public void AddXP(int amount)
    {
        // The CurrentXP setter refreshes the text, and SetXpBar then handles fill and level-up.
        CurrentXP += amount;
        SetXpBar(CurrentXP);
    }

    public void SetXpBar(float value)
    {
        // Fill is XP over the current level's target. With 130 XP and a target of 100, the level
        // rises by one, 30 XP carries over and the fill becomes 30 over the new level's target. At
        // most one level is gained per call.
        if (CheckForMaxLevel())
        {
            int targetXp = Constants.TARGET_FOR_EACH_LEVEL[LevelNo];
            float fillValue = 0;
            if (CurrentXP < targetXp)
                fillValue = (float)CurrentXP / targetXp;
            if (CurrentXP >= targetXp)
            {
                int extraXp = CurrentXP - targetXp;
                LevelNo += 1;
                CurrentXP = extraXp;
                if (CheckForMaxLevel())
                    fillValue = (float)CurrentXP / Constants.TARGET_FOR_EACH_LEVEL[LevelNo];
                Debug.Log("fillValueLessGreater : " + fillValue);
                // The level-up popup opens only if the new level is still within MaxLevel.
                if (CheckForMaxLevel())
                    UnlockItems();
            }
            xpBar.fillAmount = fillValue;
            SetHappiness();
        }
        // The game is saved even when past the max level and nothing was redrawn.
        Singleton<DataControl>.Instance.SaveGame();
    }
    public void SetHappiness()
    {
        happinessText.text = "Happiness: " + Happiness;
    }
    public void UnlockItems()
    {
        Singleton<LevelManager>.Instance.EnableLevelUpPopup();
    }
    /// <summary>
    /// True while the level is at or below MaxLevel, meaning the level can still change.
    /// </summary>
    public bool CheckForMaxLevel()
    {
        if (levelNo <= MaxLevel)
        {
            return true;
        }
        return false;
    }
    #endregion

    private string[] ReadText()
    {
        TextAsset txtFile = Resources.Load("Level") as TextAsset;
        return txtFile.text.Replace(Environment.NewLine, string.Empty).Split('-');
    }
    private void HandleEscape()
    {
        if (Input.GetMouseButtonUp(0) && _GameState == GameState.PlaceBuilding)
        {
            Singleton<Hover>.Instance.Deactivate();
            selectionPanel.SetActive(false);
            Debug.Log("Enable2");
        }
    }
    private void DropBuilding()
    {
        if (Input.GetMouseButtonUp(0) && _GameState == GameState.Building)
        {
            Singleton<Hover>.Instance.Deactivate();
        }
    }


    #region UI Coins/Gems/Happiness
    public void BuyTower()
    {
        // The charge for the item being placed; nothing happens when the balance is short.
        if (Coins >= ClickedBtn.CoinsRequired)
        {
            SubstractCoins(ClickedBtn.CoinsRequired);
        }
    }

    public bool CheckIfInTutorialPhase()
    {
        return isTutorial == false ? true : false;
    }
    public bool CheckGemsAvailibility(int amount)
    {
        Debug.Log(Gems + "/" + amount);
        // A short gem balance also opens the gem purchase popup, unlike the coin and chainsaw
        // checks.
        if (Gems >= amount)
        {
            return true;
        }
        else
        {
            Singleton<PurchaseManager>.Instance.EnablePopup(GemsPurchasePopup);
            return false;
        }
    }
    public bool CheckCoinsAvailibility(int amount)
    {
        Debug.Log(Coins + "/" + amount);
        if (Coins >= amount)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool CheckChainsawAvailibility(int amount)
    {
        Debug.Log(ChainsawCount + "/" + amount);
        if (ChainsawCount >= amount)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void ChangeColorOnCurrencyAvailibility(int availible, int cost, Color32 color, Text textItem)
    {
        Debug.Log("availible :" + availible + "<-->cost :" + cost);
        // Red marks a price the player cannot afford; otherwise the caller's colour is restored.
        if (availible < cost)
        {
            Debug.Log("Red");
            textItem.color = Color.red;
        }
        else
        {
            textItem.color = color;
        }
    }

    public void AddCoins(int quantity)
    {
        Coins += quantity;
    }
    public void SubstractCoins(int quantity)
    {
        // Subtraction happens only when the full amount is available, so balances never go
        // negative here. A short balance changes nothing.
        if (CheckCoinsAvailibility(quantity))
            Coins -= quantity;
    }
    public void AddGems(int quantity)
    {
        Gems += quantity;
    }
    public void SubstractGems(int quantity)
    {
        if (CheckGemsAvailibility(quantity))
            Gems -= quantity;
    }
    public void AddChainsaw(int quantity)
    {
        ChainsawCount += quantity;
    }
    public void SubstractChainsaw(int quantity)
    {
        if (CheckChainsawAvailibility(quantity))
            ChainsawCount -= quantity;
    }

    public void AddHappiness(int quantity, int categoryType)
    {
        Happiness += quantity;
        // The same amount also goes into the running total for category 1, 2 or 3. Any other
        // category changes only the overall value.
        if (categoryType == 1)
        {
            BuildingTotalHappiness += quantity;
        }
        else if (categoryType == 2)
        {
            DecorationTotalHappiness += quantity;
        }
        else if (categoryType == 3)
        {
            PlantationTotalHappiness += quantity;
        }
    }
    public void SubstractHappiness(int quantity, int categoryType)
    {
        // Overall happiness is clamped at 0: 30 minus 50 gives 0, while the category total still
        // drops by the full 50.
        if (Happiness > quantity)
            Happiness -= quantity;
        else
            Happiness = 0;
        if (categoryType == 1)
        {
            BuildingTotalHappiness -= quantity;
        }
        else if (categoryType == 2)
        {
            DecorationTotalHappiness -= quantity;
        }
        else if (categoryType == 3)
        {
            PlantationTotalHappiness -= quantity;
        }
    }
    #endregion
    public void ExitBuildObject()
    {
        // Unclaimed footprint tiles are released first, then the preview is destroyed and the HUD
        // is restored. The save is delayed so it runs after the deferred Destroy.
        ResetSelection();
        _GameState = GameState.None;
        buildObjectNumber = -1;
        Destroy(tempBuildingObject);
        tempBuildingObject = null;
        Destroy(tempBuildingObject);
        PlaceBuildingPanelDisable();
        Debug.Log("OYYYYEEE 7");
        GameUIEnable();
        Invoke("SaveGame", 0.1f);
    }


    public void SaveGame()
    {
        Singleton<DataControl>.Instance.SaveGame();
        Debug.Log("Saved1");
    }


    /// <summary>
    /// Creates an object for restoring a saved layout: type 50 makes a random wild tree (Range(0,
    /// 2) gives 0 or 1), and any other type uses buildingObjects[type]. The result becomes the
    /// preview and the selection, so calls that follow, such as RotateBuildingObject, act on it.
    /// </summary>
    public Building BuildingAdd(int type, int level)
    {
        GameObject go;
        if (type == 50)
        {
            int randNum = UnityEngine.Random.Range(0, 2);
            go = Instantiate(Singleton<LevelManager>.Instance.wildTrees[randNum], Vector2.zero, Quaternion.identity);
        }
        else
        {
            go = Instantiate(Singleton<LevelManager>.Instance.buildingObjects[type], Vector2.zero, Quaternion.identity);
        }

        buildingHolder = go;
        tempBuildingObject = go;
        selectedBuildingObject = go.GetComponent<Building>();

        return go.GetComponent<Building>();
    }
    public bool IsPointerOverUIObject()
    {
        // Raycasts every EventSystem raycaster at the mouse position. Any hit, even a non-blocking
        // one, counts as being over UI.
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    public UIInfo getUIComponent(GameObject obj)
    {
        // Expects a child named "UIBuilding" carrying UIInfo.
        return obj.transform.Find("UIBuilding").GetComponent<UIInfo>();
    }

    public void HideAllPopups()
    {
        if (Singleton<LevelManager>.Instance.currentBuildingObj != null)
        {
            UIInfo info = Singleton<LevelManager>.Instance.currentBuildingObj.transform.parent.GetComponent<UIInfo>();
            Debug.Log("TAG :" + Singleton<LevelManager>.Instance.currentBuildingObj.tag);
            // The open panel's tag decides the close call: crop farm, construction, upgrade,
            // decompose or tree cut. Tree cut reuses the upgrade close with false. An unknown tag
            // closes nothing, but the reference is still cleared.
            if (Singleton<LevelManager>.Instance.currentBuildingObj.tag.Equals("CropFarmPanel"))
                info.CloseFarmPanel();
            else if (Singleton<LevelManager>.Instance.currentBuildingObj.tag.Equals("ConstructionPanel"))
                info.CloseConstructionPanel(true);
            else if (Singleton<LevelManager>.Instance.currentBuildingObj.tag.Equals("UpgradePanel"))
                info.CloseUpgradeInfoPanel(true);
            else if (Singleton<LevelManager>.Instance.currentBuildingObj.tag.Equals("DecomposePanel"))
                info.CloseDecomposePanel();
            else if (Singleton<LevelManager>.Instance.currentBuildingObj.tag.Equals("TreeCutPanel"))
                info.CloseUpgradeInfoPanel(false);
            Singleton<LevelManager>.Instance.currentBuildingObj = null;

        }
    }
}
