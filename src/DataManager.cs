/*
 * Keeps the game's parsed CSV tables (classes, skills, items, conversations, portraits, quests,
 * combat entries, game terms) in one persistent component and serves keyed lookups on them. Each
 * table is held twice: a serialized list filled by a static parser from a TextAsset, and a
 * dictionary rebuilt from that list by its key. The Reload*Data methods parse text into a list and
 * then rebuild the matching dictionary. The Get methods build all dictionaries on first use and
 * return null with a warning for a missing key. Callers reach the component through Instance,
 * which finds the single copy that Awake keeps alive across scene loads or instantiates it from
 * Resources.
 */
using UnityEngine;
using System.Collections.Generic;

// DataManager should be attached to its own gameobject.
[System.Serializable]
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Shared by the getter below and by Awake; whichever runs first sets it.
    /// </summary>
    private static DataManager instance = null;
    public static DataManager Instance
    {
        get
        {
            // Unity's overloaded equality also treats a destroyed manager as null here, so a
            // destroyed instance is looked up again.
            if (instance == null)
            {
                // The search is by exact GameObject name, so a manager on an object with any other
                // name is not found here.
                var dataManagerGO = GameObject.Find("DataManager");

                // If there is no DataManager object in the scene,
                // then we'll make one.
                if (dataManagerGO == null)
                {
                    // If the prefab is active, Instantiate runs Awake on the new copy before
                    // returning, and that Awake already sets instance and builds the dictionaries;
                    // the next line then stores the same component again.
                    var go = Instantiate(Resources.Load("Prefabs/DataManager") as GameObject);
                    instance = go.GetComponent<DataManager>();
                    instance.transform.position = Vector3.zero;
                }
                else
                {
                    // GetComponent returns null when the found object has no DataManager; instance
                    // then stays null and the next access searches again.
                    instance = dataManagerGO.GetComponent<DataManager>();
                }
            }
            return instance;
        }
    }

    // We parse these .csv files for actual data
    public TextAsset classDataFile;
    /// <summary>
    /// Each TextAsset is read only through its text property by the matching Reload method, so an
    /// unassigned asset makes that method throw before its own list is replaced.
    /// </summary>
    public TextAsset skillDataFile;
    public TextAsset itemDataFile;
    public TextAsset convoDataFile;
    public TextAsset portraitDataFile;
    public TextAsset questDataFile;
    public TextAsset combatEntriesDataFile;
    public TextAsset gameTermsEntriesDataFile;

    // We expose the parsed data to our Editor for DEBUG.
    [SerializeField] List<ParsedClassData> _parsedClassDatasList = new List<ParsedClassData>();
    /// <summary>
    /// Unity serializes these lists with the component, so their contents are saved with the scene
    /// or prefab and are present again when Awake runs; every dictionary is built from them.
    /// </summary>
    [SerializeField] List<ParsedSkillData> _parsedSkillDatasList = new List<ParsedSkillData>();
    [SerializeField] List<ParsedItemData> _parsedItemDatasList = new List<ParsedItemData>();
    [SerializeField] List<ParsedConvoData> _parsedConvoDatasList = new List<ParsedConvoData>();
    [SerializeField] List<ParsedPortraitData> _parsedPortraitDatasList = new List<ParsedPortraitData>();
    [SerializeField] List<ParsedQuestData> _parsedQuestDatasList = new List<ParsedQuestData>();
    [SerializeField] List<ParsedCombatEntriesData> _parsedCombatEntriesDatasList = new List<ParsedCombatEntriesData>();
    [SerializeField] List<ParsedGameTermEntriesData> _parsedGameTermEntriesDatasList = new List<ParsedGameTermEntriesData>();

    // However we use dictionaries to do actual operations.
    private Dictionary<Classes.Job, ParsedClassData> _parsedClassDatasDict = new Dictionary<Classes.Job, ParsedClassData>();
    /// <summary>
    /// Unity does not serialize Dictionary fields, so these start empty on every load and are
    /// filled only by the Reload*Dictionary methods.
    /// </summary>
    private Dictionary<SkillNames, ParsedSkillData> _parsedSkillDatasDict = new Dictionary<SkillNames, ParsedSkillData>();
    private Dictionary<ItemNames, ParsedItemData> _parsedItemDatasDict = new Dictionary<ItemNames, ParsedItemData>();
    private Dictionary<ConvoKeys, ParsedConvoData> _parsedConvoDatasDict = new Dictionary<ConvoKeys, ParsedConvoData>();
    private Dictionary<CharacterNames, ParsedPortraitData> _parsedPortraitDatasDict = new Dictionary<CharacterNames, ParsedPortraitData>();
    private Dictionary<Quest.QuestID, ParsedQuestData> _parsedQuestDatasDict = new Dictionary<Quest.QuestID, ParsedQuestData>();
    private Dictionary<int, ParsedCombatEntriesData> _parsedCombatEntriesDatasDict = new Dictionary<int, ParsedCombatEntriesData>();
    private Dictionary<int, ParsedGameTermEntriesData> _parsedGameTermEntriesDatasDict = new Dictionary<int, ParsedGameTermEntriesData>();
    /// <summary>
    /// The properties hand out the same dictionary objects that reloads clear and refill in place,
    /// so a reference kept by a caller sees later reloads, and changes made through it alter the
    /// shared data.
    /// </summary>
    public Dictionary<Classes.Job, ParsedClassData> ParsedClassDatasDict { get { return _parsedClassDatasDict; } }
    public Dictionary<SkillNames, ParsedSkillData> ParsedSkillDatasDict { get { return _parsedSkillDatasDict; } }
    public Dictionary<ItemNames, ParsedItemData> ParsedItemDatasDict { get { return _parsedItemDatasDict; } }
    public Dictionary<ConvoKeys, ParsedConvoData> ParsedConvoDatasDict { get { return _parsedConvoDatasDict; } }
    public Dictionary<CharacterNames, ParsedPortraitData> ParsedPortraitDatasDict { get { return _parsedPortraitDatasDict; } }
    public Dictionary<Quest.QuestID, ParsedQuestData> ParsedQuestDatasDict { get { return _parsedQuestDatasDict; } }
    public Dictionary<int, ParsedCombatEntriesData> ParsedCombatEntriesDatasDict { get { return _parsedCombatEntriesDatasDict; } }
    public Dictionary<int, ParsedGameTermEntriesData> ParsedGameTermEntriesDatasDict { get { return _parsedGameTermEntriesDatasDict; } }

    /// <summary>
    /// Set only by ReloadAllDictionaries and read only by ReloadDictionaryOnceOnly. Being private
    /// and unserialized, it starts false in each new component. ClearListAndDictionary leaves it
    /// true, so after a clear, lookups do not rebuild and find nothing until a Reload method runs.
    /// </summary>
    private bool _dictionaryReloadedOnce = false;

    /// <summary>
    /// Keeps the first manager to wake and destroys any later one, so scenes that each contain a
    /// DataManager object still end with one copy. The dictionaries are built from the serialized
    /// lists, not from the TextAssets.
    /// </summary>
    public void Awake()
    {
        // Also accepts this copy when the getter registered it during Instantiate.
        if (instance == null || instance == this)
        {
            instance = this;
            // auto load for the first time
            ReloadDictionaryOnceOnly();
            // Unity keeps only root GameObjects alive this way, which is why the manager needs its
            // own object.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // The whole duplicate GameObject is destroyed, not just this component, so anything
            // else placed on it goes too.
            Destroy(gameObject);
        }
    }

    #region Reload Data + Dictionaries
    // Use the data in a .txt file and parses it.
    public void ReloadAllData()
    {
        // Each pair of lines replaces one list with fresh parser output and empties its
        // dictionary. If a later parser throws, the earlier lists are already replaced and their
        // dictionaries stay empty, because the rebuild below is not reached.
        _parsedClassDatasList = ClassDataParser.ParseClassData(classDataFile.text);
        _parsedClassDatasDict.Clear();
        _parsedSkillDatasList = SkillDataParser.ParseSkillData(skillDataFile.text);
        _parsedSkillDatasDict.Clear();
        _parsedItemDatasList = ItemDataParser.ParseItemData(itemDataFile.text);
        _parsedItemDatasDict.Clear();
        _parsedConvoDatasList = ConvoParser.ParseConvoData(convoDataFile.text);
        _parsedConvoDatasDict.Clear();
        _parsedPortraitDatasList = PortraitParser.ParsePortraitData(portraitDataFile.text);
        _parsedPortraitDatasDict.Clear();
        _parsedQuestDatasList = QuestDataParser.ParseQuestData(questDataFile.text);
        _parsedQuestDatasDict.Clear();
        _parsedCombatEntriesDatasList = CombatEntriesDataParser.ParseCombatEntriesData(combatEntriesDataFile.text);
        _parsedCombatEntriesDatasDict.Clear();
        _parsedGameTermEntriesDatasList = GameTermEntriesDataParser.ParseGameTermEntriesData(gameTermsEntriesDataFile.text);
        _parsedGameTermEntriesDatasDict.Clear();

        // Repeats the clears above and then sets the once-only flag, so lookups do not rebuild
        // again.
        ReloadAllDictionaries();
    }

    /// <summary>
    /// Each single-table reload parses, clears and rebuilds only its own table. The clear must come
    /// before the rebuild because the rebuild uses Add, which throws on a key that is already
    /// present.
    /// </summary>
    public void ReloadClassData()
    {
        _parsedClassDatasList = ClassDataParser.ParseClassData(classDataFile.text);
        _parsedClassDatasDict.Clear();
        ReloadClassDictionary();
    }


    public void ReloadSkillData()
    {
        _parsedSkillDatasList = SkillDataParser.ParseSkillData(skillDataFile.text);
        _parsedSkillDatasDict.Clear();
        ReloadSkillDictionary();
    }


    public void ReloadItemData()
    {
        _parsedItemDatasList = ItemDataParser.ParseItemData(itemDataFile.text);
        _parsedItemDatasDict.Clear();
        ReloadItemDictionary();
    }


    public void ReloadConvoData()
    {
        _parsedConvoDatasList = ConvoParser.ParseConvoData(convoDataFile.text);
        _parsedConvoDatasDict.Clear();
        ReloadConvoDictionary();
    }


    public void ReloadPortraitData()
    {
        _parsedPortraitDatasList = PortraitParser.ParsePortraitData(portraitDataFile.text);
        _parsedPortraitDatasDict.Clear();
        ReloadPortraitDictionary();
    }


    public void ReloadQuestData()
    {
        _parsedQuestDatasList = QuestDataParser.ParseQuestData(questDataFile.text);
        _parsedQuestDatasDict.Clear();
        ReloadQuestDictionary();
    }

    public void ReloadCombatEntriesData()
    {
        _parsedCombatEntriesDatasList = CombatEntriesDataParser.ParseCombatEntriesData(combatEntriesDataFile.text);
        _parsedCombatEntriesDatasDict.Clear();
        ReloadCombatEntriesDictionary();
    }

    public void ReloadGameTermData()
    {
        _parsedGameTermEntriesDatasList = GameTermEntriesDataParser.ParseGameTermEntriesData(gameTermsEntriesDataFile.text);
        _parsedGameTermEntriesDatasDict.Clear();
        ReloadGameTermDictionary();
    }
    #endregion



    #region Reload Dictionaries
    /// <summary>
    /// Clears every dictionary first and then rebuilds it from the parsed lists, so it can be
    /// called again. A repeated key within one list still throws.
    /// </summary>
    public void ReloadAllDictionaries()
    {
        _parsedClassDatasDict.Clear();
        _parsedSkillDatasDict.Clear();
        _parsedItemDatasDict.Clear();
        _parsedConvoDatasDict.Clear();
        _parsedPortraitDatasDict.Clear();
        _parsedQuestDatasDict.Clear();
        _parsedCombatEntriesDatasDict.Clear();
        _parsedGameTermEntriesDatasDict.Clear();
        // No rebuild reads another table, so this order only decides which table's duplicate key
        // throws first and leaves the tables after it empty.
        ReloadClassDictionary();
        ReloadSkillDictionary();
        ReloadItemDictionary();
        ReloadConvoDictionary();
        ReloadPortraitDictionary();
        ReloadQuestDictionary();
        ReloadCombatEntriesDictionary();
        ReloadGameTermDictionary();
        // Reached only when every rebuild succeeded, so a throwing rebuild leaves the flag false
        // and the next lookup retries the whole clear-and-rebuild.
        _dictionaryReloadedOnce = true;
    }

    /// <summary>
    /// Adds every list row under its key without clearing first, so calling this alone a second
    /// time throws ArgumentException on the first row; the same holds for each Reload*Dictionary
    /// method below.
    /// </summary>
    public void ReloadClassDictionary()
    {
        for (int i=0; i<_parsedClassDatasList.Count; i++)
        {
            var data = _parsedClassDatasList[i];
            _parsedClassDatasDict.Add(data.jobKey, data);
        }
    }


    public void ReloadSkillDictionary()
    {
        for (int i=0; i<_parsedSkillDatasList.Count; i++)
        {
            var data = _parsedSkillDatasList[i];
            _parsedSkillDatasDict.Add(data.skillDictionaryKey, data);
        }
    }


    public void ReloadItemDictionary()
    {
        for (int i=0; i<_parsedItemDatasList.Count; i++)
        {
            var data = _parsedItemDatasList[i];
            _parsedItemDatasDict.Add(data.itemDictionaryKey, data);
        }
    }


    public void ReloadConvoDictionary()
    {
        for (int i=0; i<_parsedConvoDatasList.Count; i++)
        {
            var data = _parsedConvoDatasList[i];
            // ConvoParser turns an unrecognised key into NONE, so two such rows in one file both
            // map to NONE and the second Add throws.
            _parsedConvoDatasDict.Add(data.key, data);
        }
    }


    public void ReloadPortraitDictionary()
    {
        for (int i=0; i<_parsedPortraitDatasList.Count; i++)
        {
            var data = _parsedPortraitDatasList[i];
            _parsedPortraitDatasDict.Add(data.characterName, data);
        }
    }

    public void ReloadQuestDictionary()
    {
        for (int i=0; i<_parsedQuestDatasList.Count; i++)
        {
            var data = _parsedQuestDatasList[i];
            _parsedQuestDatasDict.Add(data.questID, data);
        }
    }

    public void ReloadCombatEntriesDictionary()
    {
        for (int i=0; i<_parsedCombatEntriesDatasList.Count; i++)
        {
            var data = _parsedCombatEntriesDatasList[i];
            // Ids come from line order, so they are unique and run from 0 to count minus 1. A file
            // ending in two newlines yields one extra entry with an empty title and description.
            _parsedCombatEntriesDatasDict.Add(data.id, data);
        }
    }

    public void ReloadGameTermDictionary()
    {
        for (int i=0; i<_parsedGameTermEntriesDatasList.Count; i++)
        {
            var data = _parsedGameTermEntriesDatasList[i];
            _parsedGameTermEntriesDatasDict.Add(data.id, data);
        }
    }

    /// <summary>
    /// Every Get method calls this first, so a lookup made before Awake has run still finds built
    /// dictionaries; once the flag is set it does nothing.
    /// </summary>
    public void ReloadDictionaryOnceOnly()
    {
        if (!_dictionaryReloadedOnce)
        {
            ReloadAllDictionaries();
        }
    }

    // Clears both the List and the Dictionary
    public void ClearListAndDictionary()
    {
        // Lists are emptied in place here, while the Reload methods replace them with new parser
        // output.
        _parsedClassDatasList.Clear();
        _parsedSkillDatasList.Clear();
        _parsedItemDatasList.Clear();
        _parsedConvoDatasList.Clear();
        _parsedPortraitDatasList.Clear();
        _parsedQuestDatasList.Clear();
        _parsedCombatEntriesDatasList.Clear();
        _parsedGameTermEntriesDatasList.Clear();

        // Cleared through the properties, which return the same dictionary objects as the private
        // fields.
        ParsedClassDatasDict.Clear();
        ParsedSkillDatasDict.Clear();
        ParsedItemDatasDict.Clear();
        ParsedConvoDatasDict.Clear();
        ParsedPortraitDatasDict.Clear();
        ParsedQuestDatasDict.Clear();
        ParsedCombatEntriesDatasDict.Clear();
        ParsedGameTermEntriesDatasDict.Clear();
    }



    #endregion



    // Attempts to look for requested data. If the data does not exist
    // inside our dictionary, we should get a null return value.
    // I use this to check for keys and make sure it exists within our dictionary.
    #region Retrieve Data
    public ParsedClassData GetParsedClassData(Classes.Job className)
    {
        ReloadDictionaryOnceOnly();
        ParsedClassData returnData = null;
        // TryGetValue leaves returnData null on a miss, so null is the only sign of an unknown
        // key; a caller that uses the result unchecked gets a NullReferenceException.
        ParsedClassDatasDict.TryGetValue(className, out returnData);
        // Logging both sizes tells the cases apart: a dictionary of 0 with a non-empty list means
        // that table was not rebuilt after its list was replaced, while equal sizes mean the key
        // is simply absent from the data.
        if (returnData == null)
        {
            Debug.LogWarning(className + " does not exist in Dictionary. Dictionary Size: " +
                ParsedClassDatasDict.Count + " List Size: " + _parsedClassDatasList.Count);
        }
        return returnData;
    }

    public ParsedPortraitData GetParsedPortraitData(CharacterNames charName)
    {
        ReloadDictionaryOnceOnly();
        ParsedPortraitData returnData = null;
        ParsedPortraitDatasDict.TryGetValue(charName, out returnData);
        if (returnData == null)
        {
            Debug.LogWarning(charName + " does not exist in Dictionary. Dictionary Size: " +
                ParsedPortraitDatasDict.Count + " List Size: " + _parsedPortraitDatasList.Count);
        }
        return returnData;
    }

    public ParsedSkillData GetParsedSkillData(SkillNames skillName)
    {
        ReloadDictionaryOnceOnly();
        ParsedSkillData returnData = null;
        ParsedSkillDatasDict.TryGetValue(skillName, out returnData);
        if (returnData == null)
        {
            Debug.LogWarning(skillName.ToString() + " does not exist in Dictionary. Dictionary Size: " +
                ParsedSkillDatasDict.Count + " List Size: " + _parsedSkillDatasList.Count);
        }
        return returnData;
    }

    public ParsedItemData GetParsedItemData(ItemNames itemName)
    {
        ReloadDictionaryOnceOnly();
        ParsedItemData returnData = null;
        ParsedItemDatasDict.TryGetValue(itemName, out returnData);
        if (returnData == null)
        {
            Debug.LogWarning(itemName.ToString() + " does not exist in Dictionary. Dictionary Size: " +
                ParsedItemDatasDict.Count + " List Size: " + _parsedItemDatasList.Count);
        }
        return returnData;
    }

    /// <summary>
    /// Rows whose key ConvoParser could not recognise are stored under NONE, so asking for NONE can
    /// return such a row.
    /// </summary>
    public ParsedConvoData GetParsedConvoData(ConvoKeys convoKey)
    {
        ReloadDictionaryOnceOnly();
        ParsedConvoData returnData = null;
        ParsedConvoDatasDict.TryGetValue(convoKey, out returnData);
        if (returnData == null)
        {
            Debug.LogWarning(convoKey.ToString() + " does not exist in Dictionary. Dictionary Size: " +
                ParsedConvoDatasDict.Count + " List Size: " + _parsedConvoDatasList.Count);
        }
        return returnData;
    }

    public ParsedQuestData GetParsedQuestData(Quest.QuestID questID)
    {
        ReloadDictionaryOnceOnly();
        ParsedQuestData returnData = null;
        ParsedQuestDatasDict.TryGetValue(questID, out returnData);
        if (returnData == null)
        {
            Debug.LogWarning(questID.ToString() + " does not exist in Dictionary. Dictionary Size: " +
                ParsedQuestDatasDict.Count + " List Size: " + _parsedQuestDatasList.Count);
        }
        return returnData;
    }

    /// <summary>
    /// Ids are entry positions counted from 0 after the single header line, so any id below 0, or
    /// equal to or above the entry count, returns null.
    /// </summary>
    public ParsedCombatEntriesData GetCombatEntriesData(int combatEntriesID)
    {
        ReloadDictionaryOnceOnly();
        ParsedCombatEntriesData returnData = null;
        ParsedCombatEntriesDatasDict.TryGetValue(combatEntriesID, out returnData);
        if (returnData == null)
        {
            Debug.LogWarning(combatEntriesID.ToString() + " does not exist in Dictionary. Dictionary Size: " +
                ParsedCombatEntriesDatasDict.Count + " List Size: " + _parsedCombatEntriesDatasList.Count);
        }
        return returnData;
    }

    public ParsedGameTermEntriesData GetGameTermEntriesData(int gameTermEntriesID)
    {
        ReloadDictionaryOnceOnly();
        ParsedGameTermEntriesData returnData = null;
        ParsedGameTermEntriesDatasDict.TryGetValue(gameTermEntriesID, out returnData);
        if (returnData == null)
        {
            Debug.LogWarning(gameTermEntriesID.ToString() + " does not exist in Dictionary. Dictionary Size: " +
                ParsedGameTermEntriesDatasDict.Count + " List Size: " + _parsedGameTermEntriesDatasList.Count);
        }
        return returnData;
    }
    #endregion 
}
