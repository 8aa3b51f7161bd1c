/*
 * Base component for a node drawn from a list of marked positions, each mapped to a pooled
 * WSGSprite child. A concrete subclass supplies only GenerateMarkedPositions. Init records its
 * settings, LoadMarkedPositions empties the list and calls that method, and CreateMPSprites
 * recycles earlier sprites and makes one sprite per entry with a non-empty name. Each sprite's
 * sort order is the node's default plus the entry's own. The lists are serialized fields created
 * lazily, and the static CreateSpriteNode builds a new node of the chosen subclass on a fresh
 * GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public abstract class SpriteNode : MonoBehaviour {

    [SerializeField] List<MarkedPosition> _markedPositions;
    [SerializeField] List<WSGSprite> _mPSprites;
    
    Transform _myTransform;
    
    [SerializeField] int _defaultSortOrder;
    [SerializeField] protected bool _isDoor;
    [SerializeField] protected int _timesLooped;
    [SerializeField] protected Vector2 _offset;
    [SerializeField] protected MarkedPosition _markedPositionReference;

	protected abstract void GenerateMarkedPositions();
    
    /// <summary>
    /// Lazy creation means callers never see null, even when Unity has not filled the serialized
    /// field.
    /// </summary>
    public List<MarkedPosition> MarkedPositions{
        get{
            if(_markedPositions == null){
                _markedPositions = new List<MarkedPosition>();
            }

            return _markedPositions;
        }
    }

    public List<WSGSprite> MPSprites{
        get{
            if(_mPSprites == null){
                _mPSprites = new List<WSGSprite>();
            }

            return _mPSprites;
        }
    }

    public Transform MyTransform{
        get{
            if(_myTransform == null){
                _myTransform = this.transform;
            }

            return _myTransform;
        }
    }
    
    public Vector2 Offset{
        get{
            return _offset;
        }
    }

    public int DefaultSortOrder{
        get{
            return _defaultSortOrder;
        }
    }
    
    /// <summary>
    /// timesLooped defaults to -1 when not given. Marked positions are always regenerated, but
    /// sprites only when createMPSprites is true, so a caller passing false must call
    /// CreateMPSprites itself before anything is drawn.
    /// </summary>
    public void Init(bool createMPSprites, MarkedPosition mp = null, 
                     bool isDoor = false, int timesLooped = -1){
        _isDoor = isDoor;
        _timesLooped = timesLooped;
        _markedPositionReference = mp;

        LoadMarkedPositions();

        if(createMPSprites){
            CreateMPSprites(true);
        }
    }

    /// <summary>
    /// The default sort order is set before delegating, so the sprite creation inside adds each
    /// entry's order to it; for example, 100 plus an entry's 12 gives 112.
    /// </summary>
    public void Init(bool createMPSprites, int defSortOrder, 
                     MarkedPosition mp = null, bool isDoor = false){
        _defaultSortOrder = defSortOrder;
        Init(createMPSprites, mp, isDoor);
    }
    
    public void LoadMarkedPositions(){
        MarkedPositions.Clear();
        GenerateMarkedPositions();
    }

    public void CreateMPSprites(bool random){
        ClearChild(true);

        for(int i = 0; i < MarkedPositions.Count; i++){
            MarkedPosition mp = MarkedPositions[i];
            WSGSprite mpSprite = WSGSpriteManager.CreateSprite();

            string mpSpriteName = mp.GetSpriteName(random);
            // Skipping here means MPSprites can hold fewer items than MarkedPositions, and their
            // indexes need not line up.
            if(string.IsNullOrEmpty(mpSpriteName)){
            	//For the nulls on marked positions
                mpSprite.Recycle();
                continue;
            }

            mpSprite.MyTransform.parent = MyTransform;
            mpSprite.Init(mpSpriteName, true, mp.Position, "Default", _defaultSortOrder + mp.SortOrder);
			mpSprite.Scale = mp.Scale;

            MPSprites.Add(mpSprite);
        }
    }

    public void ReloadCustomMPSprites(){
        // mpSpritesIndex counts only entries with non-empty names, matching the skips in
        // CreateMPSprites; for example, entries [A, empty, B] put B at MPSprites[1]. Only the
        // first entry with a custom name is refreshed, then the loop stops.
        int mpSpritesIndex = 0;
        for(int i = 0; i < MarkedPositions.Count; i++){
            MarkedPosition mp = MarkedPositions[i];
            string mpSpriteName = mp.GetSpriteName(false);
            if(string.IsNullOrEmpty(mpSpriteName)){
                continue;
            }

            if(mp.IsCustomSpriteNameSet){
                WSGSprite mpSprite = MPSprites[mpSpritesIndex];
                mpSprite.Init(mpSpriteName, true, 
                              mp.Position, "Default", 
                              _defaultSortOrder + mp.SortOrder);
				mpSprite.Scale = mp.Scale;
                break;
            }

            mpSpritesIndex++;
        }
    }

    public MarkedPosition AddMarkedPosition(MarkedPosition newMarkPos){
        MarkedPositions.Add(newMarkPos);
        return newMarkPos;
    }

    public WSGSprite GetMainSprite(){
        WSGSprite mpSprite = MPSprites.Count == 0? 
                              null : MPSprites[0];

        return mpSprite;
    }

    public Vector3 GetMainSpriteSize(){
        WSGSprite mpSprite = MPSprites.Count == 0? 
                              null : MPSprites[0];

        // With no sprites yet, a temporary sprite is loaded with the first entry's name just to
        // read its size and is handed back to the pool. This needs at least one marked position.
        if(mpSprite == null){
            mpSprite = WSGSpriteManager.CreateSprite();
            mpSprite.SetSprite(MarkedPositions[0].GetSpriteName(false), true, false);
            mpSprite.Recycle();
        }

        return mpSprite.Size;
    }

    public MarkedPosition GetMainMarkedPosition(){
        return MarkedPositions.Count == 0? null : MarkedPositions[0];
    }

    public void SetFirstMPSpriteImg(string oldMPSpriteName, string newMPSpriteImg){
        // List.Find returns the first entry whose plain name matches, or null when none does. Only
        // the entry's name changes here; the drawn sprite is not touched.
        MarkedPosition firstMPSprite = MarkedPositions.Find(x => string.Equals(x.GetSpriteName(false), oldMPSpriteName));
        if(firstMPSprite != null){
            firstMPSprite.SetSpriteName(newMPSpriteImg);
        }
        else{
        	print("WARNING: firstMPSprite is not supposed to be null: old: " + oldMPSpriteName + " new:" + newMPSpriteImg);
        }
    }

    public void ClearChild(bool recycleMPSprites){
        if(recycleMPSprites){
            RecycleMPSprites();
        }
        
        // Children are copied to a list first because DestroyImmediate removes a child at once,
        // which would shift indexes and childCount during the loop.
        List<Transform> childsPending = new List<Transform>();
        for(int i = 0; i < MyTransform.childCount; i++){
            childsPending.Add(MyTransform.GetChild(i));
        }
        
        for(int j = 0; j < childsPending.Count; j++){
            DestroyImmediate(childsPending[j].gameObject);
        }
    }
    
    protected void RecycleMPSprites(){
        for(int i = 0; i < MPSprites.Count; i++){
            WSGSprite mpSprite = MPSprites[i];
            mpSprite.Recycle();
        }
        
        // Clearing drops the references to sprites that are now back in the pool.
        MPSprites.Clear();
    }

    public static SpriteNode CreateSpriteNode(SpriteNodeCategory lvlTheme){
        SpriteNode spriteNode = null;
        switch(lvlTheme){
            case SpriteNodeCategory.FLOOR:
                spriteNode = new GameObject("FloorSpriteNode").AddComponent<FloorSpriteNode>();
                break;
            case SpriteNodeCategory.WALL:
                spriteNode = new GameObject("WallSpriteNode").AddComponent<WallSpriteNode>();
                break;
            case SpriteNodeCategory.ROOF:
                spriteNode = new GameObject("RoofSpriteNode").AddComponent<RoofSpriteNode>();
                break;
            case SpriteNodeCategory.ROOF_SHADOW:
                spriteNode = new GameObject("ElfRoofShadowSpriteNode").AddComponent<ElfRoofShadowSpriteNode>();
                break;
            case SpriteNodeCategory.ROOM:
                spriteNode = new GameObject("RoomSpriteNode").AddComponent<RoomSpriteNode>();
                break;
            default:
                Debug.Log("CreateSpriteNode - Cannot find LevelCategory: " + lvlTheme);
                break;
        }    

        // The new node starts at the world origin.
        spriteNode.transform.position = Vector3.zero;
        return spriteNode;
    }
}
