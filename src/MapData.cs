using System.Collections.Generic;

/// <summary>
/// Which rooms and hallways of the current floor are completed, indexed from 0 (room number 1 is
/// node 0).
/// </summary>
public class MapData
{
	private List<MapNodeData> _roomNodes = new List<MapNodeData>();
	private List<MapNodeData> _hallwayNodes = new List<MapNodeData>();

	public MapData()
	{
		ResetMapData();
	}

	public MapNodeData GetMapNode(TowerDestination towerDestination, int index)
	{
		return towerDestination == TowerDestination.HALLWAY ? _hallwayNodes[index] : _roomNodes[index];
	}

	public void ResetMapData()
	{
		_roomNodes.Clear();
		_hallwayNodes.Clear();
		for (int i = 0; i < Floor.NUMBER_OF_ROOMS; i++)
		{
			_roomNodes.Add(new MapNodeData());
		}
		for (int i = 0; i < Floor.NUMBER_OF_HALLWAYS; i++)
		{
			_hallwayNodes.Add(new MapNodeData());
		}
	}
}
