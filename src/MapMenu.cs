/*
 * Builds and runs a floor map menu that lays out room and hallway rectangles on a grid inside a
 * bordered panel and highlights one node as the current selection. Init must run first: it fills
 * the text button names, calls CreateMap, restores the previously marked node and records the
 * chosen room index. CreateMap reuses rectangles already stored in the room and hallway lists, and
 * it skips a rebuild when a map for the same floor already exists and no new map is requested.
 * SelectMenu moves the highlight between nodes, and InRayCast turns a hovered node's ID into the
 * menu index. Room icons come from GetMapIconImgName, based on the room's event state and the
 * tower theme.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// This is the Map that shows where the player is at and where the player has been to.
/// </summary>
[System.Serializable]
public class MapMenu : Menu {

	/// <summary>
	/// Init adds one text button name per member, giving "Room1" to "Room3", whatever the number of
	/// rooms on the floor.
	/// </summary>
	public enum MapMenuItems
    {
        Room1,
        Room2,
        Room3
    }

	#region Events
    public delegate void OnPressEvent ();
    public event OnPressEvent menuItemEvent;
    public delegate void OnHoverEvent();
    public event OnHoverEvent menuHoverEvent;

    /// <summary>
    /// The null check raises the event only when it has subscribers, so a press with no listener
    /// does nothing.
    /// </summary>
    protected void OnPressMenuItem ()
    {
        if (menuItemEvent != null) {
            menuItemEvent();
        }
    }

    protected void OnHoverMenuItem ()
    {
        if (menuHoverEvent != null) {
            menuHoverEvent();
        }
    }
	#endregion
    //size of the map nodes
    public const float ROOM_NODE_SIZE = 78.0f;
    /// <summary>
    /// A hallway is a quarter of a room's side: 78 / 4 = 19.5, so horizontal hallways are 78 x 19.5
    /// and vertical ones are 19.5 x 78.
    /// </summary>
    public const float HALLWAY_NODE_SIZE = 19.5f;
    public const float HALLWAY_LENGTH_SIZE = 78.0f;
    public const float ROOM_STROKE_SIZE = 2.0f;
    public const float HALLWAY_STROKE_SIZE = 2.0f;
    /// <summary>
    /// Grid pitch for rooms and hallways is ONE_ROOM_LENGTH + HALLWAY_LENGTH = 164, so the room in
    /// column 2, row 1 sits at local (328, 164).
    /// </summary>
    public const float HALLWAY_LENGTH = 82.0f;
    public const float ONE_ROOM_LENGTH = 82.0f;
    public const float MAP_CONTAINER_PADDING = 20.0f;
    /// <summary>
    /// The hallway loop alternates runs of these lengths: 3 horizontal hallways joining a row of
    /// four rooms, then 4 vertical hallways joining that row to the next.
    /// </summary>
    public const int VERT_HALLWAY_PER_ROW = 3;
    public const int HORZ_HALLWAY_PER_ROW = 4;
    /// <summary>
    /// With padding added, CreateMap makes the panel 594 x 594.
    /// </summary>
    public const float SIZE_OF_MAP_CONTAINER = 574.0f;
    /// <summary>
    /// CreateMap uses this for three border sides; the fourth border component is ten times larger.
    /// </summary>
    private const float THEME_BORDER_SIZE = Menu.BORDER_LEFT;

    /// <summary>
    /// Index i holds the node for room i + 1, which RefreshRoomMapIcon relies on when it indexes
    /// with roomNumber - 1. Entries persist and are reused on rebuilds.
    /// </summary>
    [SerializeField]
    private List<MIRINORRectWithStroke> _roomNodes = new List<MIRINORRectWithStroke>();
    public List<MIRINORRectWithStroke> RoomNodeRects {get{return _roomNodes;}}

    /// <summary>
    /// Holds up to 24 hallway nodes, reused by index across rebuilds.
    /// </summary>
    [SerializeField]
    private List<MIRINORRectWithStroke> _hallwayNodes = new List<MIRINORRectWithStroke>();
    public List<MIRINORRectWithStroke> HallwayNodeRects {get{return _hallwayNodes;}}

	/// <summary>
	/// Node that SelectMenu last uncovered and recolored; SelectMenu restores it before moving on.
	/// </summary>
	[SerializeField]
	private MIRINORRectWithStroke _currentNode;
	public MIRINORRectWithStroke currentNode{ get{return _currentNode;}}

    /// <summary>
    /// Room node at the index passed to the last Init. The next Init re-covers it and reverts its
    /// border. While it is null, RefreshRoomMapIcon does nothing.
    /// </summary>
    private MIRINORRectWithStroke _initNode;

    [SerializeField]
    private WSGTextMesh _mapHeadingTM;
    /// <summary>
    /// Creates the text mesh on first access, so callers can use the property without setting it
    /// up.
    /// </summary>
    public WSGTextMesh MapHeadingTM {get{
    	if(_mapHeadingTM == null)
    	{
    		_mapHeadingTM = WSGSpriteManager.CreateTextMesh();
    	}
    	return _mapHeadingTM;
    }}

    /// <summary>
    /// -1 means no floor has been built yet. Together with mapAlreadyCreated, it decides whether
    /// CreateMap rebuilds.
    /// </summary>
    [SerializeField]
    private int _floorNumber = -1;

    [SerializeField]
    private bool mapAlreadyCreated = false;

    private MIRINORRectWithStroke _mapMenuRect;

    /// <summary>
    /// Returns 0 without a tower controller. In read-only mode it asks for the player's current
    /// destination kind, room or hallway; otherwise it always asks for rooms.
    /// </summary>
    public override int LastIndex
    {
    	get{
    		if(DemonRebellion.Instance.TowerController == null)
    		{
    			return 0;
    		}
    		if(_menuMode == MenuMode.READ_ONLY)
    		{
    			return DemonRebellion.Instance.TowerController.GetLastIndex(DemonRebellion.Instance.PlayerTowerDestination);

    		}
    		return DemonRebellion.Instance.TowerController.GetLastIndex(TowerDestination.ROOM);
    	}
    }

    /// <summary>
    /// Created once and parented under the panel's content area; every room and hallway node hangs
    /// from it.
    /// </summary>
    private Transform _mapContainer;

    public void Init(MenuMode menuMode, int mapIndex)
    {
    	_menuMode = menuMode;
        // Clearing first keeps repeated Init calls from stacking duplicate button names.
        ClearTextLists();
        for(int i = 0; i < WSGUtility.GetEnumLength(typeof(MapMenuItems)); i++)
        {
        	textButtonNames.Add(((MapMenuItems)i).ToString());
        }

        name = "Map Menu";

        // The map must be built before indexing RoomNodeRects, because the first call is what
        // fills that list.
        CreateMap();
        // Re-covers and un-highlights the node marked by the previous Init before it is replaced.
        if(_initNode != null)
        {
        	_initNode.SetCoverVisible(true);
        	_initNode.RevertBorderColor();
        }
        MenuIndex = mapIndex;
        // mapIndex must be a valid index into RoomNodeRects; otherwise the list access throws.
        _initNode = RoomNodeRects[mapIndex];
    }
    
    protected void CreateMap()
    {
        string headingStr = string.Empty;
        if(DemonRebellion.Instance.TowerLevelTheme != LevelTheme.CASTLE)
        {
        	headingStr = "TOWER OF INCARNATION F" + DemonRebellion.Instance.FloorNumber;
        }
        else
        {
        	headingStr = "PANDEMONIUM CASTLE F" + DemonRebellion.Instance.FloorNumber;
        }

        // When the map for this floor already exists and MakeNewMap is not set, only the heading
        // is refreshed. Node icons stay as they are, and RefreshRoomMapIcon updates them one at a
        // time.
        if(mapAlreadyCreated && _floorNumber == DemonRebellion.Instance.FloorNumber && !DemonRebellion.Instance.MakeNewMap)
        {
        	MapHeadingTM.Init(headingStr, DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_HEADING_FONT_SIZE, false), "MyraidPro_Bolddata","PopupUI",2,DemonRebellionStatic.MENU_HEADING_COLOR,DemonRebellionStatic.GAMEOBJECT_UI_LAYER,TextAnchor.UpperLeft);
        	return;
        }

        _floorNumber = DemonRebellion.Instance.FloorNumber;
        mapAlreadyCreated = true;
        // Clearing the flag here makes the next call on the same floor take the early-return path.
        DemonRebellion.Instance.MakeNewMap = false;

        if(_mapMenuRect == null)
        {
        	_mapMenuRect = MIRINORRectWithStroke.CreateMIRINORRectWithStroke();
        }

        MapHeadingTM.Init(headingStr, DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_HEADING_FONT_SIZE, false), "MyraidPro_Bolddata","PopupUI",2,DemonRebellionStatic.MENU_HEADING_COLOR,DemonRebellionStatic.GAMEOBJECT_UI_LAYER,TextAnchor.UpperLeft);

        Vector2 menuRectSize = new Vector2(SIZE_OF_MAP_CONTAINER + MAP_CONTAINER_PADDING, SIZE_OF_MAP_CONTAINER + MAP_CONTAINER_PADDING);

        _mapMenuRect.MyTransform.parent = MenuContainerTransform;
        // Shifts the panel right by the menu's left border width plus 10 when a menu rect exists,
        // else places it at 0.
        float leftSideOfMenu = _menuRect == null ? 0 : MenuRect.BorderDimensions.x + 10f;
        _mapMenuRect.MyTransform.localPosition = new Vector3(leftSideOfMenu, 0,0);
        _mapMenuRect.name = "Menu";
        _mapMenuRect.Init("GUI01_whitesquare","PopupUI",0, DemonRebellionStatic.THEME_INNER_COLOR, 
                        DemonRebellionStatic.THEME_MAIN_COLOR, menuRectSize, Vector4.one, new Vector4(THEME_BORDER_SIZE,
                        THEME_BORDER_SIZE,THEME_BORDER_SIZE,THEME_BORDER_SIZE*10), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.UpperLeft);

        // Parenting to the border sprite keeps the heading in the border strip, indented by the
        // left border width.
        MapHeadingTM.MyTransform.parent = _mapMenuRect.borderAreaSlicedSprite.MyTransform;
        MapHeadingTM.MyTransform.localPosition = new Vector3(_mapMenuRect.BorderLeft, 0,0);

        if(_mapContainer == null)
        {
        	_mapContainer = new GameObject("Level Nodes").transform;
        }
        _mapContainer.parent = _mapMenuRect.contentAreaSlicedSprite.MyTransform;

        Vector2 roomNodeSize = new Vector2(MapMenu.ROOM_NODE_SIZE,MapMenu.ROOM_NODE_SIZE);
        float yDifference = 0,xDifference = 0;
        int startingNumber = DemonRebellion.Instance.TowerController.floor.startingRoomNumber;
        int endingNumber = DemonRebellion.Instance.TowerController.floor.bossRoomNumber;
        for(int i = 0 ; i < DemonRebellion.Instance.TowerController.currentFloorRooms.Count; i++)
        {
        	RoomNode thisRoom = DemonRebellion.Instance.TowerController.currentFloorRooms[i];
        	// Starts a new row every four rooms, so the grid is four wide: i = 4 goes to column 0,
        	// row 1, and i = 7 to column 3, row 1.
        	if(i != 0 && i % 4 == 0)
        	{
        		xDifference = 0;
        		yDifference += 1;
        	}
        	
        	string iconName = GetMapIconImgName(thisRoom);

            MIRINORRectWithStroke roomNode;

            // A rect is created and positioned only when the list has no entry at i. Reused rects
            // keep the position set when they were first created.
            if(RoomNodeRects.Count -1 < i)
            {
            	roomNode = MIRINORRectWithStroke.CreateMIRINORRectWithStroke();
            	roomNode.MyTransform.parent = _mapContainer;
            	roomNode.MyTransform.localPosition = new Vector3((MapMenu.ONE_ROOM_LENGTH + MapMenu.HALLWAY_LENGTH) * xDifference,(MapMenu.ONE_ROOM_LENGTH + MapMenu.HALLWAY_LENGTH) * yDifference, 0);
            	RoomNodeRects.Add(roomNode);
            }
            else
            {
            	roomNode = RoomNodeRects[i];
            }

            // With an icon name the node is drawn from that sprite; otherwise it is a plain
            // inactive square of room size.
            if(!string.IsNullOrEmpty(iconName))
            {
            	roomNode.Init(iconName, "GUI01_whitesquare","PopupUI", 2, 
                    		DemonRebellionStatic.MAPNODE_BORDER_COLOR,  new Vector4(MapMenu.ROOM_STROKE_SIZE,
                    		MapMenu.ROOM_STROKE_SIZE,MapMenu.ROOM_STROKE_SIZE,MapMenu.ROOM_STROKE_SIZE), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.MiddleCenter);
            }
            else
            {
            	roomNode.Init("GUI01_whitesquare","PopupUI", 2, DemonRebellionStatic.MAPNODE_INACTIVE_COLOR, 
                            DemonRebellionStatic.MAPNODE_BORDER_COLOR, roomNodeSize, Vector4.one, new Vector4(MapMenu.ROOM_STROKE_SIZE,
                            MapMenu.ROOM_STROKE_SIZE,MapMenu.ROOM_STROKE_SIZE,MapMenu.ROOM_STROKE_SIZE), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.MiddleCenter);
            }

            // Every node gets a cover; SelectMenu hides it on the selected node and shows it again
            // when the selection moves.
            roomNode.CreateCover("GUI01_whitesquare", DemonRebellionStatic.MAPNODE_COVER_COLOR, roomNodeSize, Vector4.one, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.MiddleCenter);

            roomNode.name = "Room " + (i+1);
            // The ID is zero-based and matches the list index, so InRayCast can copy it straight
            // into MenuIndex.
            roomNode.SetID("Room" + (i+1), i);
            roomNode.IsButton = true;            
            xDifference += 1;
        }

        Vector2 horizontalHallwayNodeSize = new Vector2(MapMenu.ROOM_NODE_SIZE, MapMenu.HALLWAY_NODE_SIZE);
        Vector2 verticalHallwayNodeSize = new Vector2(MapMenu.HALLWAY_NODE_SIZE, MapMenu.ROOM_NODE_SIZE);
        Vector2 hallwayNodeSize = horizontalHallwayNodeSize;
        xDifference = 0;
        yDifference = 0;

        int makeVerticalHallway = VERT_HALLWAY_PER_ROW;
        // Runs of 3, 4, 3, 4, 3, 4, 3 add up to 24: four rows of three horizontal hallways and
        // three rows of four vertical ones.
        for(int i = 0 ; i < 24 ; i++)
        {
        	// After a full run, the column resets and the run type flips. The row advances only
        	// after a vertical run: at i = 7, xDifference is 4, so yDifference becomes 1 and a
        	// horizontal run begins.
        	if(xDifference != 0 && xDifference % makeVerticalHallway == 0)
        	{
        		xDifference = 0;
        		if(makeVerticalHallway == HORZ_HALLWAY_PER_ROW)
        		{
        			yDifference += 1;	// only when new row of hallways are created
        		}
        		makeVerticalHallway = makeVerticalHallway == HORZ_HALLWAY_PER_ROW ? VERT_HALLWAY_PER_ROW : HORZ_HALLWAY_PER_ROW;
        		hallwayNodeSize = makeVerticalHallway == VERT_HALLWAY_PER_ROW ? horizontalHallwayNodeSize : verticalHallwayNodeSize;
        	}
        	MIRINORRectWithStroke hallwayNode;
        	if(HallwayNodeRects.Count -1 < i)
            {
            	hallwayNode = MIRINORRectWithStroke.CreateMIRINORRectWithStroke();
            	hallwayNode.MyTransform.parent = _mapContainer;
            	HallwayNodeRects.Add(hallwayNode);
            }
            else
            {
            	hallwayNode = HallwayNodeRects[i];
            }

        	hallwayNode.name = "Hallway " + (i+1);
            hallwayNode.Init("GUI01_whitesquare","PopupUI", 2,  DemonRebellionStatic.MAPNODE_INACTIVE_COLOR, 
                        DemonRebellionStatic.MAPNODE_BORDER_COLOR, hallwayNodeSize, Vector4.one, new Vector4(MapMenu.HALLWAY_STROKE_SIZE,
                         MapMenu.HALLWAY_STROKE_SIZE,MapMenu.HALLWAY_STROKE_SIZE,MapMenu.HALLWAY_STROKE_SIZE), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.MiddleCenter);

            hallwayNode.CreateCover("GUI01_whitesquare", DemonRebellionStatic.MAPNODE_COVER_COLOR, hallwayNodeSize, Vector4.one, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.MiddleCenter);
	        // Horizontal hallways shift 82 right of their room column, e.g. (82, 0). Vertical ones
	        // shift 82 up from their room row, e.g. (0, 82).
	        if(makeVerticalHallway == VERT_HALLWAY_PER_ROW)
	        {
	           hallwayNode.MyTransform.localPosition = new Vector3((MapMenu.ONE_ROOM_LENGTH + MapMenu.HALLWAY_LENGTH) * xDifference + MapMenu.HALLWAY_LENGTH, (MapMenu.ONE_ROOM_LENGTH + MapMenu.HALLWAY_LENGTH) * yDifference,0);
	        }
	        else
	        {
	           hallwayNode.MyTransform.localPosition = new Vector3((MapMenu.ONE_ROOM_LENGTH + MapMenu.HALLWAY_LENGTH) * xDifference , (MapMenu.ONE_ROOM_LENGTH + MapMenu.HALLWAY_LENGTH) * yDifference + MapMenu.HALLWAY_LENGTH,0);
	        }
            
	        
            xDifference += 1;
        }

        // Fixed offset that places the node grid inside the panel's content area.
        _mapContainer.localPosition = new Vector3(50f, -544f, 0);
    }

    /// <summary>
    /// roomNumber is 1-based, so room 1 maps to RoomNodeRects[0]. Only the icon and the button flag
    /// are reapplied.
    /// </summary>
    public void RefreshRoomMapIcon(RoomNode roomNode)
    {
    	if(_initNode == null)
    	{
    		return;
    	}
    	RoomNodeRects[roomNode.roomNumber-1].Init(GetMapIconImgName(roomNode), "GUI01_whitesquare","PopupUI", 2, 
                    		DemonRebellionStatic.MAPNODE_BORDER_COLOR,  new Vector4(MapMenu.ROOM_STROKE_SIZE,
                    		MapMenu.ROOM_STROKE_SIZE,MapMenu.ROOM_STROKE_SIZE,MapMenu.ROOM_STROKE_SIZE), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.MiddleCenter);
    	RoomNodeRects[roomNode.roomNumber-1].IsButton = true;  
    }

    /// <summary>
    /// Theme defaults to "Elf" for any theme other than FIRE or CASTLE.
    /// </summary>
    private string GetMapIconImgName(RoomNode currentRoomNode)
    {
        string returnName = string.Empty;

        string levelTheme = "Elf";
        if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.FIRE)
        {
        	levelTheme = "Fire";
        }
        else if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.CASTLE)
        {
        	levelTheme = "Castle";
        }
        
        // A room whose event is not complete shows as undiscovered, whatever its event type.
        if(!currentRoomNode.GetGameEvent().isEventComplete)
    	{
    		returnName = "GUI01_Map_" + levelTheme + "_Not_Discovered";
    	}
    	else if(currentRoomNode.GetGameEvent().gameEventType == GameEventType.ENTRANCE)
    	{
    		returnName = "GUI01_Map_" + levelTheme + "_Door";
    	}
    	else if(currentRoomNode.GetGameEvent().gameEventType == GameEventType.ASCEND || 
    			currentRoomNode.GetGameEvent().gameEventType == GameEventType.BOSS)
    	{
    		returnName = "GUI01_Map_" + levelTheme + "_Floor_Door";
    	}
    	else if(currentRoomNode.GetGameEvent().gameEventType == GameEventType.TREASURE)
    	{
    		returnName = "GUI01_Map_" + levelTheme + "_Chest";
    	}
        else if (currentRoomNode.GetGameEvent().gameEventType == GameEventType.OPENED_TREASURE)
        {
            returnName = "GUI01_Map_" + levelTheme + "_Opened_Chest";
        }
        else if(currentRoomNode.GetGameEvent().gameEventType == GameEventType.MAGIC_CIRCLE)
    	{
    		returnName = "GUI01_Map_Magic_Circle";
    	}
    	else if(currentRoomNode.GetGameEvent().gameEventType == GameEventType.DEMON_CIRCLE)
    	{
    		returnName = "GUI01_Map_Demon_Circle";
    	}
    	else if(currentRoomNode.GetGameEvent().gameEventType == GameEventType.FOUNTAIN ||
                currentRoomNode.GetGameEvent().gameEventType == GameEventType.DRANK_FOUNTAIN)
    	{
    		returnName = "GUI01_Map_" + levelTheme + "_Fountain"; 
    	}
    	else if(currentRoomNode.GetGameEvent().gameEventType == GameEventType.NONE ||
    			currentRoomNode.GetGameEvent().gameEventType == GameEventType.BATTLE)
    	{
    		returnName = "GUI01_Map_" + levelTheme + "_Empty_Room";
    	}
    	else
    	{
    		// Unlisted event types are logged and fall back to the Elf empty-room icon, whatever
    		// the theme.
    		print("Not implemented: " + currentRoomNode.GetGameEvent().gameEventType.ToString());
    		returnName = "GUI01_Map_Elf_Empty_Room";
    	}
        return returnName;
    }

    /// <summary>
    /// The previous node is re-covered unless it is the room at the player's map destination index;
    /// its border is always reverted.
    /// </summary>
    public override void SelectMenu (int menuIndex)
    {
     	if(_currentNode != null)
     	{
     		if(_currentNode != RoomNodeRects[DemonRebellion.Instance.PlayerMapDestinationIndex])
     		{
     			_currentNode.SetCoverVisible(true);
     		}
        	_currentNode.RevertBorderColor();
        }
        
        // In read-only mode the index points into the room list or the hallway list, depending on
        // the player's destination. For any other destination, _currentNode keeps its previous
        // value.
        if(MenuMode == MenuMode.READ_ONLY)
        {
        	MenuController.Instance.InitHelpToolTip("This map is view only.");
        	if(DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.ROOM)
        	{
        		_currentNode = RoomNodeRects[menuIndex];
        	}
        	else if (DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.HALLWAY)
        	{
        		_currentNode = HallwayNodeRects[menuIndex];
        	}
        }
        else
        {
        	if(MenuController.Instance.currentTowerMenuItem == TowerMenu.TowerMenuItems.FastTravel)
        	{
        		MenuController.Instance.InitHelpToolTip("Select a visited room to fast travel to.");
        	}
        	else
        	{
        		MenuController.Instance.InitHelpToolTip("Select your next room.");
        	}
        	_currentNode = RoomNodeRects[menuIndex];
       	}
        
        _currentNode.SetCoverVisible(false);
        _currentNode.SetBorderColor(DemonRebellionStatic.THEME_MAIN_COLOR);
        // Records the highlighted node's GameObject as the menu's current selection.
        _currentlySelectedGO = _currentNode.gameObject;
    }

    /// <summary>
    /// Returns null outside menu selection or while the fade is tweening. On a hit against
    /// _layerMask, it returns the hit object's rect component, which may itself be null.
    /// </summary>
    public MIRINORRectWithStroke GetRaycastedWSGRect()
    {
        if(currentActiveMenu != ActiveMenuItem.MenuSelect || MenuController.Instance.WSGFade.IsTweening)
        {
            return null;
        }
        Ray ray = DemonRebellion.Instance.GUICamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, _layerMask))
        {
            Transform objectHit = hit.transform;
            if(objectHit != null)
            {
                MIRINORRectWithStroke wsg = objectHit.GetComponent<MIRINORRectWithStroke>();
                return wsg;
            }
        }
        return null;
    }

    /// <summary>
    /// MenuIndex changes and the navigation sound plays only when the hovered node's ID differs
    /// from the current index, so staying on one node does not replay it.
    /// </summary>
    protected override void InRayCast(Transform target)
    {
        MIRINORRectWithStroke wsg = target.GetComponent<MIRINORRectWithStroke>();

        if(wsg != null && MenuIndex != wsg.ID)
        {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav, false, false, false);
            MenuIndex = wsg.ID;
        }
    }

}
