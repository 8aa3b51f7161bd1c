using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Singleton that runs a battle: the turn order, each side's actions, and the end of the battle.
/// Items and support skills also go through here outside battle.
/// </summary>
public class BattleManager : MonoBehaviour {
    private static BattleManager instance;

    public static BattleManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = GameObject.Find("BattleManager");
                if (go == null)
                {
                    instance = new GameObject("BattleManager").AddComponent<BattleManager>();
                }
                else
                {
                    instance = go.GetComponent<BattleManager>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Frames an action waits so its numbers and shakes show before the next one.
    /// </summary>
    private const int ACTION_WAIT_FRAMES = 20;
    /// <summary>
    /// Hits of a skill whose key contains "Multi", each on a random living target.
    /// </summary>
    private const int MULTI_HITS = 3;
    /// <summary>
    /// Share of max HP, in percent, that poison or burn from an attack skill takes each turn; a
    /// Poison or Burn skill sets it by its power instead.
    /// </summary>
    private const float HIT_AILMENT_PERCENT = 10f;

    private static readonly string[] BUFF_KEYS = { "Attack", "Crit", "Defense", "Magic", "Speed" };
    private static readonly Stats[] BUFF_STATS = { Stats.ATK, Stats.CRIT, Stats.DEF, Stats.MAG, Stats.SPD };
    private static readonly string[] AILMENT_KEYS = { "Poison", "Burn", "Freeze", "Paralyze", "Confusion", "Provoke", "Berserk" };
    private static readonly StatusEffect[] AILMENTS = { StatusEffect.POISONED, StatusEffect.BURNED, StatusEffect.FROZEN, StatusEffect.PARALYZED, StatusEffect.CONFUSED, StatusEffect.PROVOKED, StatusEffect.BERSERK };

    public bool isBattling;

    private Reward _totalLootRewards = new Reward();
    private List<Character> _enemies = new List<Character>();
    /// <summary>
    /// Who is still to act this round, fastest first; the acting character has been taken off.
    /// </summary>
    private List<Character> _turnOrder = new List<Character>();
    private Character _currentCharacter;

    public Reward TotalLootRewards
    {
        get { return this._totalLootRewards; }
    }

    private BattleMenu battleMenu
    {
        get { return MenuController.Instance.BattleMenu; }
    }

    public void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// Called by EnemyManager once the enemies are spawned and the battle menu is open.
    /// </summary>
    public void StartBattle()
    {
        this.isBattling = true;
        this._totalLootRewards = new Reward();
        this._turnOrder.Clear();
        this._enemies.Clear();
        for (int i = 0; i < EnemyManager.Instance.engagedEnemies.Count; i++)
        {
            if (EnemyManager.Instance.engagedEnemies[i] != null)
            {
                this._enemies.Add(EnemyManager.Instance.engagedEnemies[i].character);
            }
        }
        StartCoroutine(NextTurn());
    }

    /// <summary>
    /// Ends the current character's turn and starts the next one. The menus call it after an item or
    /// support skill; attacks and Defend call it themselves.
    /// </summary>
    public void EndTurn()
    {
        if (!this.isBattling)
        {
            return;
        }
        FinishTurn(this._currentCharacter);
        StartCoroutine(NextTurn());
    }

    /// <summary>
    /// "Yes. Return to town.": the battle ends without spoils.
    /// </summary>
    public void EscapeBattle()
    {
        EndBattle();
        EnemyManager.Instance.ClearEnemies();
        MenuController.Instance.BringUpEscapeScreen(false);
    }

    /// <summary>
    /// Runs turns until a party member has to choose a command, or until one side is down.
    /// </summary>
    private IEnumerator NextTurn()
    {
        // No command is taken until a party member's turn opens the menu again.
        this.battleMenu.currentActiveMenu = Menu.ActiveMenuItem.DoNothing;
        this.battleMenu.HideMainMenu(true);
        while (true)
        {
            // Dead enemies leave the field once their hit shake has ended.
            while (EnemyManager.Instance.engagedEnemies.Exists(e => e != null && e.character.currentHP <= 0f))
            {
                EnemyManager.Instance.RemoveDeadEnemies();
                yield return null;
            }

            if (GetAliveParty().Count == 0)
            {
                EndBattle();
                EnemyManager.Instance.ClearEnemies();
                MenuController.Instance.BringUpEscapeScreen(true);
                yield break;
            }
            if (GetAliveEnemies().Count == 0)
            {
                EndBattle();
                for (int i = 0; i < this._enemies.Count; i++)
                {
                    this._totalLootRewards.AddReward(LootTable.GetRewards(this._enemies[i]));
                }
                MenuController.Instance.Init(typeof(EXPRewardScreen).ToString(), MenuMode.READ_WRITE);
                yield break;
            }

            if (this._turnOrder.Count == 0)
            {
                // A new round: everyone alive, by speed; on a tie the party goes first.
                List<Character> everyone = GetAliveParty();
                everyone.AddRange(GetAliveEnemies());
                this._turnOrder = everyone.OrderByDescending(c => c.spd).ToList();
            }
            Character character = this._turnOrder[0];
            this._turnOrder.RemoveAt(0);
            this._currentCharacter = character;
            if (character.currentHP <= 0f)
            {
                continue;
            }

            // Poison and burn hurt at the start of the turn; poison cannot kill.
            if (character.poisoned > 0f || character.burned > 0f)
            {
                if (character.poisoned > 0f)
                {
                    Hit(null, character, Mathf.Round(character.maxHP * character.poisoned / 100f), true, true, null);
                }
                if (character.burned > 0f)
                {
                    Hit(null, character, Mathf.Round(character.maxHP * character.burned / 100f), true, false, null);
                }
                yield return StartCoroutine(Wait(false));
                if (character.currentHP <= 0f)
                {
                    continue;
                }
            }
            // HP_Recovery and MP_Recovery give their power each turn.
            if ((character.hpRec > 0f && character.hpInPercent < 1f) || (character.mpRec > 0f && character.mpInPercent < 1f))
            {
                Restore(character, character.hpInPercent < 1f ? character.hpRec : 0f, character.mpInPercent < 1f ? character.mpRec : 0f);
            }
            character.UpdateStartOfTurn();

            List<Character> turnList = new List<Character>();
            turnList.Add(character);
            turnList.AddRange(this._turnOrder.FindAll(c => c.currentHP > 0f));
            // Those who have acted this round follow, in the next round's order.
            turnList.AddRange(GetAliveParty().Concat(GetAliveEnemies()).OrderByDescending(c => c.spd).Except(turnList).ToList());
            this.battleMenu.DrawTurnOrderList(turnList);

            if (character.isEnemy || !character.canAct || character.confused)
            {
                if (!character.canAct)
                {
                    ShowText(character, "SKIP", Color.white);
                    yield return StartCoroutine(Wait(false));
                }
                else
                {
                    yield return StartCoroutine(ComputerAction(character));
                }
                FinishTurn(character);
                continue;
            }

            // The party member's command: the battle menu takes it from here.
            MenuController.Instance.RemoveDuplicatePreviousMenu();
            this.battleMenu.ResetMenu(false);
            yield break;
        }
    }

    private void FinishTurn(Character character)
    {
        character.UpdateEndOfTurn();
        if (character.isEnemy && EnemyManager.Instance.GetEnemy(character) != null)
        {
            EnemyManager.Instance.GetEnemy(character).UpdateEndOfTurnActions();
        }
    }

    private void EndBattle()
    {
        this.isBattling = false;
        this._turnOrder.Clear();
        List<Character> party = PlayerController.Instance.activePartyMembers;
        for (int i = 0; i < party.Count; i++)
        {
            party[i].UpdateEndOfCombat();
        }
        this.battleMenu.turnListPortraits.ForEach(p => p.DeInit());
        MenuController.Instance.CloseMenu();
        MenuController.Instance.EndBattle();
    }

    /// <summary>
    /// An enemy's turn, or a confused party member's: a random affordable skill or the normal attack.
    /// A confused character only attacks, on anyone.
    /// </summary>
    private IEnumerator ComputerAction(Character character)
    {
        Skill skill = null;
        if (!character.confused && character.isEnemy)
        {
            List<Skill> skills = character.GetActiveSkills(false).FindAll(s => s.mpCost <= character.currentMP && s.skillDictionaryKey != SkillNames.Resurrection);
            int pick = Random.Range(0, skills.Count + 1);
            if (pick < skills.Count && character.UseSkill(skills[pick]))
            {
                skill = skills[pick];
            }
        }
        bool isNormalAttack = skill == null;
        if (isNormalAttack)
        {
            skill = character.normalAttackSkill;
        }
        yield return StartCoroutine(Act(character, skill, PickTargets(character, skill, isNormalAttack), skill.usage == Usage.ALL_ENEMIES || skill.usage == Usage.ALL_ALLIES, isNormalAttack));
    }

    private List<Character> PickTargets(Character user, Skill skill, bool isNormalAttack)
    {
        List<Character> foes = user.isEnemy ? GetAliveParty() : GetAliveEnemies();
        List<Character> friends = user.isEnemy ? GetAliveEnemies() : GetAliveParty();
        List<Character> targets = new List<Character>();
        if (user.confused)
        {
            foes.AddRange(friends);
            targets.Add(foes[Random.Range(0, foes.Count)]);
        }
        else if (!isNormalAttack && skill.skillDictionaryKey.ToString().Contains("Multi"))
        {
            for (int i = 0; i < MULTI_HITS; i++)
            {
                targets.Add(foes[Random.Range(0, foes.Count)]);
            }
        }
        else if (!isNormalAttack && skill.usage == Usage.ALL_ENEMIES)
        {
            targets = foes;
        }
        else if (!isNormalAttack && skill.usage == Usage.ALL_ALLIES)
        {
            targets = friends;
        }
        else if (!isNormalAttack && skill.usage == Usage.ALLY)
        {
            targets.Add(friends[Random.Range(0, friends.Count)]);
        }
        else if (!isNormalAttack && skill.usage == Usage.SELF)
        {
            targets.Add(user);
        }
        else
        {
            targets.Add(user.isProvoked && user.IsProvokerAlive ? user.Provoker : foes[Random.Range(0, foes.Count)]);
        }
        return targets;
    }

    /// <summary>
    /// The player's Attack or offensive skill on the enemies selected in EnemyManager. MP was paid
    /// by the caller. A "Multi" skill, which has no selection, hits random enemies. With onceOnly
    /// (all enemies) every target is hit at once, with a single wait.
    /// </summary>
    public IEnumerator AttackEnemyTargets(Character character, Skill skill, bool onceOnly, bool isNormalAttack, List<Enemy> enemyTargets)
    {
        List<Character> targets;
        if (enemyTargets == null && !isNormalAttack && skill.skillDictionaryKey.ToString().Contains("Multi"))
        {
            targets = PickTargets(character, skill, false);
        }
        else
        {
            targets = (enemyTargets ?? EnemyManager.Instance.selectedEnemies).Select(e => e.character).ToList();
        }
        EnemyManager.Instance.DeSelectEnemies();
        this.battleMenu.DeSelectEnemies();
        this.battleMenu.currentActiveMenu = Menu.ActiveMenuItem.DoNothing;
        this.battleMenu.HideMainMenu(true);

        yield return StartCoroutine(Act(character, skill, targets, onceOnly, isNormalAttack));
        EndTurn();
    }

    public IEnumerator Defend()
    {
        this.battleMenu.currentActiveMenu = Menu.ActiveMenuItem.DoNothing;
        this.battleMenu.currentCharactersTurn.ApplyStatusEffect(StatusEffect.DEFEND, 1f, 1);
        BattlePortrait battlePortrait = this.battleMenu.Defend();
        this.battleMenu.HideMainMenu(true);
        if (battlePortrait != null)
        {
            battlePortrait.DisplayTextAndShake("DEFEND", Color.white, false);
        }
        yield return StartCoroutine(Wait(false));
        EndTurn();
    }

    /// <summary>
    /// Uses the item on the ally picked in the battle menu's portraits (all living allies for an
    /// ALL_ALLIES item) and takes it from the bag. Works outside battle too.
    /// </summary>
    public IEnumerator UseItem(Item item, bool ignoreAnimTime)
    {
        this.battleMenu.currentActiveMenu = Menu.ActiveMenuItem.DoNothing;
        List<Character> targets = item.usage == Usage.ALL_ALLIES ? this.battleMenu.GetAliveCharacters() : new List<Character>() { this.battleMenu.CurrentBattlePortrait.character };
        SkillNames effect = item.skillForVFX.skillDictionaryKey;
        for (int i = 0; i < targets.Count; i++)
        {
            Character target = targets[i];
            if (effect == SkillNames.Resurrection)
            {
                if (target.currentHP <= 0f)
                {
                    Restore(target, target.maxHP * item.hp, 0f);
                }
            }
            else
            {
                if (effect == SkillNames.Cure || effect == SkillNames.Cure_All)
                {
                    // An item has no skill level: it cures at the skill's top rank.
                    target.Cure(item.skillForVFX.maxSkilllevel);
                    ShowText(target, "CURED", Color.green);
                }
                if (item.hp > 0f || item.mp > 0f)
                {
                    Restore(target, item.hp, item.mp);
                }
            }
        }
        PlayerController.Instance.RemoveItem(item);
        yield return StartCoroutine(Wait(ignoreAnimTime));
    }

    /// <summary>
    /// A support skill on the ally picked in the battle menu's portraits, all living allies, or the
    /// user, by the skill's usage. Pays the MP. Works outside battle too.
    /// </summary>
    public IEnumerator UseSupportSkill(Character character, Skill skill, bool ignoreAnimTime)
    {
        this.battleMenu.currentActiveMenu = Menu.ActiveMenuItem.DoNothing;
        if (character.UseSkill(skill))
        {
            List<Character> targets;
            if (skill.usage == Usage.ALL_ALLIES)
            {
                targets = this.battleMenu.GetAliveCharacters();
            }
            else if (skill.usage == Usage.SELF)
            {
                targets = new List<Character>() { character };
            }
            else
            {
                targets = new List<Character>() { this.battleMenu.CurrentBattlePortrait.character };
            }
            yield return StartCoroutine(Act(character, skill, targets, true, false, ignoreAnimTime));
        }
    }

    private IEnumerator Act(Character user, Skill skill, List<Character> targets, bool onceOnly, bool isNormalAttack, bool ignoreAnimTime = false)
    {
        if (this.isBattling)
        {
            MenuController.Instance.InitHelpToolTip(user.charDisplayName + (isNormalAttack ? " attacks." : " uses " + skill.skillDisplayName + "."));
        }
        for (int i = 0; i < targets.Count; i++)
        {
            // A target that fell to an earlier hit is skipped, except by a resurrection.
            if (targets[i].currentHP > 0f || skill.skillDictionaryKey == SkillNames.Resurrection)
            {
                ApplySkill(user, targets[i], skill, isNormalAttack);
                if (!onceOnly)
                {
                    yield return StartCoroutine(Wait(ignoreAnimTime));
                }
            }
        }
        if (onceOnly)
        {
            yield return StartCoroutine(Wait(ignoreAnimTime));
        }
    }

    /// <summary>
    /// One skill on one target. Damage and heals are Character's ATK/MAG times power; buffs,
    /// berserk and revives take power as a fraction. The key names the buffed stat and the ailment.
    /// </summary>
    private void ApplySkill(Character user, Character target, Skill skill, bool isNormalAttack)
    {
        string key = skill.skillDictionaryKey.ToString();
        int ailmentIndex = isNormalAttack ? -1 : System.Array.FindIndex(AILMENT_KEYS, k => key.Contains(k));
        bool hostile = user.isEnemy != target.isEnemy;
        // An ailment on an opponent can be resisted, by the target's ailment resistance in percent.
        bool ailmentLands = ailmentIndex >= 0 && !(hostile && Random.Range(0f, 100f) < target.ailmentRes);
        string ailmentText = ailmentLands ? AILMENTS[ailmentIndex].ToString() : null;

        if (isNormalAttack)
        {
            Hit(user, target, user.atk, false, false, null);
        }
        else if (skill.skillType == SkillType.Offensive_P)
        {
            Hit(user, target, user.GetAtkPowPercentDamage(skill), false, false, ailmentText);
        }
        else if (skill.skillType == SkillType.Offensive_M)
        {
            Hit(user, target, user.GetMagPowPercentDamage(skill), false, false, ailmentText);
        }
        else
        {
            if (key.StartsWith("Heal"))
            {
                Restore(target, user.GetMagPowPercentDamage(skill), 0f);
            }
            else if (skill.skillDictionaryKey == SkillNames.MP_Heal)
            {
                Restore(target, 0f, skill.power);
            }
            else if (skill.skillDictionaryKey == SkillNames.Resurrection)
            {
                if (target.currentHP <= 0f)
                {
                    Restore(target, target.maxHP * skill.power, 0f);
                }
            }
            else if (key.StartsWith("Cure"))
            {
                target.Cure(skill.currentSkillLevel);
                ShowText(target, "CURED", Color.green);
            }
            else if (skill.skillType == SkillType.Buff || skill.skillType == SkillType.Debuff)
            {
                int buffIndex = System.Array.FindIndex(BUFF_KEYS, k => key.StartsWith(k));
                if (buffIndex >= 0 && !(hostile && Random.Range(0f, 100f) < target.ailmentRes))
                {
                    float amount = skill.power;
                    bool isUp = skill.skillType == SkillType.Buff;
                    target.ApplyBuff(BUFF_STATS[buffIndex], isUp ? amount : -amount, user.buffTurns);
                    ShowText(target, BUFF_STATS[buffIndex].ToString() + (isUp ? " UP" : " DOWN"), Color.white);
                }
            }
            if (ailmentLands)
            {
                ShowText(target, ailmentText, Color.white);
            }
        }

        if (ailmentLands && target.currentHP > 0f)
        {
            StatusEffect ailment = AILMENTS[ailmentIndex];
            float amount = ailment == StatusEffect.BERSERK ? skill.power : 1f;
            if (ailment == StatusEffect.POISONED || ailment == StatusEffect.BURNED)
            {
                amount = skill.skillType == SkillType.Debuff ? skill.power * 100f : HIT_AILMENT_PERCENT;
            }
            int turns = (ailment == StatusEffect.FROZEN || ailment == StatusEffect.PARALYZED) ? user.immobolizeTurns : user.buffTurns;
            if (ailment == StatusEffect.PROVOKED)
            {
                target.ApplyStatusEffect(ailment, amount, turns, user);
            }
            else
            {
                target.ApplyStatusEffect(ailment, amount, turns);
            }
        }
    }

    /// <summary>
    /// Damage through the target's Enemy or battle portrait, which take it off through
    /// Character.TakeDamage and show the number. A null user cannot crit (poison, burn).
    /// </summary>
    private void Hit(Character user, Character target, float amount, bool ignoreDef, bool dontGoBelow1HP, string text)
    {
        bool isCrit = user != null && Character.IsCrit(user.crit);
        float critDmg = user != null ? user.critDmg : 1f;
        Enemy enemy = target.isEnemy ? EnemyManager.Instance.GetEnemy(target) : null;
        BattlePortrait battlePortrait = target.isEnemy ? null : GetBattlePortrait(target);
        if (enemy != null)
        {
            if (text != null)
                enemy.TextDamageAndShake(amount, isCrit, critDmg, text, Color.white);
            else
                enemy.TakeDamage(amount, isCrit, critDmg, ignoreDef, dontGoBelow1HP);
        }
        else if (battlePortrait != null)
        {
            if (text != null)
                battlePortrait.TextDamageAndShake(amount, isCrit, critDmg, text, Color.white);
            else
                battlePortrait.TakeDamage(amount, isCrit, critDmg, ignoreDef, dontGoBelow1HP);
        }
        else
        {
            target.TakeDamage(isCrit ? Mathf.Round(amount * critDmg) : amount, ignoreDef, dontGoBelow1HP);
        }
    }

    private void Restore(Character target, float hp, float mp)
    {
        hp = Mathf.Round(hp);
        mp = Mathf.Round(mp);
        if (hp <= 0f && mp <= 0f)
        {
            return;
        }
        Enemy enemy = target.isEnemy ? EnemyManager.Instance.GetEnemy(target) : null;
        if (enemy != null)
        {
            if (hp > 0f && mp > 0f)
                enemy.HealHPandMP(hp, mp, false, 1f);
            else if (hp > 0f)
                enemy.Heal(hp, false, 1f);
            else
                enemy.HealMP(mp, false, 1f);
            return;
        }
        if (hp > 0f)
        {
            target.RestoreHP(hp);
            ShowText(target, hp.ToString(), Color.green);
        }
        if (mp > 0f)
        {
            target.RestoreMP(mp);
            ShowText(target, mp.ToString(), DemonRebellionStatic.MP_BAR_COLOR);
        }
    }

    private void ShowText(Character target, string text, Color color)
    {
        Enemy enemy = target.isEnemy ? EnemyManager.Instance.GetEnemy(target) : null;
        BattlePortrait battlePortrait = target.isEnemy ? null : GetBattlePortrait(target);
        if (enemy != null)
        {
            enemy.DisplayTextAndShake(text, color, false);
        }
        else if (battlePortrait != null)
        {
            battlePortrait.DisplayTextAndShake(text, color, false);
        }
    }

    /// <summary>
    /// Dead members' portraits too, unlike BattleMenu.GetBattlePortrait.
    /// </summary>
    private BattlePortrait GetBattlePortrait(Character character)
    {
        return this.battleMenu.battlePortraits.Find(p => p != null && p.character == character);
    }

    private List<Character> GetAliveParty()
    {
        return PlayerController.Instance.activePartyMembers.FindAll(c => c.currentHP > 0f);
    }

    private List<Character> GetAliveEnemies()
    {
        return EnemyManager.Instance.GetAliveEngagedEnemies().Select(e => e.character).ToList();
    }

    private IEnumerator Wait(bool ignoreAnimTime)
    {
        for (int i = 0; !ignoreAnimTime && i < ACTION_WAIT_FRAMES; i++)
        {
            yield return null;
        }
    }
}
