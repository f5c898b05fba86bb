/*
 * Drives the scrolling world map: the map root is moved so the focused cell sits at a fixed world
 * point, while a 3x3 grid of 12-cell blocks (5 units per cell, 60 per block) is recycled around
 * that point. Each frame, Update shifts whole block rows or columns when the view centre leaves
 * the middle block, then derives the centre cell from the root position and tells the cell manager
 * when it changes. A 0.2-second timer requests server data for blocks not yet requested, while
 * SetCenterPoint rebuilds everything for jumps. Registered commands handle jumps, scout mail,
 * attack effects and the back key.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;


//地图场景管理器
public class MapWorldScene :TimerComponent,ICmdReceiver
{
    [SerializeField]
    private MapUIScript uiScript = null;
    [SerializeField]
    private Camera gameCamera = null;
    [SerializeField]
    private MapBaseDistancePanel mapBaseDistancePanel = null;

    /// <summary>
    /// Indexed [row][column]: the row follows map Y and the column follows map X, since block
    /// [i][j] is placed at column j, row i. CheckMovePanel rotates rows and columns in place, so
    /// [1][1] stays the middle block.
    /// </summary>
    private MapMovePanel[][] panelArray;
    /// <summary>
    /// Fixed world point where the focused cell's centre is held; its y is used as world Z. It is
    /// the middle of the 180-unit grid.
    /// </summary>
    private Vector3 centerWorldPoint;
    public Vector3 CenterWorldPoint
    {
        get
        {
           return centerWorldPoint;
        }
    }

    private Vector3 screenCenterWorldPoint;
    public Vector3 ScreenCenterWorldPoint
    {
        get { return screenCenterWorldPoint; }
    }


    private GamePosition previousCenter;
    private GamePosition centerGP;
    private GamePosition LastGP;

    public GamePosition CenterGP
    {
        get { return centerGP; }
    }

    private Vector3 lastMapPosition;
    /// <summary>
    /// Set only in Start, so OnDestroy skips its cleanup when the object dies before Start has run.
    /// </summary>
    private bool isAwake = false;
    private static MapWorldScene sInstance;

    private int myPosX;
    private int myPosY;
    public int MyPosX { get { return myPosX; } }
    public int MyPosY { get { return myPosY; } }

    /// <summary>
    /// Lowest covered map coordinate, the start of block [0][0].
    /// </summary>
    public Vector2Int BegionPosition
    {
        get
        {
            return new Vector2Int(panelArray[0][0].StartPoint.X, panelArray[0][0].StartPoint.Y);
        }
    }

    /// <summary>
    /// Highest covered coordinate, the end of block [2][2]; with the start it spans 36x36 cells.
    /// </summary>
    public Vector2Int EndPosition
    {
        get
        {
            return new Vector2Int(panelArray[2][2].EndPoint.X, panelArray[2][2].EndPoint.Y);
        }
    }

    public static MapWorldScene Instance
    {
        get { return sInstance; }
    }


    void Awake()
    {
        sInstance = this;
        // Screen centre in integer pixels (odd sizes round down), projected at depth 0.
        screenCenterWorldPoint = gameCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        centerWorldPoint = new Vector3(90, 90, 0);
        lastMapPosition = transform.localPosition;
    }


    void Start()
    {
        Player.Instance.GuideCensusManager.SendCensus(101);
        isAwake = true;
        Init();
        Application.targetFrameRate = 60;
        // MapEventTime runs every 0.2 s to check for block data that still needs requesting.
        TimerManager.AddTimer(0.2f, MapEventTime);
        Heartbeat();
    }

    /// <summary>
    /// 发送地图循环为在线状态
    /// </summary>
    private void Heartbeat()
    {
        UpdateTime(60, delay =>
         {
             new NetMapHeartBeat().Exec();
         }, true);
    }


    void Init()
    {
        this.RegistCmd("Map_Net_ScoutMail", false);
        this.RegistCmd("Map_Net_GoToPosition", false);
        this.RegistCmd("Map_Net_GoToFight", false);
        this.RegistCmd("Player_UpdatePosition", false);
        this.RegistCmd("Map_Line_Complete", false);
        this.RegistCmd("Native_KeyDown_Back", false);
        MapConfig.Instance.LoadConfig();
        MapCollectManager.Instance.RquestData();
        MapBorderManager.Instance.Init();

        // Blocks first get block coordinates (j, i) only to set their land sprite; SetCenterPoint
        // below gives them their real positions.
        panelArray = new MapMovePanel[3][];
        for (int i = 0; i < 3; i++)
        {
            panelArray[i] = new MapMovePanel[3];
            for (int j = 0; j < 3; j++)
            {
                GameObject panel = (GameObject)ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/MapMovePanel.prefab", null, false);
                panel.transform.parent = transform;
                MapMovePanel mapPanel = panel.GetComponent<MapMovePanel>();
                panelArray[i][j] = mapPanel;
                mapPanel.InitPiecingLocation(j, i);
            }
        }

        if (Player.Instance.SetMgr.IsOpenMainMusic())
        {
            Core.AudioManager.Instance.PlayMusic("Audio/Map/MapBackGound.mp3", 0.1f);
        }


        // A pending jump target from MapManager takes precedence over the player's own position.
        if (MapManager.Instance.IsJunpPosition)
        {
            SetCenterPoint(MapManager.Instance.Vector);
            if (MapManager.Instance.IsHint_Npc)
            {
                CMDCenter.DispatchCmd("Hint_Npc", (int)MapManager.Instance.Vector.x, (int)MapManager.Instance.Vector.y);
            }
        }
        else
        {
            SetCenterPoint(new Vector2(Player.Instance.WorldX, Player.Instance.WorldY));
        }
    }


    void MapEventTime(float delay)
    {
        // Data is checked only when the map moved less than 80 units (16 cells) since the last
        // tick, so no request is sent while scrolling faster; the reference position is updated on
        // every tick regardless.
        Vector3 pos = transform.position;
        float offset = Vector3.Distance(pos, lastMapPosition);
        if (offset < 80)
        {
            CheckRequestData();

        }
        lastMapPosition = pos;
    }
  
    void CheckRequestData()
    {
        // Until the centre block is requested, one request covers all nine blocks; after that,
        // each edge row or column left unrequested by a recycle gets its own request, so several
        // can go out in one tick. Corner blocks are flagged together with their row or column.
        if (!panelArray[1][1].IsUpdateData)
        {
            RequestMapData(0);
        }
        else
        {
            if (!panelArray[2][1].IsUpdateData)
            {
                RequestMapData(1);
            }
            if (!panelArray[1][2].IsUpdateData)
            {
                RequestMapData(2);
            }
            if (!panelArray[0][1].IsUpdateData)
            {
                RequestMapData(3);
            }
            if (!panelArray[1][0].IsUpdateData)
            {
                RequestMapData(4);
            }
        }
    }

    void ResetCenter(Vector2 position)
    {
        // Puts cell (x, y)'s centre on centerWorldPoint: a cell centre sits at x*5+2.5 in map
        // space and 17.5*5+2.5 = 90. For x = 100 the root goes to -412.5, and 502.5 - 412.5 = 90.
        // This uses the unclamped position.
        Vector3 offset = new Vector3((0f - (position.x - 17.5f) * 5), 0, -(position.y - 17.5f) * 5);
        transform.position = offset;
        SingletonBehaviour<MapEventControl>.Instance.CheckMapPosition();
    }

    void ResetPanelPosition()
    {
        // Rounds the centre down to its block origin and starts one block lower-left of it, so the
        // centre block lands at [1][1]. For centre (100, 200): origin (96, 192), grid start (84,
        // 180), then blocks every 12 cells and 60 units.
        int x = centerGP.X - centerGP.X % 12;
        int y = centerGP.Y - centerGP.Y % 12;
        GamePosition defaultPoint = new GamePosition(x - 12, y - 12);
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                MapMovePanel panel = panelArray[i][j];
                int positionX = defaultPoint.X + 12 * j;
                int positionY = defaultPoint.Y + 12 * i;
                panel.transform.localPosition = new Vector3(positionX * 5, 0, positionY * 5);
                panel.SetStartPoint(positionX, positionY);
            }
        }
    }

    void Update()
    {
        CheckMovePanel();
        CellOutPut();   
    }
    

    public void SetCenterPoint(Vector2 position)
    {
        // Truncates toward zero, then clamps each axis to 0..599.
        GamePosition cp=new GamePosition((int)position.x, (int)position.y);
       
        if (cp.X < 0)
        {
            cp.X = 0;
        }
        else if (cp.X > 599)
        {
            cp.X = 599;
        }

        if (cp.Y < 0)
        {
            cp.Y = 0;
        }

        else if (cp.Y > 599)
        {
            cp.Y = 599;
        }

        centerGP = cp;
        // LastGP and previousCenter take copies, because CellOutPut changes centerGP in place
        // every frame.
        LastGP = cp.Copy();
        previousCenter = cp.Copy();
        ResetPanelPosition();
        ResetCenter(position);
        RequestMapData(0);
        CleanOutside();
        // Moving the timer's reference point keeps the jump from counting as movement, which would
        // otherwise skip the next data check.
        lastMapPosition = transform.position;
    }


    public void RefreshCurrent()
    {
        RequestMapData(0);
    }


    /// <summary>
    /// Direction 0 flags all nine blocks; 1 flags row 2 (high Y), 2 flags column 2 (high X), 3
    /// flags row 0 (low Y), and any other value flags column 0 (low X). Every request sends the
    /// centre block's start with the direction, with Y held at most 587 for 1, X at most 587 for 2,
    /// Y at least 12 for 3 and X at least 12 otherwise.
    /// </summary>
    void RequestMapData(byte direction)
    {
        GamePosition startPoint = panelArray[1][1].StartPoint;
        Vector2Int hitSize = Vector2Int.zero;
        Vector2Int offset = Vector2Int.zero;
        if (direction == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    panelArray[i][j].IsUpdateData = true;
                }
            }
        }
        else if (direction == 1)
        {
            for (int i = 0; i < 3; i++)
            {
                panelArray[2][i].IsUpdateData = true;
            }
            startPoint.Y = startPoint.Y > 587 ? 587 : startPoint.Y;
        }
        else if (direction == 2)
        {
            for (int i = 0; i < 3; i++)
            {
                panelArray[i][2].IsUpdateData = true;
            }
            startPoint.X = startPoint.X > 587 ? 587 : startPoint.X;
        }
        else if (direction == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                panelArray[0][i].IsUpdateData = true;
            }
            startPoint.Y = startPoint.Y < 12 ? 12 : startPoint.Y;
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                panelArray[i][0].IsUpdateData = true;
            }
            startPoint.X = startPoint.X < 12 ? 12 : startPoint.X;
        }
        new NetGetMapData(startPoint.X, startPoint.Y, direction).Exec();
    }


    void CheckMovePanel()
    {
        // View centre in the root's local x/z frame. With L as column 0's local x, the columns
        // span [L, L+60), [L+60, L+120) and from L+120.
        Vector3 center = new Vector3(centerWorldPoint.x, 0, centerWorldPoint.y);
        Vector3 offset = center - transform.position;
        // The centre entered the right column: column 0 moves 60 units past column 2, takes the
        // cells after column 2's end, is flagged for a new request and rotates to index 2. With L
        // = 0, a centre at x = 120 triggers this and the block moves to x = 180.
        if (offset.x - panelArray[0][0].transform.localPosition.x >= 120)
        {
            for (int i = 0; i < 3; i++)
            {

                panelArray[i][0].transform.localPosition =
                new Vector3(panelArray[i][2].transform.localPosition.x + 60, 0, panelArray[i][2].transform.localPosition.z);
                panelArray[i][0].SetStartPoint(panelArray[i][2].EndPoint.X + 1, panelArray[i][2].StartPoint.Y);
                panelArray[i][0].IsUpdateData = false;
                MapMovePanel temp = panelArray[i][0];
                for (int j = 1; j < 3; j++)
                {
                    panelArray[i][j - 1] = panelArray[i][j];
                }
                panelArray[i][2] = temp;
            }

        }
        // Mirror case: the right column starts 60 or more units ahead, so the centre is in the
        // left column or exactly on the middle column's left edge; column 2 moves 60 units before
        // column 0 and becomes index 0.
        if (panelArray[0][2].transform.localPosition.x - offset.x >= 60)
        {
            for (int i = 0; i < 3; i++)
            {
                panelArray[i][2].transform.localPosition =
              new Vector3(panelArray[i][0].transform.localPosition.x - 60, 0, panelArray[i][0].transform.localPosition.z);

                panelArray[i][2].SetEndPoint(panelArray[i][0].StartPoint.X - 1, panelArray[i][0].EndPoint.Y);
                panelArray[i][2].IsUpdateData = false;
                MapMovePanel temp = panelArray[i][2];
                for (int j = 1; j >= 0; j--)
                {
                    panelArray[i][j + 1] = panelArray[i][j];
                }
                panelArray[i][0] = temp;
            }
        }


        // Same two checks along Z, shifting rows. Each check moves at most one row or column per
        // frame, so a larger scroll is caught up over several frames.
        if (offset.z - panelArray[0][0].transform.localPosition.z >= 120)
        {
            for (int i = 0; i < 3; i++)
            {
                panelArray[0][i].transform.localPosition =
                new Vector3(panelArray[2][i].transform.localPosition.x, 0, panelArray[2][i].transform.localPosition.z + 60);
                panelArray[0][i].SetStartPoint(panelArray[2][i].StartPoint.X, panelArray[2][i].EndPoint.Y + 1);
                panelArray[0][i].IsUpdateData = false;
                MapMovePanel temp = panelArray[0][i];
                for (int j = 1; j < 3; j++)
                {
                    panelArray[j - 1][i] = panelArray[j][i];
                }
                panelArray[2][i] = temp;
            }

        }

        if (panelArray[2][0].transform.localPosition.z - offset.z >= 60)
        {
            for (int i = 0; i < 3; i++)
            {

                panelArray[2][i].transform.localPosition =
                 new Vector3(panelArray[0][i].transform.localPosition.x, 0, panelArray[0][i].transform.localPosition.z - 60);
                panelArray[2][i].SetEndPoint(panelArray[0][i].EndPoint.X, panelArray[0][i].StartPoint.Y - 1);
                panelArray[2][i].IsUpdateData = false;
                MapMovePanel temp = panelArray[2][i];
                for (int j = 1; j >= 0; j--)
                {
                    panelArray[j + 1][i] = panelArray[j][i];
                }
                panelArray[0][i] = temp;
            }

        }

    }



    /// <summary>
    /// Inverts ResetCenter to find the centre cell: 90 - (-412.5) = 502.5, and floor(502.5 / 5) =
    /// 100. The player's cell centre is passed to the distance panel in world units.
    /// </summary>
    void CellOutPut()
    {
        float x = centerWorldPoint.x - transform.localPosition.x;
        float y = centerWorldPoint.y - transform.localPosition.z;

        float xx = Player.Instance.WorldX * 5 + 2.5f;
        float yy = Player.Instance.WorldY * 5 + 2.5f;
        int positionX = Mathf.FloorToInt(x / 5);
        int positionY = Mathf.FloorToInt(y / 5);
        myPosX = positionX;
        myPosY = positionY;

        mapBaseDistancePanel.UpdatePosition(xx, yy);
        uiScript.SetPosition(positionX, positionY);


        centerGP.SetPoint(positionX, positionY);
        // The cell refresh runs only when the centre cell changes, not on every frame.
        if (!centerGP.IsEqual(LastGP))
        {
            LastGP = centerGP.Copy();
            CleanOutside();
        }
    }


    void CleanOutside()
    {
        MapCellManager.Instance.UpdateCell(new Vector2Int(centerGP.X, centerGP.Y));
    }


    public bool IsInTheScene(int x, int y)
    {
        // Inclusive bounds of the whole 3x3 grid.
        GamePosition startPoint = panelArray[0][0].StartPoint;
        GamePosition endPoint = panelArray[2][2].EndPoint;
        if ((x >= startPoint.X && x <= endPoint.X && y >= startPoint.Y && y <= endPoint.Y))
        {
            return true;
        }
        return false;
    }


    public void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "Map_Net_ScoutMail":
                // Expects the scout mail first, then two mail objects that are passed to the
                // window unchanged.
                ScoutMail scoutMail = args[0] as ScoutMail;
                object personArmyMail = args[1];
                object buildArmyMail = args[2];
                UIManager.Instance.ShowWindow(WINDOW_DEF.ScoutMailWindow, scoutMail, personArmyMail, buildArmyMail);
                break;
            case "Map_Net_GoToPosition":
                GamePosition jumpPoint = args[0] as GamePosition;
                SetCenterPoint(new Vector2(jumpPoint.X, jumpPoint.Y));
                MapDataCell centerCell = MapCellManager.Instance.GetCellByPosition(jumpPoint.X,jumpPoint.Y);
                if (centerCell != null)
                {
                    centerCell.FocusEffect();
                }
                break;
            case "Player_UpdatePosition":
                SetCenterPoint(new Vector2(Player.Instance.WorldX, Player.Instance.WorldY));
                break;
            case "Map_Line_Complete":
                // The coordinates must arrive as boxed int values for these casts to succeed.
                int px = (int)args[0];
                int py = (int)args[1];
                MapDataCell cell = MapCellManager.Instance.GetCellByPosition(px,py);
                if (cell != null)
                {
                    cell.UnderAttackEffectSwitch(true);
                }
                break;
            case "Native_KeyDown_Back":
                // The back key leaves the map only when no UI window is open.
                if (UIManager.Instance.GetWindowCount() <= 0)
                {
                    MapManager.Instance.GoToMainScene();
                }
                break;
        }
    }



    protected override void OnDestroy()
    {
        // All teardown, the base call included, runs only if Start ran.
        if (isAwake)
        {
            base.OnDestroy();
            this.UnRegistAllCmd();
            MapConfig.Instance.OnDestroy();
            TimerManager.Remove(MapEventTime);
            MapManager.Instance.Clear();
            new NetMapOutScene().Exec();
            CloudLoadResourcesManager.Instance.ReleaseResources();
        }
    }
}
