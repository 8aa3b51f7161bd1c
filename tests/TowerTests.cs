using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TowerTests : GameTest
{
	static void Log(string s) { File.AppendAllText("/tmp/tower/log.txt", s + "\n"); }

	string K(params string[] lines)
	{
		string s = null;
		foreach (string l in lines) { s = Keys(l); Log("> " + l + "\n" + s); }
		return s;
	}

	[Fact]
	public void Explore()
	{
		File.WriteAllText("/tmp/tower/log.txt", "");
		NewGame();
		K("X", "Z", "wait 60", "DownArrow", "Z", "wait 60");
		K("Z", "wait 60");
		TowerController tc = DemonRebellion.Instance.TowerController;
		Log("start " + tc.floor.startingRoomNumber + " boss " + tc.floor.bossRoomNumber + " fountain " + tc.floor.fountainRoom + " treasure " + string.Join(",", tc.floor.treasureRooms) + " theme " + DemonRebellion.Instance.TowerLevelTheme);
		int start = tc.floor.startingRoomNumber;
		int n = start % 4 == 0 ? start - 1 : start + 1;
		tc.floor.rooms[n - 1].Init(1, n, GameEventType.TREASURE);
		K("Z", n > start ? "RightArrow" : "LeftArrow", "Z", "RightArrow*90");
		Log("gold " + Data.gold + " items " + Data.storageItems.Count);
		K("Z", "Z", "Z", "X", "X");
		Log("gold " + Data.gold + " items " + Data.storageItems.Count + " ev " + tc.currentRoomNode.GetGameEvent().gameEventType);
		K("UpArrow", "Z", "wait 60");
		K("UpArrow", "Z", "wait 60");
	}
}
