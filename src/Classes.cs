/*
 * Builds the skill lists for each job of a Unity game and returns them as new lists of Skill
 * objects made from SkillNames values. GetJobSkills is the entry point: it maps a Job to one
 * builder method, and some jobs share a builder across their tiers. Each builder fills a fresh
 * list. Several also append the shared passive set from GetAllClassPassiveSkills, and most return
 * the result sorted by a rank for the skill's kind and then by display name. The class keeps no
 * state, so calls can come in any order and no call changes what a later one returns.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Static holder with no fields, so every method here is a pure builder. Each call allocates a new
/// list and new Skill objects, so a caller may add to, remove from or reorder the returned list
/// without affecting any other caller.
/// </summary>
public static class Classes
{
    /// <summary>
    /// Job values are the keys that GetJobSkills switches on. Adding a member without a matching
    /// case in that switch sends it to the default branch, which logs and returns an empty list.
    /// </summary>
    public enum Job
    {
        /// <summary>
        /// Only the first member has an explicit value, 0. The rest count up by one in declaration
        /// order, so Ice_Dragon is 1 and Succubus_Mage is 2. Inserting a member anywhere but the
        /// end shifts the number of every member after it, which changes what any value kept as a
        /// number would map to.
        /// </summary>
        Fire_Dragon = 0, Ice_Dragon, Succubus_Mage, Cat, Human, Valkyrie, Winged_Sakura, Sakura,
        Elf_Archer, Veteran_Elf_Archer, Master_Elf_Archer, Elf_Warrior, Veteran_Elf_Warrior, Master_Elf_Warrior, Demon_Elf_Warrior, Elf_Fairy,
        Veteran_Elf_Fairy, Master_Elf_Fairy, Elf_Guardian, Rebellion_Guard_M, Rebellion_Guard_F, Demon_Ryuu, Demon_Luna, Pandemonium_King,
        Pandemonium_King_2, Pandemonium_Guard_M, Pandemonium_Guard_F, Fire_Fox, Veteran_Fire_Fox, Master_Fire_Fox, Fire_Wolf, Veteran_Fire_Wolf, Master_Fire_Wolf,
        Fire_Cat, Veteran_Fire_Cat, Master_Fire_Cat, Fire_Guardian, Fire_Guardian_Pet, Mini_Blue_Elf, Mini_Red_Elf, Combat_Incarnate,
        King_Right_Hand, King_Left_Hand

    }

    /// <summary>
    /// Maps a job to its builder and returns that builder's list unchanged. It does no copying or
    /// filtering of its own. Because each builder makes a new list, two calls with the same job
    /// give equal contents but separate list and Skill instances.
    /// </summary>
    public static List<Skill> GetJobSkills(Job job_)
    {
        // Grouped case labels share one return. For example, Veteran_Elf_Archer and
        // Master_Elf_Archer receive exactly the same list as Elf_Archer, so in this code tier has
        // no effect on skills.
        switch (job_)
        {
            case Job.Valkyrie:
                return GetValkyrieSkills();
            case Job.Fire_Dragon:
                return GetFireDragonSkills();
            case Job.Ice_Dragon:
                return GetIceDragonSkills();
            case Job.Succubus_Mage:
                return GetSuccubusMageSkills();
            case Job.Cat:
                return GetCatSkills();
            case Job.Rebellion_Guard_F:
                return GetRGuardFSkills();
            case Job.Rebellion_Guard_M:
                return GetRGuardMSkills();
            case Job.Pandemonium_Guard_F:
                return GetPGuardFSkills();
            case Job.Pandemonium_Guard_M:
                return GetPGuardMSkills();
            // The three archer tiers fall through to one builder. Giving one tier its own skills
            // means splitting its label out of this group into a separate case.
            case Job.Elf_Archer:
            case Job.Veteran_Elf_Archer:
            case Job.Master_Elf_Archer:
                return GetElfArcherSkills();
            case Job.Elf_Warrior:
            case Job.Veteran_Elf_Warrior:
            case Job.Master_Elf_Warrior:
                return GetElfWarriorSkills();
            case Job.Elf_Fairy:
            case Job.Veteran_Elf_Fairy:
            case Job.Master_Elf_Fairy:
                return GetElfFairySkills();
            // Combat_Incarnate uses a builder that adds no passives, unlike Valkyrie, Fire_Dragon,
            // Ice_Dragon, Succubus_Mage, Cat and Human, whose builders all append
            // GetAllClassPassiveSkills.
            case Job.Combat_Incarnate:
                return GetCombatIncarnateSkills();
            case Job.Fire_Cat:
            case Job.Veteran_Fire_Cat:
            case Job.Master_Fire_Cat:
                return GetFireCatSkills();
            case Job.Fire_Fox:
            case Job.Veteran_Fire_Fox:
            case Job.Master_Fire_Fox:
                return GetFireFoxSkills();
            case Job.Fire_Wolf:
            case Job.Veteran_Fire_Wolf:
            case Job.Master_Fire_Wolf:
                return GetFireWolfSkills();
            case Job.King_Right_Hand:
                return GetKingRightHandSkills();
            case Job.King_Left_Hand:
                return GetKingLeftHandSkills();
            case Job.Pandemonium_King:
                return GetKingSkills();
            case Job.Pandemonium_King_2:
                return GetDemonGodSkills();
            case Job.Human:
                return GetHumanSkills();
            // Both Sakura jobs get GetAllUsableSkills, the widest player list in this class, which
            // also carries the passive set.
            case Job.Winged_Sakura:
            case Job.Sakura:
                return GetAllUsableSkills();
            case Job.Demon_Luna:
                return GetDemonLunaSkills();
            case Job.Demon_Ryuu:
                return GetDemonRyuuSkills();
            case Job.Fire_Guardian:
                return GetFireGuardianSkills();
            case Job.Fire_Guardian_Pet:
                return GetFireGuardianPetSkills();
            case Job.Elf_Guardian:
                return GetElfGuardianSkills();
            case Job.Mini_Blue_Elf:
                return GetMiniBlueElfSkills();
            case Job.Mini_Red_Elf:
                return GetMiniRedElfSkills();
            // Reached by Demon_Elf_Warrior, the one declared member with no case above, and by any
            // integer cast to Job that matches no member. The log joins the enum's ToString output
            // with the text, which is the member name for a declared value and the plain number
            // otherwise, for example "99: Not implemented yet...".
            default:
                Debug.Log(job_ + ": Not implemented yet. Returning GetDefaultSkills()");
                // The empty list means a job without a case gets no skills at all rather than an
                // error.
                return GetDefaultSkills();
        }
    }

    /// <summary>
    /// Returns a single skill in insertion order. With one element there is nothing to sort, so the
    /// rank-then-name ordering used elsewhere is not applied.
    /// </summary>
    public static List<Skill> GetElfGuardianSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Mega_Poison_Bomb));
        return cl;
    }

    /// <summary>
    /// Unlike most builders, this one returns its two skills in the order they were added, with no
    /// rank or name sort. A caller that relies on sorted order would see Heal_All before
    /// Mega_Ice_Bomb whatever their kinds are.
    /// </summary>
    public static List<Skill> GetMiniBlueElfSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Heal_All));
        cl.Add(new Skill(SkillNames.Mega_Ice_Bomb));
        return cl;
    }

    /// <summary>
    /// Also unsorted: the list comes back as Defense_Down_All, Attack_Down_All, Mega_Fire_Bomb, in
    /// exactly the order of the Add calls.
    /// </summary>
    public static List<Skill> GetMiniRedElfSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Defense_Down_All));
        cl.Add(new Skill(SkillNames.Attack_Down_All));
        cl.Add(new Skill(SkillNames.Mega_Fire_Bomb));
        return cl;
    }

    /// <summary>
    /// Builds a sampler list that uses the two-argument Skill constructor for every entry. Like the
    /// job builders, it returns the list ordered by kind rank and then display name. GetJobSkills
    /// does not reach this method.
    /// </summary>
    public static List<Skill> GetSFXSoundTestSkills()
    {
        List<Skill> cl = new List<Skill>();
        // The second constructor argument is 1 for every entry here except Cure. What that number
        // sets is decided inside Skill.
        cl.Add(new Skill(SkillNames.Heal, 1));
        cl.Add(new Skill(SkillNames.Resurrection, 1));
        cl.Add(new Skill(SkillNames.Burn, 1));
        cl.Add(new Skill(SkillNames.Berserk, 1));
        cl.Add(new Skill(SkillNames.Confusion, 1));
        cl.Add(new Skill(SkillNames.Claw_Strike, 1));
        cl.Add(new Skill(SkillNames.Fire_Bomb, 1));
        cl.Add(new Skill(SkillNames.Fireball, 1));
        cl.Add(new Skill(SkillNames.Slash, 1));
        cl.Add(new Skill(SkillNames.Focused_Dark_Slash, 1));
        cl.Add(new Skill(SkillNames.Gravity_Shot, 1));
        cl.Add(new Skill(SkillNames.Poison, 1));
        cl.Add(new Skill(SkillNames.Attack_Up, 1));
        cl.Add(new Skill(SkillNames.Crit_Up, 1));
        cl.Add(new Skill(SkillNames.Defense_Up, 1));
        cl.Add(new Skill(SkillNames.Magic_Up, 1));
        cl.Add(new Skill(SkillNames.MP_Heal, 1));
        cl.Add(new Skill(SkillNames.Speed_Up, 1));
        cl.Add(new Skill(SkillNames.Darkness, 1));
        cl.Add(new Skill(SkillNames.Darkness_Bomb, 1));
        cl.Add(new Skill(SkillNames.Snipe, 1));
        cl.Add(new Skill(SkillNames.Provoke, 1));
        cl.Add(new Skill(SkillNames.Poison_Bomb, 1));
        cl.Add(new Skill(SkillNames.Paralyze, 1));
        cl.Add(new Skill(SkillNames.Ice_Shard, 1));
        cl.Add(new Skill(SkillNames.Ice_Bomb, 1));
        cl.Add(new Skill(SkillNames.Freeze, 1));
        cl.Add(new Skill(SkillNames.Freeze_Shot, 1));
        cl.Add(new Skill(SkillNames.Attack_Down, 1));
        cl.Add(new Skill(SkillNames.Crit_Down, 1));
        cl.Add(new Skill(SkillNames.Defense_Down, 1));
        cl.Add(new Skill(SkillNames.Magic_Down, 1));
        cl.Add(new Skill(SkillNames.Speed_Down, 1));
        cl.Add(new Skill(SkillNames.Burn_Shot, 1));
        // Cure is the one entry in this list built with 5 instead of 1.
        cl.Add(new Skill(SkillNames.Cure, 5));
        cl.Add(new Skill(SkillNames.Dual_Dark_Dragon_Slash, 1));
        cl.Add(new Skill(SkillNames.Enigma, 1));
        cl.Add(new Skill(SkillNames.Poison_Shot, 1));
        cl.Add(new Skill(SkillNames.Fiery_Whip, 1));
        cl.Add(new Skill(SkillNames.Fire_Whip, 1));
        cl.Add(new Skill(SkillNames.Fire_Claw_Strike, 1));
        cl.Add(new Skill(SkillNames.Fiery_Claw_Strike, 1));
        cl.Add(new Skill(SkillNames.Rain_of_Arrows, 1));
        // Sort key maps skill kind to a rank: Offensive_P 1, Offensive_M 2, Defensive 3, Debuff 4,
        // Buff 5, any other kind 6. A new SkillType value therefore lands in group 6 until it is
        // added here.
        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Shared set of nine passives. The builders that carry passives append it with AddRange, so
    /// changing this list changes every one of those jobs at once. It is returned unsorted, and the
    /// callers sort after appending.
    /// </summary>
    public static List<Skill> GetAllClassPassiveSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.HP_Recovery));
        cl.Add(new Skill(SkillNames.MP_Recovery));
        cl.Add(new Skill(SkillNames.HP_Mastery));
        cl.Add(new Skill(SkillNames.MP_Mastery));
        cl.Add(new Skill(SkillNames.Attack_Mastery));
        cl.Add(new Skill(SkillNames.Magic_Mastery));
        cl.Add(new Skill(SkillNames.Defense_Mastery));
        cl.Add(new Skill(SkillNames.Speed_Mastery));
        cl.Add(new Skill(SkillNames.Luck_Mastery));

        return cl;
    }

    /// <summary>
    /// Returns three skills unsorted, in insertion order. If a sorted list is needed, the caller
    /// must apply the rank-then-name ordering itself.
    /// </summary>
    public static List<Skill> GetDemonLunaSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Multi_Ice_Slash));
        cl.Add(new Skill(SkillNames.Multi_Ice_Shard));
        cl.Add(new Skill(SkillNames.Mega_Ice_Bomb));

        return cl;
    }

    /// <summary>
    /// Same unsorted pattern as GetDemonLunaSkills, with the fire counterparts. The list comes back
    /// as Multi_Fire_Slash, Multi_Fireball, Mega_Fire_Bomb.
    /// </summary>
    public static List<Skill> GetDemonRyuuSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Multi_Fire_Slash));
        cl.Add(new Skill(SkillNames.Multi_Fireball));

        cl.Add(new Skill(SkillNames.Mega_Fire_Bomb));
        return cl;
    }

    /// <summary>
    /// The broadest player list here: active skills from many of the job lists plus the passive
    /// set. It differs from GetAllSkills. This one has the Multi_ and Weak_ skills and the
    /// passives, while GetAllSkills has entries absent here, such as Speed_Down and Enigma.
    /// </summary>
    public static List<Skill> GetAllUsableSkills()
    {
        List<Skill> cl = new List<Skill>();
        // Entries are not deduplicated anywhere in this class. Listing a name twice, or adding one
        // that is also in the passive set, would put two separate Skill objects in the result.
        cl.Add(new Skill(SkillNames.Attack_Down));
        cl.Add(new Skill(SkillNames.Attack_Down_All));
        cl.Add(new Skill(SkillNames.Attack_Up));
        cl.Add(new Skill(SkillNames.Attack_Up_All));
        cl.Add(new Skill(SkillNames.Berserk));
        cl.Add(new Skill(SkillNames.Burn));
        cl.Add(new Skill(SkillNames.Burn_Shot));
        cl.Add(new Skill(SkillNames.Focused_Claw_Strike));
        cl.Add(new Skill(SkillNames.Confusion));
        cl.Add(new Skill(SkillNames.Crit_Up));
        cl.Add(new Skill(SkillNames.Crit_Up_All));
        cl.Add(new Skill(SkillNames.Crit_Down));
        cl.Add(new Skill(SkillNames.Crit_Down_All));
        cl.Add(new Skill(SkillNames.Cure));
        cl.Add(new Skill(SkillNames.Cure_All));
        cl.Add(new Skill(SkillNames.Darkness));
        cl.Add(new Skill(SkillNames.Darkness_Bomb));
        cl.Add(new Skill(SkillNames.Defense_Up));
        cl.Add(new Skill(SkillNames.Defense_Up_All));
        cl.Add(new Skill(SkillNames.Defense_Down));
        cl.Add(new Skill(SkillNames.Defense_Down_All));
        cl.Add(new Skill(SkillNames.Focused_Dark_Slash));
        cl.Add(new Skill(SkillNames.Fireball));
        cl.Add(new Skill(SkillNames.Fire_Bomb));
        cl.Add(new Skill(SkillNames.Freeze));
        cl.Add(new Skill(SkillNames.Freeze_Shot));
        cl.Add(new Skill(SkillNames.Gravity_Shot));
        cl.Add(new Skill(SkillNames.Heal));
        cl.Add(new Skill(SkillNames.Heal_All));
        cl.Add(new Skill(SkillNames.Ice_Bomb));
        cl.Add(new Skill(SkillNames.Ice_Shard));
        cl.Add(new Skill(SkillNames.Magic_Up));
        cl.Add(new Skill(SkillNames.Magic_Up_All));
        cl.Add(new Skill(SkillNames.Magic_Down));
        cl.Add(new Skill(SkillNames.Magic_Down_All));
        cl.Add(new Skill(SkillNames.Paralyze));
        cl.Add(new Skill(SkillNames.Poison));
        cl.Add(new Skill(SkillNames.Poison_Bomb));
        cl.Add(new Skill(SkillNames.Poison_Shot));
        cl.Add(new Skill(SkillNames.Provoke));
        cl.Add(new Skill(SkillNames.Rain_of_Arrows));
        cl.Add(new Skill(SkillNames.Resurrection));
        cl.Add(new Skill(SkillNames.Snipe));
        cl.Add(new Skill(SkillNames.Speed_Up));
        cl.Add(new Skill(SkillNames.Speed_Up_All));
        cl.Add(new Skill(SkillNames.Focused_Fire_Slash));
        cl.Add(new Skill(SkillNames.Focused_Ice_Slash));
        cl.Add(new Skill(SkillNames.Weak_Fire_Slash));
        cl.Add(new Skill(SkillNames.Weak_Ice_Slash));
        cl.Add(new Skill(SkillNames.Weak_Slash));
        cl.Add(new Skill(SkillNames.Multi_Ice_Slash));
        cl.Add(new Skill(SkillNames.Multi_Ice_Shard));
        cl.Add(new Skill(SkillNames.Multi_Fire_Slash));
        cl.Add(new Skill(SkillNames.Multi_Fireball));
        cl.Add(new Skill(SkillNames.Multi_Darkness));
        cl.Add(new Skill(SkillNames.Multi_Claw_Strike));
        cl.Add(new Skill(SkillNames.Multi_Snipe));

        // master boot passives
        cl.AddRange(GetAllClassPassiveSkills());

        // Worked example of the key: if one skill is a Buff named "A" and another is a Debuff
        // named "Z", the Buff gets rank 5 and the Debuff rank 4. The Debuff therefore comes first
        // even though its name sorts later, and names only break ties inside one rank. ToList runs
        // the query here, so the caller gets a finished List rather than a deferred sequence.
        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Five active skills plus the nine passives gives fourteen entries before sorting. The
    /// passives are appended before the sort, so where they land depends only on their own kind and
    /// display name.
    /// </summary>
    public static List<Skill> GetValkyrieSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Focused_Dark_Slash));
        cl.Add(new Skill(SkillNames.Rain_of_Arrows));
        cl.Add(new Skill(SkillNames.Burn_Shot));
        cl.Add(new Skill(SkillNames.Gravity_Shot));
        cl.Add(new Skill(SkillNames.Freeze_Shot));
        // master boot passives
        cl.AddRange(GetAllClassPassiveSkills());

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Shares the six shot skills with GetElfArcherSkills, then adds the four critical up and down
    /// skills and the passive set. Human therefore returns twenty entries against the archer's
    /// seven.
    /// </summary>
    public static List<Skill> GetHumanSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Snipe));
        cl.Add(new Skill(SkillNames.Rain_of_Arrows));
        cl.Add(new Skill(SkillNames.Burn_Shot));
        cl.Add(new Skill(SkillNames.Freeze_Shot));
        cl.Add(new Skill(SkillNames.Gravity_Shot));
        cl.Add(new Skill(SkillNames.Poison_Shot));
        cl.Add(new Skill(SkillNames.Crit_Up));
        cl.Add(new Skill(SkillNames.Crit_Up_All));
        cl.Add(new Skill(SkillNames.Crit_Down));
        cl.Add(new Skill(SkillNames.Crit_Down_All));

        // master boot passives
        cl.AddRange(GetAllClassPassiveSkills());

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Eleven actives plus nine passives gives twenty entries. It mirrors GetIceDragonSkills entry
    /// for entry, with fire in place of ice, attack in place of defense, and a weak slash of the
    /// opposite element.
    /// </summary>
    public static List<Skill> GetFireDragonSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Burn));
        cl.Add(new Skill(SkillNames.Fireball));
        cl.Add(new Skill(SkillNames.Fire_Bomb));
        cl.Add(new Skill(SkillNames.Focused_Fire_Slash));
        cl.Add(new Skill(SkillNames.Weak_Ice_Slash));
        cl.Add(new Skill(SkillNames.Berserk));
        cl.Add(new Skill(SkillNames.Provoke));
        cl.Add(new Skill(SkillNames.Attack_Up));
        cl.Add(new Skill(SkillNames.Attack_Up_All));
        cl.Add(new Skill(SkillNames.Attack_Down));
        cl.Add(new Skill(SkillNames.Attack_Down_All));

        // master boot passives
        cl.AddRange(GetAllClassPassiveSkills());

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Same shape as GetFireDragonSkills: an element set, a weak slash of the opposite element,
    /// Berserk, Provoke, one stat's single and all-target up and down skills, then the passives.
    /// </summary>
    public static List<Skill> GetIceDragonSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Freeze));
        cl.Add(new Skill(SkillNames.Ice_Shard));
        cl.Add(new Skill(SkillNames.Ice_Bomb));
        cl.Add(new Skill(SkillNames.Focused_Ice_Slash));
        cl.Add(new Skill(SkillNames.Weak_Fire_Slash));
        cl.Add(new Skill(SkillNames.Berserk));
        cl.Add(new Skill(SkillNames.Provoke));
        cl.Add(new Skill(SkillNames.Defense_Up));
        cl.Add(new Skill(SkillNames.Defense_Up_All));
        cl.Add(new Skill(SkillNames.Defense_Down));
        cl.Add(new Skill(SkillNames.Defense_Down_All));

        // master boot passives
        cl.AddRange(GetAllClassPassiveSkills());

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList(); ;
    }

    /// <summary>
    /// The largest single job list before passives, with eighteen actives, so twenty-seven entries
    /// after AddRange. Because the result is sorted, the order of the Add calls here only matters
    /// for ties.
    /// </summary>
    public static List<Skill> GetSuccubusMageSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Confusion));
        cl.Add(new Skill(SkillNames.Cure));
        cl.Add(new Skill(SkillNames.Cure_All));
        cl.Add(new Skill(SkillNames.Darkness));
        cl.Add(new Skill(SkillNames.Darkness_Bomb));
        cl.Add(new Skill(SkillNames.Fire_Bomb));
        cl.Add(new Skill(SkillNames.Fireball));
        cl.Add(new Skill(SkillNames.Heal));
        cl.Add(new Skill(SkillNames.Heal_All));
        cl.Add(new Skill(SkillNames.Magic_Up));
        cl.Add(new Skill(SkillNames.Magic_Up_All));
        cl.Add(new Skill(SkillNames.Magic_Down));
        cl.Add(new Skill(SkillNames.Magic_Down_All));
        cl.Add(new Skill(SkillNames.Ice_Shard));
        cl.Add(new Skill(SkillNames.Ice_Bomb));
        cl.Add(new Skill(SkillNames.Poison_Bomb));
        cl.Add(new Skill(SkillNames.Poison));
        cl.Add(new Skill(SkillNames.Resurrection));

        // master boot passives
        cl.AddRange(GetAllClassPassiveSkills());

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Six actives plus the passive set gives fifteen entries. The speed buffs here are the only
    /// speed skills in any job list.
    /// </summary>
    public static List<Skill> GetCatSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Focused_Claw_Strike));
        cl.Add(new Skill(SkillNames.Weak_Slash));
        cl.Add(new Skill(SkillNames.Berserk));
        cl.Add(new Skill(SkillNames.Paralyze));
        cl.Add(new Skill(SkillNames.Speed_Up));
        cl.Add(new Skill(SkillNames.Speed_Up_All));

        // master boot passives
        cl.AddRange(GetAllClassPassiveSkills());

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    // Combat Incarnate
    public static List<Skill> GetCombatIncarnateSkills()
    {
        // No passives are appended, so this job's list holds only the five skills below, sorted.
        List<Skill> cl = new List<Skill>();

        cl.Add(new Skill(SkillNames.Focused_Fire_Slash));
        cl.Add(new Skill(SkillNames.Focused_Dark_Slash));
        cl.Add(new Skill(SkillNames.Focused_Ice_Slash));
        cl.Add(new Skill(SkillNames.Attack_Up));
        cl.Add(new Skill(SkillNames.Berserk));


        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Three skills with no passives. All three Fire_Fox tiers get this same list through
    /// GetJobSkills.
    /// </summary>
    public static List<Skill> GetFireFoxSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Fire_Claw_Strike));
        cl.Add(new Skill(SkillNames.Provoke));
        cl.Add(new Skill(SkillNames.Attack_Up_All));

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Shares Heal, Heal_All, Cure, Cure_All, Paralyze and Defense_Down_All with GetElfFairySkills.
    /// The two lists differ only in their offensive picks: fire skills here, poison skills there.
    /// </summary>
    public static List<Skill> GetFireCatSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Fireball));
        cl.Add(new Skill(SkillNames.Burn));
        cl.Add(new Skill(SkillNames.Heal));
        cl.Add(new Skill(SkillNames.Heal_All));
        cl.Add(new Skill(SkillNames.Cure));
        cl.Add(new Skill(SkillNames.Cure_All));
        cl.Add(new Skill(SkillNames.Paralyze));
        cl.Add(new Skill(SkillNames.Defense_Down_All));
        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Two skills, shared by all three Fire_Wolf tiers. With so few entries the sort only decides
    /// whether Fire_Claw_Strike or Berserk comes first.
    /// </summary>
    public static List<Skill> GetFireWolfSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Fire_Claw_Strike));
        cl.Add(new Skill(SkillNames.Berserk));

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Two skills, no passives. The sort decides their final order from kind and display name, not
    /// from the order of the Add calls.
    /// </summary>
    public static List<Skill> GetKingLeftHandSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Poison));
        cl.Add(new Skill(SkillNames.Poison_Bomb));

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Single entry. The sort call still runs, but a one-element list comes back unchanged apart
    /// from being a new List.
    /// </summary>
    public static List<Skill> GetKingRightHandSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Focused_Claw_Strike));

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Used for Pandemonium_King. GetDemonGodSkills, used for Pandemonium_King_2, keeps Enigma and
    /// Focused_Dark_Slash from this list and swaps Darkness_Bomb for four stronger entries.
    /// </summary>
    public static List<Skill> GetKingSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Enigma));
        cl.Add(new Skill(SkillNames.Darkness_Bomb));
        cl.Add(new Skill(SkillNames.Focused_Dark_Slash));

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Six skills, the largest enemy-style list here without passives. It combines the dark skills
    /// with both Mega_ bomb skills that the Demon_Luna and Demon_Ryuu lists each hold one of.
    /// </summary>
    public static List<Skill> GetDemonGodSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Enigma));
        cl.Add(new Skill(SkillNames.Dual_Dark_Dragon_Slash));
        cl.Add(new Skill(SkillNames.Focused_Dark_Slash));
        cl.Add(new Skill(SkillNames.Multi_Darkness));
        cl.Add(new Skill(SkillNames.Mega_Ice_Bomb));
        cl.Add(new Skill(SkillNames.Mega_Fire_Bomb));

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Returned for all three archer tiers. These are the same six shots as GetHumanSkills plus
    /// Attack_Up_All, with no passives.
    /// </summary>
    public static List<Skill> GetElfArcherSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Snipe));
        cl.Add(new Skill(SkillNames.Rain_of_Arrows));
        cl.Add(new Skill(SkillNames.Burn_Shot));
        cl.Add(new Skill(SkillNames.Freeze_Shot));
        cl.Add(new Skill(SkillNames.Gravity_Shot));
        cl.Add(new Skill(SkillNames.Poison_Shot));
        cl.Add(new Skill(SkillNames.Attack_Up_All));
        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Returned for all three warrior tiers. Demon_Elf_Warrior is not among the switch cases that
    /// lead here.
    /// </summary>
    public static List<Skill> GetElfWarriorSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Slash));
        cl.Add(new Skill(SkillNames.Focused_Fire_Slash));
        cl.Add(new Skill(SkillNames.Focused_Ice_Slash));
        cl.Add(new Skill(SkillNames.Provoke));
        cl.Add(new Skill(SkillNames.Attack_Down_All));

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Two skills, no passives, sorted. It is the only job list with Fiery_Claw_Strike.
    /// </summary>
    public static List<Skill> GetFireGuardianPetSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Fiery_Claw_Strike));
        cl.Add(new Skill(SkillNames.Berserk));

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Multi_Fire_Whip appears in no other list in this class, including GetAllSkills and
    /// GetAllUsableSkills.
    /// </summary>
    public static List<Skill> GetFireGuardianSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Multi_Fire_Whip));
        cl.Add(new Skill(SkillNames.Fiery_Whip));


        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Returned for all three fairy tiers, sorted, with no passives.
    /// </summary>
    public static List<Skill> GetElfFairySkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Poison));
        cl.Add(new Skill(SkillNames.Heal));
        cl.Add(new Skill(SkillNames.Heal_All));
        cl.Add(new Skill(SkillNames.Cure));
        cl.Add(new Skill(SkillNames.Cure_All));
        cl.Add(new Skill(SkillNames.Poison_Bomb));
        cl.Add(new Skill(SkillNames.Paralyze));
        cl.Add(new Skill(SkillNames.Defense_Down_All));
        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Two skills, sorted by kind rank and then name.
    /// </summary>
    public static List<Skill> GetRGuardMSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Slash));
        cl.Add(new Skill(SkillNames.Berserk));
        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Three skills. Resurrection is here, though neither Pandemonium guard list has it.
    /// </summary>
    public static List<Skill> GetRGuardFSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Fireball));
        cl.Add(new Skill(SkillNames.Heal));
        cl.Add(new Skill(SkillNames.Resurrection));

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// The female Pandemonium guard mixes one heal, one taunt and one dark attack. Its male
    /// counterpart below keeps only the attack and adds Berserk.
    /// </summary>
    public static List<Skill> GetPGuardFSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Heal));
        cl.Add(new Skill(SkillNames.Provoke));
        cl.Add(new Skill(SkillNames.Focused_Dark_Slash));

        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Two skills, sorted. All four guard builders are chosen by separate cases in GetJobSkills.
    /// </summary>
    public static List<Skill> GetPGuardMSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Focused_Dark_Slash));
        cl.Add(new Skill(SkillNames.Berserk));
        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }

    /// <summary>
    /// Returns a new empty list on each call. GetJobSkills falls back to it for unmatched jobs, so
    /// callers get an empty list, not null, and can add to it safely.
    /// </summary>
    public static List<Skill> GetDefaultSkills()
    {
        List<Skill> cl = new List<Skill>();

        return cl;
    }

    /// <summary>
    /// Broad catalogue with no passives, sorted the same way as the job lists. It is not reached
    /// from GetJobSkills. Its contents overlap with GetAllUsableSkills but are not the same set.
    /// </summary>
    public static List<Skill> GetAllSkills()
    {
        List<Skill> cl = new List<Skill>();
        cl.Add(new Skill(SkillNames.Resurrection));
        cl.Add(new Skill(SkillNames.Burn));
        cl.Add(new Skill(SkillNames.Burn_Shot));
        cl.Add(new Skill(SkillNames.Berserk));
        cl.Add(new Skill(SkillNames.Confusion));
        cl.Add(new Skill(SkillNames.Claw_Strike));
        cl.Add(new Skill(SkillNames.Fire_Bomb));
        cl.Add(new Skill(SkillNames.Fireball));
        cl.Add(new Skill(SkillNames.Slash));
        cl.Add(new Skill(SkillNames.Dual_Dark_Dragon_Slash));
        cl.Add(new Skill(SkillNames.Focused_Dark_Slash));
        cl.Add(new Skill(SkillNames.Gravity_Shot));
        cl.Add(new Skill(SkillNames.Poison));
        cl.Add(new Skill(SkillNames.Attack_Up));
        cl.Add(new Skill(SkillNames.Crit_Up));
        cl.Add(new Skill(SkillNames.Defense_Up));
        cl.Add(new Skill(SkillNames.Attack_Up_All));
        cl.Add(new Skill(SkillNames.Crit_Up_All));
        cl.Add(new Skill(SkillNames.Defense_Up_All));
        cl.Add(new Skill(SkillNames.Heal));
        cl.Add(new Skill(SkillNames.Magic_Up));
        cl.Add(new Skill(SkillNames.Magic_Up_All));
        cl.Add(new Skill(SkillNames.MP_Heal));
        cl.Add(new Skill(SkillNames.Speed_Up));
        cl.Add(new Skill(SkillNames.Speed_Up_All));
        cl.Add(new Skill(SkillNames.Darkness));
        cl.Add(new Skill(SkillNames.Darkness_Bomb));
        cl.Add(new Skill(SkillNames.Snipe));
        cl.Add(new Skill(SkillNames.Provoke));
        cl.Add(new Skill(SkillNames.Poison_Bomb));
        cl.Add(new Skill(SkillNames.Paralyze));
        cl.Add(new Skill(SkillNames.Ice_Shard));
        cl.Add(new Skill(SkillNames.Ice_Bomb));
        cl.Add(new Skill(SkillNames.Freeze));
        cl.Add(new Skill(SkillNames.Freeze_Shot));
        cl.Add(new Skill(SkillNames.Attack_Down));
        cl.Add(new Skill(SkillNames.Defense_Down));
        cl.Add(new Skill(SkillNames.Crit_Down));
        cl.Add(new Skill(SkillNames.Magic_Down));
        cl.Add(new Skill(SkillNames.Speed_Down));
        cl.Add(new Skill(SkillNames.Attack_Down_All));
        cl.Add(new Skill(SkillNames.Defense_Down_All));
        cl.Add(new Skill(SkillNames.Crit_Down_All));
        cl.Add(new Skill(SkillNames.Magic_Down_All));
        cl.Add(new Skill(SkillNames.Speed_Down_All));
        cl.Add(new Skill(SkillNames.Cure));
        cl.Add(new Skill(SkillNames.Rain_of_Arrows));
        cl.Add(new Skill(SkillNames.Enigma));
        cl.Add(new Skill(SkillNames.Fire_Whip));
        cl.Add(new Skill(SkillNames.Fiery_Whip));
        cl.Add(new Skill(SkillNames.Fiery_Claw_Strike));
        cl.Add(new Skill(SkillNames.Fire_Claw_Strike));

        // Same kind-rank-then-name ordering as every sorted builder. Any skill whose kind is none
        // of the five listed types gets rank 6 and ends up after all the others.
        return cl.OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 : x.skillType == SkillType.Offensive_M ? 2 : x.skillType == SkillType.Defensive ? 3 : x.skillType == SkillType.Debuff ? 4 : x.skillType == SkillType.Buff ? 5 : 6)
            .ThenBy(x => x.skillDisplayName).ToList();
    }
}
