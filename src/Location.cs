/*
 * Locations with explicit numbers 0 to 12; None is 0, so an unset Location field reads as None.
 */
using UnityEngine;

public enum Location {
    None = 0,
    Plaza = 1,
    Inn = 2,
    Headquarters = 3,
    Shop = 4,
    World_Map = 5,
    Tower = 6,
    Pandemonium_Entrance = 7,
    Black_Market = 8,
    Battleground = 9,
	TowerSelection = 10,
	Rebellion_Entrance = 11,
	Throne_Room = 12
}
