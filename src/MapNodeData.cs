/*
 * Serializable record of whether one map node is completed; defaults to false.
 */
using System;

[Serializable]
public class MapNodeData
{
    public bool completed;

    public MapNodeData()
    {
    }

    public MapNodeData(bool isCompleted)
    {
        completed = isCompleted;
    }

}
