/*
 * Moves the player through a tower that is a grid of rooms joined by hallways, one floor at a
 * time. Start picks the floor (saved data on the first load, otherwise the highest floor reached),
 * creates a Floor child and calls MoveToFloor. MoveToFloor then shows the floor-select screen,
 * opens the throne room or advances a castle floor. EnterNextFloor draws the floor's starting
 * room. After that, MoveInToHallway, EnterNextRoom, EnterPreviousRoom and EnterRoom swap the
 * single drawn node through DrawNode. Hallway numbers and move checks are both computed from the
 * shared _previousRoomNumber and _nextRoomNumber.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerController : MonoBehaviour
{
        protected Transform _myTransform;

        public Floor floor;
        public int destinationNumber;
        public TowerDestination towerDestination;

        /// <summary>
        /// 1-based number of the room the player last settled in; adjacency checks and hallway
        /// numbering measure from it.
        /// </summary>
        private int _previousRoomNumber = 0;
        private int _currentFloorNumber;
        /// <summary>
        /// Room the player is heading to while in a hallway; set by MoveInToHallway and committed
        /// by EnterNextRoom.
        /// </summary>
        private int _nextRoomNumber;
        /// <summary>
        /// The one room or hallway currently drawn; its real type follows towerDestination.
        /// </summary>
        private BaseNode _currentNode;

        /// <summary>
        /// Caches transform on first read; Start uses it to parent the floor.
        /// </summary>
        public Transform MyTransform {
                get {
                        if (_myTransform == null) {
                                _myTransform = this.transform;
                        }
                        return _myTransform;
                }
        }
        public int PreviousRoomNumber { get { return _previousRoomNumber; } }
        public int CurrentFloorNumber { get { return _currentFloorNumber; } }
        /// <summary>
        /// Which cast applies is decided by towerDestination, so that field must change together
        /// with _currentNode, as DrawNode does; in the other state these return null.
        /// </summary>
        public RoomNode currentRoomNode { get { return this.towerDestination == TowerDestination.ROOM ? (RoomNode)_currentNode : null; } }
        public HallwayNode currentHallwayNode { get { return this.towerDestination == TowerDestination.HALLWAY ? (HallwayNode)_currentNode : null; } }
        public List<RoomNode> currentFloorRooms { get { return this.floor.rooms; } }

        void Start(){
                DemonRebellion.Instance.CurrentLocation = Location.Tower;
                MenuController.Instance.CloseMenu(true);
                DemonRebellion.Instance.TowerController = this;
                if (DemonRebellion.Instance.IsFirstLoadToTower) {
                        DemonRebellion.Instance.IsFirstLoadToTower = false;
                        this._currentFloorNumber = PlayerController.Instance.playerData.savedFloorNumber;
                        if (PlayerController.Instance.playerData.savedLevelTheme == LevelTheme.CASTLE) {
                            DemonRebellion.Instance.IsCastle = true;
                        } else {
                            DemonRebellion.Instance.IsCastle = false;
                        }
                } else {
                        // A highest castle floor of 5 becomes 4 and a highest normal floor of 15
                        // becomes 14; without this step down, MoveToFloor would take its
                        // throne-room branch at once.
                        int castleHighestFloor = PlayerController.Instance.playerData.HighestCastleTowerFloor == 5 ? PlayerController.Instance.playerData.HighestCastleTowerFloor - 1 : PlayerController.Instance.playerData.HighestCastleTowerFloor;
                        int normalHighestFloor = PlayerController.Instance.playerData.HighestTowerFloor == 15 ? PlayerController.Instance.playerData.HighestTowerFloor - 1 : PlayerController.Instance.playerData.HighestTowerFloor;
                        this._currentFloorNumber = DemonRebellion.Instance.IsCastle ? castleHighestFloor : normalHighestFloor;
                }

                // The floor must exist before MoveToFloor and EnterNextFloor, which calls
                // floor.Init.
                this.floor = Floor.CreateFloor();
                this.floor.MyTransform.parent = this.MyTransform;
                this.floor.MyTransform.localPosition = Vector3.zero;

                this.MoveToFloor(this._currentFloorNumber);
                MenuController.Instance.WSGFade.FadeIn(0.5f);
        }

        public void MoveInToHallway(int nextRoomNumber){
                // Stored first because GetHallwayNumber reads _nextRoomNumber; _previousRoomNumber
                // is left alone so the hallway can be left in either direction.
                _nextRoomNumber = nextRoomNumber;
                this.destinationNumber = this.GetHallwayNumber();
                this.DrawNode(TowerDestination.HALLWAY);
        }

        public void MoveToFloor(int floorNumber){
                // Map progress is cleared on every floor change, so completed rooms and
                // fast-travel targets belong to one floor.
                PlayerController.Instance.playerData.mapData.ResetMapData();
                this._currentFloorNumber = floorNumber;

                // The floor-select screen is skipped in the castle, which the block below handles
                // instead. A normal floor 15 still shows it before the throne room opens.
                if (!DemonRebellion.Instance.IsCastle) {
                        PlayerController.Instance.MoveToPosition(TowerSelectMenu.BGPOS);
                        DemonRebellion.Instance.CurrentLocation = Location.TowerSelection;
                        MenuController.Instance.ChangeBGImage("Tower_Select");
                        EventManager.Instance.CheckEvents();
                }

                this.towerDestination = TowerDestination.ROOM;
                // Castle floor 5 or normal floor 15 opens the throne room; any other castle floor
                // goes straight on to the next castle floor.
                if (DemonRebellion.Instance.IsCastle || floorNumber == 15) {
                        if (floorNumber == 5 || floorNumber == 15) {
                                PlayerController.Instance.ResetPosition();
                                // _currentNode is null until EnterNextFloor has drawn a room, as
                                // on the call from Start.
                                if (_currentNode != null) {
                                        _currentNode.RecycleMPSprites();
                                }

                                DemonRebellion.Instance.CurrentLocation = Location.Throne_Room;
                                MenuController.Instance.ChangeBGImage("Throne");
                                MenuController.Instance.CloseMenu(true);
                                EventManager.Instance.CheckEvents();
                        } else {
                                MenuController.Instance.NextFloor(LevelTheme.CASTLE);
                        }
                }
                // Reached on every branch, so each floor change is saved.
                PlayerController.Instance.SavePermaDeath();
        }

        public void EnterNextFloor(LevelTheme levelTheme_){
                DemonRebellion.Instance.CurrentLocation = Location.Tower;
                PlayerController.Instance.MoveToPosition(Vector3.zero);
                DemonRebellion.Instance.TowerLevelTheme = levelTheme_;
                // Init returns the starting room number; seeding the previous and next numbers
                // with it makes the start room the anchor for the first move and for
                // EnterPreviousRoom.
                this.destinationNumber = this.floor.Init(this._currentFloorNumber);
                this._previousRoomNumber = this.destinationNumber;
                this._nextRoomNumber = this.destinationNumber;
                this._currentNode = this.floor.DrawRoom(this.destinationNumber);
                this.towerDestination = TowerDestination.ROOM;
                if (levelTheme_ == LevelTheme.FIRE) {
                        WSAudioManager.Instance.PlayBGMFadeStitch(WSAudioManager.BgmAudioName.adventure_continues_a, DemonRebellion.Instance.ConfigSettings.bgm_adventure_continues, WSAudioManager.BgmAudioName.adventure_continues_b, DemonRebellion.Instance.ConfigSettings.bgm_adventure_continues, 0f);
                } else if (levelTheme_ == LevelTheme.ELF) {
                        WSAudioManager.Instance.PlayBGMFadeStitch(WSAudioManager.BgmAudioName.a_new_adventure_a, DemonRebellion.Instance.ConfigSettings.bgm_new_adventure, WSAudioManager.BgmAudioName.a_new_adventure_b, DemonRebellion.Instance.ConfigSettings.bgm_new_adventure, 0f);
                } else if (levelTheme_ == LevelTheme.CASTLE) {
                        WSAudioManager.Instance.PlayBGMFadeStitch(WSAudioManager.BgmAudioName.final_adventure_a, DemonRebellion.Instance.ConfigSettings.bgm_final_adventure, WSAudioManager.BgmAudioName.final_adventure_b, DemonRebellion.Instance.ConfigSettings.bgm_final_adventure, 0f);
                }
                // The start room counts as completed as soon as the floor is entered; this needs
                // _currentNode and destinationNumber set above.
                this.CompleteRoom();
                DemonRebellion.Instance.InitGameEvent(((RoomNode)_currentNode).GetGameEvent());
                // Floor-number achievements are unlocked on arrival, after the start room is set
                // up.
                if(_currentFloorNumber == 11) {
                        PlayerController.Instance.playerData.Achievements.UnlockAchievement(Achievement.AchievementName.ACH_UNVISITED_FLOOR);
                }
                if(_currentFloorNumber == 2) {
                        PlayerController.Instance.playerData.Achievements.UnlockAchievement(Achievement.AchievementName.ACH_TO_THE_NEXT_FLOOR);
                }
        }

        public void EnterPreviousRoom(){
                // _nextRoomNumber falls back too, so GetNextRoomGameEvent and EnterNextRoom now
                // point at the room the player is back in.
                _nextRoomNumber = _previousRoomNumber;
                this.destinationNumber = this._previousRoomNumber;
                this.DrawNode(TowerDestination.ROOM);
        }
        public GameEvent EnterNextRoom(){
                // Commits the move, making the destination the new anchor for ValidateNextRoom and
                // the next hallway. The cast below holds because DrawNode has just drawn a room.
                this._previousRoomNumber = _nextRoomNumber;
                this.destinationNumber = this._nextRoomNumber;
                this.DrawNode(TowerDestination.ROOM);
                return ((RoomNode)_currentNode).GetGameEvent();
        }
        public GameEvent GetNextRoomGameEvent(){
                // Room numbers are 1-based, so room 6 is read from index 5.
                return this.currentFloorRooms[_nextRoomNumber - 1].GetGameEvent();
        }
        public void EnterRoom(int roomNumber){
                // A direct jump with no hallway. Only the anchor moves; _nextRoomNumber keeps its
                // old value until the next MoveInToHallway.
                this._previousRoomNumber = roomNumber;
                this.destinationNumber = roomNumber;
                this.DrawNode(TowerDestination.ROOM);
        }
        /// <summary>
        /// Valid only while a room is drawn, since _currentNode is cast to RoomNode; the map is
        /// marked under the current destination type and number.
        /// </summary>
        public void CompleteRoom(){
                ((RoomNode)_currentNode).CompleteRoom();
                PlayerController.Instance.playerData.MarkMapComplete(towerDestination, this.destinationNumber, true);
        }
        /// <summary>
        /// Only grid neighbours four apart or one apart are accepted. Row edges are checked, so
        /// 4 and 5 do not count as neighbours by this rule.
        /// </summary>
        public bool ValidateNextRoom(int nextRoomNumberToValidate){
                // With _previousRoomNumber 6, rooms 2, 10, 7 and 5 pass. With 8, room 9 fails
                // because 8 % 4 is 0.
                return _previousRoomNumber + 4 == nextRoomNumberToValidate ||
                        _previousRoomNumber - 4 == nextRoomNumberToValidate ||
                        (_previousRoomNumber % 4 != 0 && _previousRoomNumber + 1 == nextRoomNumberToValidate) ||
                        (_previousRoomNumber % 4 != 1 && _previousRoomNumber - 1 == nextRoomNumberToValidate);
        }
        public bool ValidateFastTravelRoom(int fastTravelRoomNumber){
                // The room the player is in cannot be a fast-travel target; outside a room,
                // currentRoomNode is null and this check is skipped.
                if (this.currentRoomNode != null && fastTravelRoomNumber == this.currentRoomNode.roomNumber) {
                        return false;
                }

                // Otherwise only rooms completed on this floor's map qualify, looked up by 1-based
                // number minus one.
                return PlayerController.Instance.playerData.mapData.GetMapNode(TowerDestination.ROOM, fastTravelRoomNumber - 1).completed;
        }
        private void DrawNode(TowerDestination towerDest){
                // The old node's sprites are recycled before the new node replaces it in
                // _currentNode.
                _currentNode.RecycleMPSprites();

                if (towerDest == TowerDestination.ROOM) {
                        _currentNode = floor.DrawRoom(this.destinationNumber);
                } else {
                        _currentNode = floor.DrawHallway(this.destinationNumber);
                }
                // Kept in step with _currentNode so the typed properties cast the right kind of
                // node.
                this.towerDestination = towerDest;
        }

        private int GetHallwayNumber() {
                int NUM_ROOMS = 4;
                int NUM_HALLWAY = 4;

                //What row number in the nodes  | 1-4 = 1, 5-8 = 2, 9-12 = 3, etc.
                int rowNum = Mathf.CeilToInt((float) _nextRoomNumber / (float) NUM_ROOMS);
                //What column would the hallway directly *under* the room be
                int hallwayColPosition = _nextRoomNumber % NUM_ROOMS == 0 ? NUM_ROOMS : _nextRoomNumber % NUM_ROOMS;
                //How many hallways between the nodes are there
                int NUM_HW_BTWN_NODES_ROW = NUM_HALLWAY - 1;
                //How many nodes there are in a row
                int NUM_NODES_PER_ROW = NUM_ROOMS;
                // Each row of rooms owns seven hallway numbers: three joining its rooms left to
                // right, then four leading down from its rooms. This is the column plus seven per
                // earlier row; the branches below adjust it by direction.
                int hallwayNumber = hallwayColPosition + ((NUM_HW_BTWN_NODES_ROW + NUM_NODES_PER_ROW) * (rowNum - 1));

                // From 2 to 6: row 2, column 2, hallwayNumber 9, so moving down gives 5, the
                // hallway under room 2. From 6 to 2: row 1, column 2, hallwayNumber 2, so moving
                // up gives 2+4-1 = 5, the same hallway. From 1 to 2 gives 2-1 = 1, and from 2 to 1
                // gives 1.
                if (_previousRoomNumber + NUM_ROOMS == _nextRoomNumber) {
                        return hallwayNumber - NUM_ROOMS;
                } else if (_previousRoomNumber - NUM_ROOMS == _nextRoomNumber) {
                        return hallwayNumber + NUM_ROOMS - 1;
                } else if (_previousRoomNumber + 1 == _nextRoomNumber) {
                        return hallwayNumber - 1;
                } else if (_previousRoomNumber - 1 == _nextRoomNumber) {
                        return hallwayNumber;
                }
                // Any other pair of rooms, including the same room twice, yields -1.
                Debug.Log("Something went wrong. Returning -1");
                return -1;
        }

        public int GetLastIndex(TowerDestination towerDest){
                // Fixed last indexes, 15 for rooms and 23 for hallways. With four rooms and seven
                // hallway numbers per row as numbered above, four rows give 16 rooms and 24
                // hallways, which match these as 0-based indexes.
                return towerDest == TowerDestination.ROOM ? 15 : 23;
        }
}
