/*
 * Builds one tower encounter or conversation. Each constructor first calls BasicInit to reset the
 * type, flags and lists. It then either fills the paired characters and characterPositions lists
 * with enemy Character objects or passes conversation data to the chat menu. Random fights go
 * through InitGameEvent, which picks an Elf, Fire or Castle generator from the tower theme and
 * then a per-floor method that rolls enemy types with UnityEngine.Random. Scripted fights and
 * demon souls get fixed rosters. Index i of characterPositions places index i of characters, and
 * state is shared through the DemonRebellion and PlayerController singletons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Classes;

/// <summary>
/// System.Serializable lets Unity's serializer store the public fields. The private _floorNumber
/// has no SerializeField attribute, so Unity's default rules leave it out of serialized data.
/// </summary>
[System.Serializable]
public class GameEvent 
{
    /// <summary>
    /// BasicInit and ChangeGameEventType set this. The floor 12–14 and castle floor 2–4 generators
    /// read it to tell BOSS events apart, so it must already hold the final type when they run.
    /// </summary>
    public GameEventType gameEventType;
    /// <summary>
    /// The only write in this class sets it to true for ENTRANCE events in InitGameEvent. Every
    /// other path leaves the default false.
    /// </summary>
    public bool isEventComplete;
    /// <summary>
    /// BasicInit sets additEventProcd back to false on every construction. Nothing else in this
    /// class reads or writes it.
    /// </summary>
    public bool additEventProcd = false;

    /// <summary>
    /// This is the enemy roster. BasicInit replaces it with a new empty list each time, so nothing
    /// added before a BasicInit call survives it. Every adding path appends one position for each
    /// character. Readers can rely on characters.Count equalling characterPositions.Count and on
    /// matching indexes.
    /// </summary>
    public List<Character> characters;
    /// <summary>
    /// This runs parallel to characters. In the loop-based floor methods the positions are appended
    /// after the loop in a fixed order: with LEFT, RIGHT, MIDDLE, the first rolled enemy stands
    /// LEFT and the third stands MIDDLE.
    /// </summary>
    public List<EnemyPositions> characterPositions;
    /// <summary>
    /// Only InitGameEvent writes this. Events built by the other constructors keep the default 0.
    /// The per-floor dispatchers read it both to choose a method and inside the level formula.
    /// </summary>
    private int _floorNumber;

    /// <summary>
    /// Builds a floor encounter for an explicit floor number instead of DemonRebellion's current
    /// floor. It routes straight into InitGameEvent, which does the reset and the theme and floor
    /// dispatch.
    /// </summary>
    public GameEvent(int floorNumber, GameEventType gameEventType_)
    {
        InitGameEvent(floorNumber, gameEventType_);
    }


    //costructor that gets called on events that don't have pre-defined characters (RANDOM/PROLOGUE_BATTLE etc.)
    public GameEvent(GameEventType eventType)
    {
        // Any type except RANDOM is handled as a scripted fight. The reset happens here, and the
        // shared EventFight flags are raised before the roster branches below run.
        if (eventType != GameEventType.RANDOM)
        {
            // BasicInit creates the two lists, so it has to run before any branch calls
            // characters.Add or characterPositions.Add. Without it those calls would hit null
            // lists.
            BasicInit(eventType);
            // These writes happen for every non-RANDOM type, including a type that matches none of
            // the roster branches below. Such an event ends with EventFight true, EventFightType
            // set and both lists empty.
            DemonRebellion.Instance.EventFight = true;
            DemonRebellion.Instance.EventFightType = eventType;
        }

        if (eventType == GameEventType.RANDOM)
        {
            // RANDOM reuses the normal floor generator with the current DemonRebellion floor and
            // the BATTLE type. InitGameEvent performs its own BasicInit, and this path leaves
            // EventFight and EventFightType untouched.
            InitGameEvent(DemonRebellion.Instance.FloorNumber, GameEventType.BATTLE);
        }
        else if(eventType == GameEventType.PROLOGUE_BATTLE)
        {
            // The PROLOGUE_BATTLE roster has five enemies, all at level 1. The leader is a male
            // guard class at MIDDLE. Two female guard defenders stand RIGHT and LEFT, and two male
            // guard soldiers stand at the two back-middle slots.
            Character officerRicardo = new Character("P-Officer", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 1, true);
            // Only the leader gets a SetUpTempMaxHP call, here with 100. The other four are built
            // from class data and level alone.
            officerRicardo.SetUpTempMaxHP(100);

            // The leader goes into both lists first, so index 0 of each list describes it. Later
            // code that pairs the lists by index depends on this order.
            characters.Add(officerRicardo);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("P-Defender A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 1, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("P-Defender B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 1, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("P-Soldier A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 1, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("P-Soldier B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 1, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }
        else if (eventType == GameEventType.NIXI_MASTER_BATTLE)
        {
            // The NIXI_MASTER_BATTLE roster puts all five enemies at level 14. The leader uses the
            // Combat_Incarnate class with SetUpTempMaxHP(500). Base Fire_Fox classes take RIGHT
            // and LEFT, and base Fire_Cat classes take the back-middle slots.
            Character nixiMaster = new Character("Nixi's Master", DataManager.Instance.GetParsedClassData(Job.Combat_Incarnate), DataManager.Instance.GetParsedPortraitData(CharacterNames.Joey), 14, true);
            nixiMaster.SetUpTempMaxHP(500);

            characters.Add(nixiMaster);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("Fire Fox A", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), 14, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Fire Fox B", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), 14, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("Fire Cat A", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), 14, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("Fire Cat B", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), 14, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }
        else if (eventType == GameEventType.NEW_INCARNATE_BATTLE_1)
        {
            // NEW_INCARNATE_BATTLE_1 uses the same five-guard layout as the prologue, but every
            // member is level 36 and the leader gets SetUpTempMaxHP(2440).
            Character officerRicardo = new Character("P-Officer", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 36, true);
            officerRicardo.SetUpTempMaxHP(2440);

            characters.Add(officerRicardo);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("P-Defender A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 36, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("P-Defender B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 36, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("P-Soldier A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 36, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("P-Soldier B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 36, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }
        else if (eventType == GameEventType.NEW_INCARNATE_BATTLE_2)
        {
            // NEW_INCARNATE_BATTLE_2 differs from the first battle in two ways. Its leader uses
            // the female guard class and portrait, and it has SetUpTempMaxHP(3440) instead of
            // 2440. Levels stay at 36.
            Character officerRicardo = new Character("P-Officer", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 36, true);
            officerRicardo.SetUpTempMaxHP(3440);

            characters.Add(officerRicardo);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("P-Defender A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 36, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("P-Defender B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 36, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("P-Soldier A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 36, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("P-Soldier B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 36, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }
        else if (eventType == GameEventType.AMBUSH_BATTLE)
        {
            // AMBUSH_BATTLE is led by the King_Right_Hand class at level 38 with
            // SetUpTempMaxHP(5480). The four guards around it are also level 38, in the usual
            // MIDDLE, RIGHT, LEFT and back-middle order.
            Character kingsRightHand = new Character("King's Right Hand", DataManager.Instance.GetParsedClassData(Job.King_Right_Hand), DataManager.Instance.GetParsedPortraitData(CharacterNames.King_Right_Hand), 38, true);
            kingsRightHand.SetUpTempMaxHP(5480);

            characters.Add(kingsRightHand);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("P-Defender A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 38, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("P-Defender B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 38, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("P-Soldier A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 38, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("P-Soldier B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 38, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }
        else if (eventType == GameEventType.DEFEND_GATE_1)
        {
            // DEFEND_GATE_1 has a male guard leader with SetUpTempMaxHP(5080) and four female
            // guard defenders, all at level 40. The defenders fill RIGHT, LEFT and the two
            // back-middle slots.
            Character officerRicardo = new Character("P-Officer", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 40, true);
            officerRicardo.SetUpTempMaxHP(5080);

            characters.Add(officerRicardo);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("P-Defender A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 40, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("P-Defender B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 40, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("P-Defender C", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 40, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("P-Defender D", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 40, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }
        else if (eventType == GameEventType.DEFEND_GATE_2)
        {
            // DEFEND_GATE_2 mirrors the first gate battle with the genders swapped: a female guard
            // leader, still at 5080, and four male guard soldiers, all at level 40.
            Character officerRicardo = new Character("P-Officer", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 40, true);
            officerRicardo.SetUpTempMaxHP(5080);

            characters.Add(officerRicardo);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("P-Soldier A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 40, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("P-Soldier B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 40, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("P-Soldier C", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 40, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("P-Soldier D", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 40, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }
        else if (eventType == GameEventType.DEFEND_GATE_3)
        {
            // DEFEND_GATE_3 raises the level to 42. The King_Left_Hand class leads with
            // SetUpTempMaxHP(7340), backed by two female defenders and two male soldiers.
            Character snakeQueen = new Character("Snake Queen", DataManager.Instance.GetParsedClassData(Job.King_Left_Hand), DataManager.Instance.GetParsedPortraitData(CharacterNames.King_Left_Hand), 42, true);
            snakeQueen.SetUpTempMaxHP(7340);

            characters.Add(snakeQueen);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("P-Defender A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 42, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("P-Defender B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 42, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("P-Soldier A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 42, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("P-Soldier B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 42, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }
        else if (eventType == GameEventType.ROAD_TO_PANDEMONIUM_1)
        {
            // ROAD_TO_PANDEMONIUM_1 has a male guard leader at level 42 with SetUpTempMaxHP(6340)
            // and four male guard soldiers in the remaining slots.
            Character officerRicardo = new Character("P-Officer", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 42, true);
            officerRicardo.SetUpTempMaxHP(6340);

            characters.Add(officerRicardo);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("P-Soldier A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 42, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("P-Soldier B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 42, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("P-Soldier C", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 42, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("P-Soldier D", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 42, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }
        else if (eventType == GameEventType.ROAD_TO_PANDEMONIUM_2)
        {
            // ROAD_TO_PANDEMONIUM_2 keeps the same leader, level and 6340 max HP as the first road
            // battle, but the four followers are female guard defenders.
            Character officerRicardo = new Character("P-Officer", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 42, true);
            officerRicardo.SetUpTempMaxHP(6340);

            characters.Add(officerRicardo);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("P-Defender A", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 42, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("P-Defender B", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 42, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("P-Defender C", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 42, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("P-Defender D", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 42, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }


        else if (eventType == GameEventType.JOEY_2)
        {
            // The JOEY_2 roster is at level 58. A Combat_Incarnate leader gets
            // SetUpTempMaxHP(18000), with veteran fox classes on the flanks and veteran cat
            // classes behind. Castle floor 2 boss generation checks for this event's completion.
            Character incarnate = new Character("Incarnate", DataManager.Instance.GetParsedClassData(Job.Combat_Incarnate), DataManager.Instance.GetParsedPortraitData(CharacterNames.Joey), 58, true);
            incarnate.SetUpTempMaxHP(18000);

            characters.Add(incarnate);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("Fire Fox A", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Fox), 58, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Fire Fox B", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Fox), 58, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("Fire Cat A", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Cat), 58, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("Fire Cat B", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Cat), 58, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }

        else if (eventType == GameEventType.WEREWOLF_2)
        {
            // WEREWOLF_2 uses the King_Right_Hand class and portrait for its leader at level 64
            // with SetUpTempMaxHP(25000), plus veteran wolves and cats. Castle floor 3 boss
            // generation waits on this event.
            Character werewolf = new Character("Werewolf", DataManager.Instance.GetParsedClassData(Job.King_Right_Hand), DataManager.Instance.GetParsedPortraitData(CharacterNames.King_Right_Hand), 64, true);
            werewolf.SetUpTempMaxHP(25000);

            characters.Add(werewolf);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("Fire Wolf A", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Wolf), 64, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Fire Wolf B", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Wolf), 64, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("Fire Cat A", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Cat), 64, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("Fire Cat B", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Cat), 64, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }

        else if (eventType == GameEventType.SNAKE_QUEEN_2)
        {
            // SNAKE_QUEEN_2 is at level 70. A King_Left_Hand leader gets SetUpTempMaxHP(32000),
            // with veteran wolves in front and veteran elf fairies behind. Castle floor 4 boss
            // generation waits on this event.
            Character snakeQueen = new Character("Snake Queen", DataManager.Instance.GetParsedClassData(Job.King_Left_Hand), DataManager.Instance.GetParsedPortraitData(CharacterNames.King_Left_Hand), 70, true);
            snakeQueen.SetUpTempMaxHP(32000);

            characters.Add(snakeQueen);
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("Fire Wolf A", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Wolf), 70, true));
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Fire Wolf B", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Wolf), 70, true));
            characterPositions.Add(EnemyPositions.LEFT);

            characters.Add(new Character("Elf Fairy A", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Fairy), 70, true));
            characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

            characters.Add(new Character("Elf Fairy B", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Fairy), 70, true));
            characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
        }
        else if (eventType == GameEventType.KING)
        {
            // KING and KING_2 are lone enemies at MIDDLE. KING uses the Pandemonium_King class at
            // level 72 with 42000. KING_2 uses the Pandemonium_King_2 class and portrait at level
            // 74 with 55000.
            Character pandemoniumKing = new Character("Pandemonium King", DataManager.Instance.GetParsedClassData(Job.Pandemonium_King), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_King), 72, true);
            pandemoniumKing.SetUpTempMaxHP(42000);

            characters.Add(pandemoniumKing);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (eventType == GameEventType.KING_2)
        {
            Character pandemoniumKing = new Character("Pandemonium King", DataManager.Instance.GetParsedClassData(Job.Pandemonium_King_2), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_King_2), 74, true);
            pandemoniumKing.SetUpTempMaxHP(55000);

            characters.Add(pandemoniumKing);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (eventType == GameEventType.DEMON_LUNA)
        {
            // DEMON_LUNA is a single enemy at level 90 with SetUpTempMaxHP(65000). Elf and fire
            // floor 12 boss generation check whether the player has completed this event.
            Character demonLuna = new Character("Demon Luna", DataManager.Instance.GetParsedClassData(Job.Demon_Luna), DataManager.Instance.GetParsedPortraitData(CharacterNames.Demon_Luna), 90, true);
            demonLuna.SetUpTempMaxHP(65000);

            characters.Add(demonLuna);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (eventType == GameEventType.DEMON_RYUU)
        {
            // DEMON_RYUU is a single enemy at level 95 with SetUpTempMaxHP(90000). Floor 13 boss
            // generation in both themes checks for its completion.
            Character demonRyuu = new Character("Demon Ryuu", DataManager.Instance.GetParsedClassData(Job.Demon_Ryuu), DataManager.Instance.GetParsedPortraitData(CharacterNames.Demon_Ryuu), 95, true);
            demonRyuu.SetUpTempMaxHP(90000);

            characters.Add(demonRyuu);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (eventType == GameEventType.FIRE_GUARDIAN)
        {
            // FIRE_GUARDIAN builds two level-99 enemies: the guardian with 140000 at MID_RIGHT and
            // its pet with 100000 at LEFT. Fire floor 14 boss generation checks this event.
            Character fireGuardian = new Character("Fire Guardian", DataManager.Instance.GetParsedClassData(Job.Fire_Guardian), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Guardian), 99, true);
            fireGuardian.SetUpTempMaxHP(140000);
            characters.Add(fireGuardian);
            characterPositions.Add(EnemyPositions.MID_RIGHT);

            // Reassigning the local variable does not change the guardian already stored in
            // characters. The list holds the first object's reference, so the pet becomes a
            // separate second entry.
            fireGuardian = new Character("Fire Guardian's Pet", DataManager.Instance.GetParsedClassData(Job.Fire_Guardian_Pet), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Guardian_Pet), 99, true);
            fireGuardian.SetUpTempMaxHP(100000);
            characters.Add(fireGuardian);
            characterPositions.Add(EnemyPositions.LEFT);
        }
        else if (eventType == GameEventType.ELF_GUARDIAN)
        {
            // ELF_GUARDIAN builds three level-99 enemies: the guardian with 160000 at MID_RIGHT,
            // and two mini elves with 90000 each at LEFT and MIDDLE. Elf floor 14 boss generation
            // checks this event.
            Character elfGuardian = new Character("Elf Guardian", DataManager.Instance.GetParsedClassData(Job.Elf_Guardian), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Guardian), 99, true);
            elfGuardian.SetUpTempMaxHP(160000);
            characters.Add(elfGuardian);
            characterPositions.Add(EnemyPositions.MID_RIGHT);

            elfGuardian = new Character("Mini Blue Elf", DataManager.Instance.GetParsedClassData(Job.Mini_Blue_Elf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Mini_Blue_Elf), 99, true);
            elfGuardian.SetUpTempMaxHP(90000);
            characters.Add(elfGuardian);
            characterPositions.Add(EnemyPositions.LEFT);

            elfGuardian = new Character("Mini Red Elf", DataManager.Instance.GetParsedClassData(Job.Mini_Red_Elf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Mini_Red_Elf), 99, true);
            elfGuardian.SetUpTempMaxHP(90000);
            characters.Add(elfGuardian);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (eventType == GameEventType.DEMON_GOD_1)
        {
            // In DEMON_GOD_1 the Pandemonium_King_2 class leads at level 98 with 50000 from
            // BACK_MID. The Demon_Ryuu and Demon_Luna classes flank it at level 99 with only 15000
            // each, far below their solo fights.
            Character demonGod = new Character("Demon God", DataManager.Instance.GetParsedClassData(Job.Pandemonium_King_2), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_King_2), 98, true);
            demonGod.SetUpTempMaxHP(50000);
            characters.Add(demonGod);
            characterPositions.Add(EnemyPositions.BACK_MID);

            demonGod = new Character("Demon Ryuu", DataManager.Instance.GetParsedClassData(Job.Demon_Ryuu), DataManager.Instance.GetParsedPortraitData(CharacterNames.Demon_Ryuu), 99, true);
            demonGod.SetUpTempMaxHP(15000);
            characters.Add(demonGod);
            characterPositions.Add(EnemyPositions.LEFT);

            demonGod = new Character("Demon Luna", DataManager.Instance.GetParsedClassData(Job.Demon_Luna), DataManager.Instance.GetParsedPortraitData(CharacterNames.Demon_Luna), 99, true);
            demonGod.SetUpTempMaxHP(15000);
            characters.Add(demonGod);
            characterPositions.Add(EnemyPositions.RIGHT);
        }
        else if (eventType == GameEventType.DEMON_GOD_2)
        {
            // DEMON_GOD_2 is a single Pandemonium_King_2-class enemy at level 99 with
            // SetUpTempMaxHP(300000), placed at MIDDLE.
            Character demonGod = new Character("Demon God", DataManager.Instance.GetParsedClassData(Job.Pandemonium_King_2), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_King_2), 99, true);
            demonGod.SetUpTempMaxHP(300000);
            characters.Add(demonGod);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }

    }

    //constructor used for special chats
    public GameEvent(ParsedConvoData convoData)
    {
        // Every event built from raw conversation data is typed PROLOGUE, whatever the data is. It
        // has no enemies, and it still sets CanEscapeFromBattle through BasicInit.
        BasicInit(GameEventType.PROLOGUE);
        ChatMenu chatMenu = MenuController.Instance.ChatMenu;
        // The chat menu is taken from the MenuController singleton and started at once, inside the
        // constructor. Creating the object therefore starts the conversation as a side effect.
        chatMenu.Init(convoData);
    }

    public GameEvent(ConvoKeys key, GameEventType eventType)
    {
        // The reset runs for any event type passed in. After it, only PROLOGUE and PROLOGUE_2_CHAT
        // do more work. Any other type gives an event with empty lists and no conversation.
        BasicInit(eventType);

        if(eventType == GameEventType.PROLOGUE)
        {
            // PROLOGUE can also change the background and music for certain keys before opening
            // the chat. PROLOGUE_2_CHAT opens the chat only.
            PrologueEvent(key);
        }
        else if(eventType == GameEventType.PROLOGUE_2_CHAT)
        {
            PrologueEvent2Chat(key);
        }
    }

    /// <summary>
    /// Builds a one-enemy BATTLE event from a demon soul item. The soul's key picks the class and
    /// portrait, and the current DemonRebellion floor together with the tier words in the key sets
    /// the level.
    /// </summary>
    public GameEvent(Item demonSoul)
    {
        BasicInit(GameEventType.BATTLE);

        Character demonChar = null;

        // Level 1 is the fallback for every floor other than 5, 10 and 14. For example, a base
        // fire fox soul used on floor 3 produces a level-1 Fire Fox.
        int eventLevel = 1;

        // Floor 5 levels are 50 for veteran souls, 99 for master souls and 16 for the rest. A
        // Master_Elf_Fairy_Soul key lowercases to text containing "master", so it gives level 99.
        if (DemonRebellion.Instance.FloorNumber == 5)
        {
            // The test is on the key's lowercased text, so casing in the key does not matter.
            // "veteran" is checked before "master", so a key containing both words gets the
            // veteran level.
            if (demonSoul.itemDictionaryKey.ToString().ToLower().Contains("veteran"))
            {
                eventLevel = 50;
            }
            else if (demonSoul.itemDictionaryKey.ToString().ToLower().Contains("master"))
            {
                eventLevel = 99;
            }
            else
            {
                eventLevel = 16;
            }
        }
        // These checks are separate ifs, not else-ifs. Only the block matching the current floor
        // number changes eventLevel, because the floor values 5, 10 and 14 are exclusive.
        if (DemonRebellion.Instance.FloorNumber == 10)
        {
            if (demonSoul.itemDictionaryKey.ToString().ToLower().Contains("veteran"))
            {
                eventLevel = 50;
            }
            else if (demonSoul.itemDictionaryKey.ToString().ToLower().Contains("master"))
            {
                eventLevel = 99;
            }
            else
            {
                eventLevel = 34;
            }
        }
        // Floor 14 is the only floor that gives veteran souls 70 instead of 50. Base souls there
        // get 34, the same as floor 10. For example, Veteran_Fire_Cat_Soul on floor 14 gives a
        // level-70 Fire Cat.
        if (DemonRebellion.Instance.FloorNumber == 14)
        {
            if (demonSoul.itemDictionaryKey.ToString().ToLower().Contains("veteran"))
            {
                eventLevel = 70;
            }
            else if (demonSoul.itemDictionaryKey.ToString().ToLower().Contains("master"))
            {
                eventLevel = 99;
            }
            else
            {
                eventLevel = 34;
            }
        }


        // Each base, veteran and master soul maps to its matching Job and CharacterNames entry and
        // uses the eventLevel worked out above. Tiers share a display name, so a master elf archer
        // is still shown as "Elf Archer".
        if (demonSoul.itemDictionaryKey == ItemNames.Elf_Archer_Soul)
        {
            demonChar = new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Elf_Warrior_Soul)
        {
            demonChar = new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Elf_Fairy_Soul)
        {
            demonChar = new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Fairy), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Veteran_Elf_Archer_Soul)
        {
            demonChar = new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Archer), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Veteran_Elf_Warrior_Soul)
        {
            demonChar = new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Warrior), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Veteran_Elf_Fairy_Soul)
        {
            demonChar = new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Fairy), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Master_Elf_Archer_Soul)
        {
            demonChar = new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Archer), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Master_Elf_Warrior_Soul)
        {
            demonChar = new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Warrior), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Master_Elf_Fairy_Soul)
        {
            demonChar = new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Fairy), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Fire_Fox_Soul)
        {
            demonChar = new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Fire_Cat_Soul)
        {
            demonChar = new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Fire_Wolf_Soul)
        {
            demonChar = new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Wolf), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Veteran_Fire_Fox_Soul)
        {
            demonChar = new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Fox), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Veteran_Fire_Cat_Soul)
        {
            demonChar = new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Cat), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Veteran_Fire_Wolf_Soul)
        {
            demonChar = new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Wolf), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Master_Fire_Fox_Soul)
        {
            demonChar = new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Fox), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Master_Fire_Cat_Soul)
        {
            demonChar = new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Cat), eventLevel, true);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Master_Fire_Wolf_Soul)
        {
            demonChar = new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Wolf), eventLevel, true);
        }

        else if (demonSoul.itemDictionaryKey == ItemNames.Fire_Guardian_Soul)
        {
            // The two guardian souls ignore eventLevel. They are fixed at level 99 and get the
            // same SetUpTempMaxHP values as the FIRE_GUARDIAN and ELF_GUARDIAN scripted fights,
            // 140000 and 160000.
            demonChar = new Character("Fire Guardian", DataManager.Instance.GetParsedClassData(Job.Fire_Guardian), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Guardian), 99, true);
            demonChar.SetUpTempMaxHP(140000);
        }
        else if (demonSoul.itemDictionaryKey == ItemNames.Elf_Guardian_Soul)
        {
            demonChar = new Character("Elf Guardian", DataManager.Instance.GetParsedClassData(Job.Elf_Guardian), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Guardian), 99, true);
            demonChar.SetUpTempMaxHP(160000);
        }
        else
        {
            // A soul key with no branch here only logs. demonChar stays null, so the guard below
            // adds nothing and the event keeps empty lists.
            Debug.Log("Not implemented! " + demonSoul.itemDictionaryKey.ToString());
        }
        
        // Only a matched soul reaches the lists. It is flagged isSummoned before being added, and
        // it is always placed at MIDDLE as the single entry at index 0.
        if(demonChar != null)
        {
            demonChar.isSummoned = true;
            characters.Add(demonChar);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
    }

    /// <summary>
    /// This is the shared path for floor-based events. It records the floor, resets through
    /// BasicInit and fills enemies only for BATTLE and BOSS. ENTRANCE is marked complete, and any
    /// other type keeps empty lists.
    /// </summary>
    private void InitGameEvent(int floorNumber, GameEventType gameEventType_)
    {
        // The floor has to be stored before the dispatch below, because every per-floor generator
        // reads _floorNumber for both method choice and level. BasicInit leaves this field alone.
        _floorNumber = floorNumber;
        BasicInit(gameEventType_);

        if (gameEventType == GameEventType.ENTRANCE)
        {
            // An ENTRANCE event is complete from the moment it is created and gets no enemies.
            isEventComplete = true;
        }
        else if (gameEventType == GameEventType.BATTLE)
        {
            // BATTLE picks a generator family from DemonRebellion's current tower theme. Each
            // family then branches again on _floorNumber inside its dispatcher.
            if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.ELF)
            {
                ElfTowerBattleEvents();
            }
            else if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.FIRE)
            {
                FireTowerBattleEvents();
            }
            else if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.CASTLE)
            {
                CastleTowerBattleEvents();
            }
            else
            {
                // With a theme other than ELF, FIRE or CASTLE, both lists stay empty and only a
                // log line records the theme and type.
                Debug.Log("Not Implemented: " + DemonRebellion.Instance.TowerLevelTheme.ToString() + " " + gameEventType_.ToString());
            }
        }
        else if (gameEventType == GameEventType.BOSS)
        {
            // BOSS uses exactly the same theme dispatch as BATTLE. The difference shows only
            // inside the floor 12–14 and castle floor 2–4 methods, which read gameEventType and
            // may return without adding any enemies.
            if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.ELF)
            {
                ElfTowerBattleEvents();
            }
            else if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.FIRE)
            {
                FireTowerBattleEvents();
            }
            else if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.CASTLE)
            {
                CastleTowerBattleEvents();
            }
            else
            {
                Debug.Log("Not Implemented: " + DemonRebellion.Instance.TowerLevelTheme.ToString() + " " + gameEventType_.ToString());
            }
        }
    }

    /// <summary>
    /// Resets this object for reuse by every constructor path. Any roster built earlier is dropped,
    /// the event type is set, and the shared CanEscapeFromBattle flag on DemonRebellion is switched
    /// on.
    /// </summary>
    private void BasicInit(GameEventType gameEventType_)
    {
        additEventProcd = false;
        // New list instances are created rather than cleared, so code holding references to the
        // old lists keeps their contents. This object moves on to the fresh, empty pair.
        characters = new List<Character>();
        characterPositions = new List<EnemyPositions>();


        // The type is set here, before InitGameEvent branches on it and before any floor method
        // reads it for boss gating. A caller that later uses ChangeGameEventType does not rerun
        // that gating.
        gameEventType = gameEventType_;

        //by default we set this to true so that it's easier to change later when we're certain we want to restrict it
        DemonRebellion.Instance.CanEscapeFromBattle = true;
    }

    /// <summary>
    /// Adjusts scene presentation for a few specific conversation keys, then always opens the chat
    /// for the given key. Keys without a branch go straight to the chat with no background or music
    /// change.
    /// </summary>
    private void PrologueEvent(ConvoKeys key)
    {
        if(key == ConvoKeys.PROLOGUE_00001)
        {
            // The first prologue key sets the entrance background and starts BGM through
            // PlayBGMFadeStitch. It passes the onwards_a and onwards_b tracks, the bgm_onwards
            // config setting for each, and 0f as the last argument.
            MenuController.Instance.ChangeBGImage("Rebellion_Entrance");
            WSAudioManager.Instance.PlayBGMFadeStitch(
                WSAudioManager.BgmAudioName.onwards_a,
                DemonRebellion.Instance.ConfigSettings.bgm_onwards,
                WSAudioManager.BgmAudioName.onwards_b,
                DemonRebellion.Instance.ConfigSettings.bgm_onwards,
                0f);
        }
        else if(key == ConvoKeys.PROLOGUE_00010)
        {
            MenuController.Instance.ChangeBGImage("Rebellion_To_Tower");
        }
        else if (key == ConvoKeys.PROLOGUE_00200 || key == ConvoKeys.SAVE_NIXI_00200)
        {
            // Two different keys, PROLOGUE_00200 and SAVE_NIXI_00200, share the Inn background, so
            // both conversation routes open on the same scene.
            MenuController.Instance.ChangeBGImage("Inn");
        }

        // Opening the chat comes last, after any background and music change. The conversation
        // therefore starts on the updated scene. Convo data is fetched from DataManager by key.
        ChatMenu chatMenu = MenuController.Instance.ChatMenu;
        chatMenu.Init(DataManager.Instance.GetParsedConvoData(key));
    }

    /// <summary>
    /// The PROLOGUE_2_CHAT path looks up the convo data for the key and opens the chat. Unlike
    /// PrologueEvent, it makes no background or music change.
    /// </summary>
    private void PrologueEvent2Chat(ConvoKeys key)
    {
        ChatMenu chatMenu = MenuController.Instance.ChatMenu;
        chatMenu.Init(DataManager.Instance.GetParsedConvoData(key));
    }

    /// <summary>
    /// Changes only the type. The lists, _floorNumber, isEventComplete and additEventProcd stay as
    /// they were, and no floor generator runs again. A BATTLE roster relabelled as BOSS keeps its
    /// BATTLE enemies.
    /// </summary>
    public void ChangeGameEventType(GameEventType gameEventType_)
    {
        gameEventType = gameEventType_;
    }


    //  ==========    BEGIN ELF EVENT FUNCTIONS   ==========
    private void ElfTowerBattleEvents()
    {

        // Elf floors 1–14 map onto eleven generator methods. Floors 2–3 share one method, as do
        // floors 9–10.
        if (_floorNumber == 1)
        {
            FloorOneElf();
        }
        else if (_floorNumber == 2 || _floorNumber == 3)
        {
            FloorTwoToThreeElf();
        }
        else if (_floorNumber == 4)
        {
            FloorFourElf();
        }
        else if (_floorNumber == 5)
        {
            FloorFiveElf();
        }
        else if (_floorNumber == 6)
        {
            FloorSixElf();
        }
        else if (_floorNumber == 7)
        {
            FloorSevenElf();
        }
        else if (_floorNumber == 8)
        {
            FloorEightElf();
        }
        else if (_floorNumber == 9 || _floorNumber == 10)
        {
            FloorNineToTenElf();
        }
        else if (_floorNumber == 11)
        {
            FloorElevenElf();
        }
        else if (_floorNumber == 12)
        {
            FloorTwelveElf();
        }
        else if (_floorNumber == 13)
        {
            FloorThirteenElf();
        }
        else if (_floorNumber == 14)
        {
            FloorFourteenElf();
        }
        else
        {
            // Any floor outside 1–14, including 0, falls back to the floor-one elf roster and logs
            // an error. The level formula still uses the real floor, so floor 15 gives a level-30
            // enemy.
            FloorOneElf();
            UnityEngine.Debug.LogError("Other floors not implemented");
        }
    }

    /// <summary>
    /// This is the single-enemy floor. Each elf generator computes level as (floor 1 ? 1 : floor ×
    /// 2) plus tempLv. Here tempLv is 0, so floor 1 gives level 1.
    /// </summary>
    private void FloorOneElf()
    {
        int tempLv = 0;

        // Unity's integer Random.Range excludes its upper bound, so Range(0, 2) returns 0 or 1.
        // Archer and warrior are equally likely, and the else-if always matches one of them.
        int rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
        {
            characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (rand == 1)
        {
            characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
    }

    /// <summary>
    /// There are two enemies at MID_LEFT and MID_RIGHT. Half the time the roster is one archer and
    /// one warrior with a coin flip for which side the archer takes. The other half it is two
    /// warriors. Levels are 4 on floor 2 and 6 on floor 3.
    /// </summary>
    private void FloorTwoToThreeElf()
    {
        int tempLv = 0;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            // The first roll's variable is reused for the side roll. The outer branch has already
            // been chosen, so overwriting rand does not affect it.
            rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0)
            {
                characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                characterPositions.Add(EnemyPositions.MID_LEFT);

                characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                characterPositions.Add(EnemyPositions.MID_RIGHT);
            }
            else if (rand == 1)
            {
                characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                characterPositions.Add(EnemyPositions.MID_RIGHT);

                characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                characterPositions.Add(EnemyPositions.MID_LEFT);
            }

        }
        else if (rand == 1)
        {
            characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MID_LEFT);

            characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MID_RIGHT);
        }
    }

    /// <summary>
    /// Level is 4 × 2 + 0 = 8. Each of the two slots is a fair archer-or-warrior roll. The loop
    /// counts the whole list, so it depends on BasicInit having emptied characters beforehand.
    /// </summary>
    private void FloorFourElf()
    {
        int tempLv = 0;

        while (characters.Count < 2)
        {
            int rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0)
            {
                characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            }
            else
            {
                characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            }
        }

        // Positions are appended after the loop. The first rolled enemy therefore takes MID_LEFT
        // and the second takes MID_RIGHT.
        characterPositions.Add(EnemyPositions.MID_LEFT);
        characterPositions.Add(EnemyPositions.MID_RIGHT);
    }

    /// <summary>
    /// Level is 5 × 2 + 2 = 12. Half the time there are three random archers or warriors. Otherwise
    /// there are two random ones plus a guaranteed Elf Fairy at MIDDLE.
    /// </summary>
    private void FloorFiveElf()
    {
        int tempLv = 2;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            while (characters.Count < 3)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            // The three loop-rolled enemies are placed LEFT, RIGHT, MIDDLE in the order they were
            // added, so the third one stands in the middle.
            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (rand == 1)
        {
            while (characters.Count < 2)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);

            // The fairy is added after the two side positions are appended. That keeps it at index
            // 2 in both lists, matching its MIDDLE slot.
            characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Fairy), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
    }

    /// <summary>
    /// Same structure as floor 5 with tempLv 8. Level is 6 × 2 + 8 = 20, so the level jumps by 8
    /// over floor 5 with no change in layout.
    /// </summary>
    private void FloorSixElf()
    {
        int tempLv = 8;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            while (characters.Count < 3)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (rand == 1)
        {
            while (characters.Count < 2)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Fairy), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
    }

    /// <summary>
    /// Level is 7 × 2 + 8 = 22. Half the time there are four archers or warriors. Otherwise there
    /// are two of them plus two Elf Fairies. In both cases the fourth enemy's back slot is left or
    /// right by coin flip.
    /// </summary>
    private void FloorSevenElf()
    {
        int tempLv = 8;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            while (characters.Count < 4)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            // The loop's four enemies take LEFT, MIDDLE, RIGHT and one back-middle slot in
            // insertion order. Here the middle is the second enemy rolled, not the third as on
            // floors 5–6.
            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.MIDDLE);
            characterPositions.Add(EnemyPositions.RIGHT);

            // This is a separate roll from the one that picked the branch. The fourth enemy has an
            // even chance of BACK_MID_LEFT or BACK_MID_RIGHT, and the other back slot stays empty.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
        else if (rand == 1)
        {
            while (characters.Count < 2)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Fairy), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);

            // The second fairy is added before its position is decided. The pair stays aligned
            // because exactly one of the two back positions is appended right after.
            characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Fairy), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
    }

    /// <summary>
    /// Same layouts as floor 7, with tempLv raised to 10. Level is 8 × 2 + 10 = 26.
    /// </summary>
    private void FloorEightElf()
    {
        int tempLv = 10;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            while (characters.Count < 4)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.MIDDLE);
            characterPositions.Add(EnemyPositions.RIGHT);

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
        else if (rand == 1)
        {
            while (characters.Count < 2)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Fairy), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Fairy), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
    }

    /// <summary>
    /// This method covers two floors with tempLv 14. Floor 9 gives 9 × 2 + 14 = 32 and floor 10
    /// gives 10 × 2 + 14 = 34. Layouts match floors 7–8.
    /// </summary>
    private void FloorNineToTenElf()
    {
        int tempLv = 14;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            while (characters.Count < 4)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.MIDDLE);
            characterPositions.Add(EnemyPositions.RIGHT);

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
        else if (rand == 1)
        {
            while (characters.Count < 2)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Archer), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Fairy), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Fairy), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
    }

    /// <summary>
    /// From floor 11 the level formula and tempLv are dropped. All five enemies are master-tier at
    /// a fixed level 80, each with an equal one-in-three chance of archer, warrior or fairy.
    /// </summary>
    private void FloorElevenElf()
    {
        while (characters.Count < 5)
        {
            // Range(0, 3) yields 0, 1 or 2, and each value has a branch, so every pass adds one
            // enemy. The loop ends after exactly five passes on an empty list.
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Archer), 80, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Warrior), 80, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Fairy), 80, true));
            }
        }

        // Five positions fill the front row and both back-middle slots in roll order. The first
        // enemy is LEFT and the fifth is BACK_MID_RIGHT.
        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }

    /// <summary>
    /// Floor 12 uses master enemies at level 85. A BOSS event returns with empty lists until
    /// PlayerController reports DEMON_LUNA as completed. BATTLE events are never held back.
    /// </summary>
    private void FloorTwelveElf()
    {
        // The early return skips both the enemy loop and the position list, so the two lists stay
        // empty and still equal in length.
        if (gameEventType == GameEventType.BOSS && !PlayerController.Instance.IsGameEventCompleted(GameEventType.DEMON_LUNA))
        {
            return;
        }

        while (characters.Count < 5)
        {
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Archer), 85, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Warrior), 85, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Fairy), 85, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }

    /// <summary>
    /// Floor 13 matches floor 12 with level 92. The BOSS gate checks DEMON_RYUU instead.
    /// </summary>
    private void FloorThirteenElf()
    {
        if (gameEventType == GameEventType.BOSS && !PlayerController.Instance.IsGameEventCompleted(GameEventType.DEMON_RYUU))
        {
            return;
        }

        while (characters.Count < 5)
        {
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Archer), 92, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Warrior), 92, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Fairy), 92, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }

    /// <summary>
    /// Floor 14 uses level 99. The BOSS gate waits for ELF_GUARDIAN, the same event the elf
    /// guardian soul and scripted fight build.
    /// </summary>
    private void FloorFourteenElf()
    {
        if (gameEventType == GameEventType.BOSS && !PlayerController.Instance.IsGameEventCompleted(GameEventType.ELF_GUARDIAN))
        {
            return;
        }

        while (characters.Count < 5)
        {
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Archer), 99, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Warrior), 99, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Master_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Fairy), 99, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }
    //  ==========    END ELF EVENT FUNCTIONS     ==========


    //  ==========  BEGIN FIRE EVENT FUNCTIONS ==========

    private void FireTowerBattleEvents()
    {

        // The fire dispatcher has the same floor map as the elf one. Floors 2–3 and 9–10 share
        // methods, and floors 11–14 use fixed master-tier levels.
        if (_floorNumber == 1)
        {
            FloorOneFire();
        }
        else if (_floorNumber == 2 || _floorNumber == 3)
        {
            FloorTwoToThreeFire();
        }
        else if (_floorNumber == 4)
        {
            FloorFourFire();
        }
        else if (_floorNumber == 5)
        {
            FloorFiveFire();
        }
        else if (_floorNumber == 6)
        {
            FloorSixFire();
        }
        else if (_floorNumber == 7)
        {
            FloorSevenFire();
        }
        else if (_floorNumber == 8)
        {
            FloorEightFire();
        }
        else if (_floorNumber == 9 || _floorNumber == 10)
        {
            FloorNineToTenFire();
        }
        else if (_floorNumber == 11)
        {
            FloorElevenFire();
        }
        else if (_floorNumber == 12)
        {
            FloorTwelveFire();
        }
        else if (_floorNumber == 13)
        {
            FloorThirteenFire();
        }
        else if (_floorNumber == 14)
        {
            FloorFourteenFire();
        }
        else
        {
            // Floors outside 1–14 fall back to the floor-one fire roster. This path logs through
            // Debug.Log rather than the LogError the elf dispatcher uses, and the level formula
            // still uses the real floor number.
            FloorOneFire();
            UnityEngine.Debug.Log("Other floors not implemented");
        }
    }

    /// <summary>
    /// Builds one enemy at MIDDLE, a fox or cat by fair coin flip. Level is 1 on floor 1 and,
    /// through the fallback, floor × 2 anywhere else.
    /// </summary>
    private void FloorOneFire()
    {
        int tempLv = 0;

        int rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
        {
            characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (rand == 1)
        {
            characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
    }

    /// <summary>
    /// Half the time the roster is one fox and one cat, with a coin flip for which stands MID_LEFT.
    /// Otherwise it is two foxes, never two cats. Levels are 4 on floor 2 and 6 on floor 3.
    /// </summary>
    private void FloorTwoToThreeFire()
    {
        int tempLv = 0;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0)
            {
                characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                characterPositions.Add(EnemyPositions.MID_LEFT);

                characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                characterPositions.Add(EnemyPositions.MID_RIGHT);
            }
            else if (rand == 1)
            {
                characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                characterPositions.Add(EnemyPositions.MID_LEFT);

                characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                characterPositions.Add(EnemyPositions.MID_RIGHT);
            }

        }
        else if (rand == 1)
        {
            characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MID_LEFT);

            characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MID_RIGHT);
        }
    }

    /// <summary>
    /// Two random fox-or-cat enemies at level 8 are placed MID_LEFT then MID_RIGHT in roll order.
    /// As with the elf version, the loop assumes characters starts empty.
    /// </summary>
    private void FloorFourFire()
    {
        int tempLv = 0;

        while (characters.Count < 2)
        {
            int rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0)
            {
                characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            }
            else
            {
                characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            }
        }

        characterPositions.Add(EnemyPositions.MID_LEFT);
        characterPositions.Add(EnemyPositions.MID_RIGHT);
    }

    /// <summary>
    /// Level is 5 × 2 + 2 = 12. Half the time there are three foxes or cats. Otherwise there are
    /// two plus a Fire Wolf fixed at MIDDLE, the only way a wolf appears on floors 5–10.
    /// </summary>
    private void FloorFiveFire()
    {
        int rand = UnityEngine.Random.Range(0, 2);
        int tempLv = 2;

        if (rand == 0)
        {
            while (characters.Count < 3)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (rand == 1)
        {
            while (characters.Count < 2)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Wolf), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
    }

    /// <summary>
    /// Same as floor 5 but with tempLv 8, so enemies are level 6 × 2 + 8 = 20.
    /// </summary>
    private void FloorSixFire()
    {
        int tempLv = 8;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            while (characters.Count < 3)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
        else if (rand == 1)
        {
            while (characters.Count < 2)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Wolf), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);
        }
    }

    /// <summary>
    /// Level is 7 × 2 + 8 = 22. The four-enemy variants match the elf floor 7 layout, with Fire
    /// Wolves in place of Elf Fairies in the second branch.
    /// </summary>
    private void FloorSevenFire()
    {
        int tempLv = 8;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            while (characters.Count < 4)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.MIDDLE);
            characterPositions.Add(EnemyPositions.RIGHT);

            // An independent coin flip chooses which back-middle slot the fourth enemy uses. Only
            // one of the two back slots is filled.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
        else if (rand == 1)
        {
            while (characters.Count < 2)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Wolf), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);

            // The second wolf enters characters first, and the following flip appends its back
            // slot. That keeps index 3 paired in both lists.
            characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Wolf), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
    }

    /// <summary>
    /// Same layouts as floor 7 with tempLv 10, giving level 8 × 2 + 10 = 26.
    /// </summary>
    private void FloorEightFire()
    {
        int tempLv = 10;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            while (characters.Count < 4)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.MIDDLE);
            characterPositions.Add(EnemyPositions.RIGHT);

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
        else if (rand == 1)
        {
            while (characters.Count < 2)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Wolf), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Wolf), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
    }

    /// <summary>
    /// Floors 9 and 10 share this method with tempLv 14, so levels are 32 and 34. The second branch
    /// rolls fox on 0 and cat on 1, the reverse of the first branch. The odds are still even.
    /// </summary>
    private void FloorNineToTenFire()
    {
        int tempLv = 14;
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            while (characters.Count < 4)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.MIDDLE);
            characterPositions.Add(EnemyPositions.RIGHT);

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
        else if (rand == 1)
        {
            while (characters.Count < 2)
            {
                rand = UnityEngine.Random.Range(0, 2);
                if (rand == 0)
                {
                    characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Fox), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
                else
                {
                    characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Cat), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
                }
            }

            characterPositions.Add(EnemyPositions.LEFT);
            characterPositions.Add(EnemyPositions.RIGHT);

            characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Wolf), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Fire_Wolf), ((_floorNumber == 1 ? _floorNumber : _floorNumber * 2) + tempLv), true));
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
            }
            else
            {
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
            }
        }
    }

    /// <summary>
    /// Five master-tier fire enemies at level 80, each an even one-in-three pick of cat, fox or
    /// wolf, placed in the same five slots as the elf floors 11–14.
    /// </summary>
    private void FloorElevenFire()
    {
        while (characters.Count < 5)
        {
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Cat), 80, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Fox), 80, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Wolf), 80, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }

    /// <summary>
    /// Master fire enemies are level 85 here. As on elf floor 12, a BOSS event stays empty until
    /// DEMON_LUNA is completed.
    /// </summary>
    private void FloorTwelveFire()
    {
        if (gameEventType == GameEventType.BOSS && !PlayerController.Instance.IsGameEventCompleted(GameEventType.DEMON_LUNA))
        {
            return;
        }

        while (characters.Count < 5)
        {
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Cat), 85, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Fox), 85, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Wolf), 85, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }

    /// <summary>
    /// Level 92. A BOSS event is held back, with no enemies, until DEMON_RYUU is completed.
    /// </summary>
    private void FloorThirteenFire()
    {
        if (gameEventType == GameEventType.BOSS && !PlayerController.Instance.IsGameEventCompleted(GameEventType.DEMON_RYUU))
        {
            return;
        }

        while (characters.Count < 5)
        {
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Cat), 92, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Fox), 92, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Wolf), 92, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }

    /// <summary>
    /// Level 99. BOSS generation here depends on FIRE_GUARDIAN rather than ELF_GUARDIAN, matching
    /// the fire theme.
    /// </summary>
    private void FloorFourteenFire()
    {
        if (gameEventType == GameEventType.BOSS && !PlayerController.Instance.IsGameEventCompleted(GameEventType.FIRE_GUARDIAN))
        {
            return;
        }

        while (characters.Count < 5)
        {
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Cat), 99, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Fox), 99, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Master_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Fire_Wolf), 99, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }
    //  ==========  END FIRE EVENT FUNCTIONS    ==========

    //  ==========  BEGIN CASTLE EVENT FUNCTIONS    ==========

    private void CastleTowerBattleEvents()
    {

        // The castle theme maps floors 1 through 4 to their own methods. Floors outside 1–5 use
        // the floor-one castle roster and a Debug.Log line.
        if (_floorNumber == 1)
        {
            FloorOneCastle();
        }
        else if (_floorNumber == 2)
        {
            FloorTwoCastle();
        }
        else if (_floorNumber == 3)
        {
            FloorThreeCastle();
        }
        else if (_floorNumber == 4)
        {
            FloorFourCastle();
        }
        else if (_floorNumber == 5)
        {

        }
        else
        {
            FloorOneCastle();
            UnityEngine.Debug.Log("Other floors not implemented");
        }
    }

    /// <summary>
    /// Floor one of the castle has a one-time scripted roster. With type ASCEND or BOSS, and the
    /// PANDEMONIUM_00021 conversation not yet in playerData, it builds a fixed five-enemy lineup.
    /// Otherwise it rolls five guards.
    /// </summary>
    private void FloorOneCastle()
    {
        if (gameEventType == GameEventType.ASCEND || gameEventType == GameEventType.BOSS)
        {
            if(!PlayerController.Instance.playerData.HasSeenEvent(ConvoKeys.PANDEMONIUM_00021))
            {
                // The scripted leader is a female guard at level 52 with SetUpTempMaxHP(13200).
                // Veteran elf warriors hold the flanks and veteran elf fairies the back, all at
                // level 52.
                Character officerLovette = new Character("P-Officer", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 52, true);
                officerLovette.SetUpTempMaxHP(13200);

                characters.Add(officerLovette);
                characterPositions.Add(EnemyPositions.MIDDLE);

                characters.Add(new Character("Elf Warrior A", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Warrior), 52, true));
                characterPositions.Add(EnemyPositions.RIGHT);

                characters.Add(new Character("Elf Warrior B", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Warrior), 52, true));
                characterPositions.Add(EnemyPositions.LEFT);

                characters.Add(new Character("Elf Fairy A", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Fairy), 52, true));
                characterPositions.Add(EnemyPositions.BACK_MID_LEFT);

                characters.Add(new Character("Elf Fairy B", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Fairy), 52, true));
                characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);

                // The return stops the random guard loop below from adding to the lists. Without
                // it the event would have ten characters and ten positions.
                return;
            }
        }

        // In the random case each of five slots is an even pick between female and male elite
        // guards, all at level 50, placed LEFT, MIDDLE, RIGHT and then the two back-middle slots.
        while (characters.Count < 5)
        {
            int rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0)
            {
                characters.Add(new Character("P-Elite Defender", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 50, true));
            }
            else
            {
                characters.Add(new Character("P-Elite Guard", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 50, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }

    /// <summary>
    /// Castle floor 2 draws from five enemy kinds at level 54. A BOSS event stays empty until
    /// PlayerController reports the JOEY_2 event completed.
    /// </summary>
    private void FloorTwoCastle()
    {
        if (gameEventType == GameEventType.BOSS && !PlayerController.Instance.IsGameEventCompleted(GameEventType.JOEY_2))
        {
            return;
        }

        while (characters.Count < 5)
        {
            // Range(0, 5) gives 0–4, each tied to one of the two elite guards or a veteran archer,
            // warrior or fairy. Each has a one-in-five chance per slot.
            int rand = UnityEngine.Random.Range(0, 5);
            if (rand == 0)
            {
                characters.Add(new Character("P-Elite Defender", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 54, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("P-Elite Guard", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 54, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Archer), 54, true));
            }
            else if (rand == 3)
            {
                characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Warrior), 54, true));
            }
            else if (rand == 4)
            {
                characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Fairy), 54, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }

    /// <summary>
    /// Castle floor 3 adds veteran fire classes, for eight kinds at level 60. BOSS generation waits
    /// for WEREWOLF_2 to be completed.
    /// </summary>
    private void FloorThreeCastle()
    {
        if (gameEventType == GameEventType.BOSS && !PlayerController.Instance.IsGameEventCompleted(GameEventType.WEREWOLF_2))
        {
            return;
        }

        while (characters.Count < 5)
        {
            // Range(0, 8) yields 0–7, and each value has a branch, so every loop pass adds one
            // enemy. Each kind has a one-in-eight chance per slot.
            int rand = UnityEngine.Random.Range(0, 8);
            if (rand == 0)
            {
                characters.Add(new Character("P-Elite Defender", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 60, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("P-Elite Guard", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 60, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Archer), 60, true));
            }
            else if (rand == 3)
            {
                characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Warrior), 60, true));
            }
            else if (rand == 4)
            {
                characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Fairy), 60, true));
            }
            else if (rand == 5)
            {
                characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Fox), 60, true));
            }
            else if (rand == 6)
            {
                characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Cat), 60, true));
            }
            else if (rand == 7)
            {
                characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Wolf), 60, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }

    /// <summary>
    /// Castle floor 4 uses the same eight-way roll at level 66. A BOSS event stays empty until
    /// SNAKE_QUEEN_2 is completed.
    /// </summary>
    private void FloorFourCastle()
    {
        if (gameEventType == GameEventType.BOSS && !PlayerController.Instance.IsGameEventCompleted(GameEventType.SNAKE_QUEEN_2))
        {
            return;
        }

        while (characters.Count < 5)
        {
            int rand = UnityEngine.Random.Range(0, 8);
            if (rand == 0)
            {
                characters.Add(new Character("P-Elite Defender", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_F), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_F), 66, true));
            }
            else if (rand == 1)
            {
                characters.Add(new Character("P-Elite Guard", DataManager.Instance.GetParsedClassData(Job.Pandemonium_Guard_M), DataManager.Instance.GetParsedPortraitData(CharacterNames.Pandemonium_Guard_M), 66, true));
            }
            else if (rand == 2)
            {
                characters.Add(new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Archer), 66, true));
            }
            else if (rand == 3)
            {
                characters.Add(new Character("Elf Warrior", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Warrior), 66, true));
            }
            else if (rand == 4)
            {
                characters.Add(new Character("Elf Fairy", DataManager.Instance.GetParsedClassData(Job.Veteran_Elf_Fairy), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Elf_Fairy), 66, true));
            }
            else if (rand == 5)
            {
                characters.Add(new Character("Fire Fox", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Fox), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Fox), 66, true));
            }
            else if (rand == 6)
            {
                characters.Add(new Character("Fire Cat", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Cat), 66, true));
            }
            else if (rand == 7)
            {
                characters.Add(new Character("Fire Wolf", DataManager.Instance.GetParsedClassData(Job.Veteran_Fire_Wolf), DataManager.Instance.GetParsedPortraitData(CharacterNames.Veteran_Fire_Wolf), 66, true));
            }
        }

        characterPositions.Add(EnemyPositions.LEFT);
        characterPositions.Add(EnemyPositions.MIDDLE);
        characterPositions.Add(EnemyPositions.RIGHT);
        characterPositions.Add(EnemyPositions.BACK_MID_LEFT);
        characterPositions.Add(EnemyPositions.BACK_MID_RIGHT);
    }
    //  ==========  END CASTLE EVENT FUNCTIONS  ==========


    //  ==========  BEGIN TOWN EVENT FUNCTIONS  ==========

    private void TestHallwayBattles()
    {
        // Appends three level-1 elf warriors at MIDDLE, BACK_LEFT and BACK_RIGHT. It does not
        // reset the lists, so it relies on the caller having run BasicInit first, or it adds to
        // whatever roster already exists.
        characters.Add(new Character("Random Name 1", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), 1, true));
        characterPositions.Add(EnemyPositions.MIDDLE);

        characters.Add(new Character("Random Name 2", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), 1, true));
        characterPositions.Add(EnemyPositions.BACK_LEFT);

        characters.Add(new Character("Random Name 3", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), 1, true));
        characterPositions.Add(EnemyPositions.BACK_RIGHT);
    }

    private void ElfHallwayBattles()
    {
        // Unlike TestHallwayBattles, this method replaces both lists itself. It does not depend on
        // an earlier BasicInit and drops any roster already built.
        characters = new List<Character>();
        characterPositions = new List<EnemyPositions>();
        // Range(0, 2) gives 0 or 1. Either value leads to three level-1 elf warriors at MIDDLE,
        // BACK_LEFT and BACK_RIGHT, in that order in both lists.
        int rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            characters.Add(new Character("Random Name 1", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), 1, true));
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("Random Name 2", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), 1, true));
            characterPositions.Add(EnemyPositions.BACK_LEFT);

            characters.Add(new Character("Random Name 3", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), 1, true));
            characterPositions.Add(EnemyPositions.BACK_RIGHT);
        }
        else
        {
            characters.Add(new Character("Random Name 1", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), 1, true));
            characterPositions.Add(EnemyPositions.MIDDLE);

            characters.Add(new Character("Random Name 2", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), 1, true));
            characterPositions.Add(EnemyPositions.BACK_LEFT);

            characters.Add(new Character("Random Name 3", DataManager.Instance.GetParsedClassData(Job.Elf_Warrior), DataManager.Instance.GetParsedPortraitData(CharacterNames.Elf_Warrior), 1, true));
            characterPositions.Add(EnemyPositions.BACK_RIGHT);
        }
    }

    //  ==========  END TOWN EVENT FUNCTIONS    ==========

}
