/*
 * Keeps the battle's enemy roster in one singleton that survives scene loads. It holds every
 * engaged enemy, the same enemies split into left-to-right front and back rows, the current
 * selection, and a pool of recycled Enemy objects. Callers add characters with AddCharacter or
 * AddCharacters, then SpawnEnemies orders each row, promotes the back row if the front is empty,
 * and places and paints each enemy. Update opens the battle menu and starts BattleManager once
 * enemies are engaged. RemoveDeadEnemies plays deaths and drops dead enemies from the lists;
 * Enemy.Recycle later returns them through AddBackToStack to the pool that CreateEnemy draws from.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnemyManager : MonoBehaviour {
    private static EnemyManager instance;

    /// <summary>
    /// Falls back to finding a GameObject named EnemyManager and then to creating one, so static
    /// helpers such as CreateEnemy and AddBackToStack can reach the pool without a scene reference.
    /// </summary>
    public static EnemyManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = GameObject.Find("EnemyManager");
                if (go == null)
                {
                    instance = new GameObject("EnemyManager").AddComponent<EnemyManager>();
                    instance.transform.position = Vector3.zero;
                }
                else
                {
                    instance = go.GetComponent<EnemyManager>();
                }
            }
            return instance;
        }
    }


    [SerializeField]
    public List<Enemy> engagedEnemies = new List<Enemy>();
    [SerializeField]
    public List<Enemy> frontRowEnemies = new List<Enemy>();
    [SerializeField]
    public List<Enemy> backRowEnemies = new List<Enemy>();
    [SerializeField]
    public List<Enemy> selectedEnemies = new List<Enemy>();
    /// <summary>
    /// Pool of recycled enemies used as a stack: AddBackToStack appends, and CreateEnemy takes from
    /// the end.
    /// </summary>
    [SerializeField]
    private List<Enemy> _cachedEnemies = new List<Enemy>();
    [SerializeField]
    private Transform _myTransform;
    /// <summary>
    /// Set by Update when a battle starts and cleared once engagedEnemies empties, so each
    /// encounter starts the battle menu once.
    /// </summary>
    private bool _battleEngaged = false;

    /// <summary>
    /// Maps each slot to a screen position; Awake fills it, or SpawnEnemies does on first use.
    /// </summary>
    private Dictionary<EnemyPositions, Vector3> enemyPositions;

    public bool noMoreEnemies
    {
        get { return this.engagedEnemies.Count == 0; }
    }
    public bool battleEngaged
    {
        get { return this._battleEngaged; }
    }

    public List<Enemy> CachedEnemies
    {
        get { return this._cachedEnemies; }
    }

    public Transform MyTransform
    {
        get
        {
            if (this._myTransform == null)
            {
                this._myTransform = this.transform;
            }
            return this._myTransform;
        }
    }

    public void Awake()
    {
        // Any second EnemyManager destroys its own GameObject, so the first instance and its lists
        // stay in charge across scene loads.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            this.InitEnemyPositions();
            DontDestroyOnLoad(this.gameObject);
        }

    }

    private void InitEnemyPositions()
    {
        enemyPositions = new Dictionary<EnemyPositions, Vector3>();
        // Front and back slots share coordinates, so BACK_LEFT sits exactly where LEFT does.
        // SpawnEnemies tells the rows apart by sort order 0, the backline tint and a 0.8 scale.
        enemyPositions.Add(EnemyPositions.LEFT, new Vector3(360, 540, 0));
        enemyPositions.Add(EnemyPositions.MID_LEFT, new Vector3(680, 540, 0));
        enemyPositions.Add(EnemyPositions.MIDDLE, new Vector3(960, 540, 0));
        enemyPositions.Add(EnemyPositions.MID_RIGHT, new Vector3(1260, 540, 0));
        enemyPositions.Add(EnemyPositions.RIGHT, new Vector3(1560, 540, 0));
        enemyPositions.Add(EnemyPositions.BACK_LEFT, new Vector3(360, 540, 0));
        enemyPositions.Add(EnemyPositions.BACK_RIGHT, new Vector3(1560, 540, 0));
        enemyPositions.Add(EnemyPositions.BACK_MID_LEFT, new Vector3(680, 540, 0));
        enemyPositions.Add(EnemyPositions.BACK_MID_RIGHT, new Vector3(1260, 540, 0));
        enemyPositions.Add(EnemyPositions.BACK_MID, new Vector3(960, 540, 0));
    }

    public void Update()
    {
        // The menu check compares type-name strings. The portraits are hidden, the battle menu
        // opened and StartBattle called only when a non-battle menu is current and no battle is
        // latched.
        if (this.engagedEnemies.Count > 0 &&
            !this._battleEngaged &&
            !MenuController.Instance.CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString()))
        {
            MenuController.Instance.RevealCharacterPortraits(false);
            MenuController.Instance.Init(typeof(BattleMenu).ToString(), MenuMode.READ_WRITE, string.Empty);
            BattleManager.Instance.StartBattle();
            this._battleEngaged = true;
        }
        else if (this.engagedEnemies.Count == 0 && this._battleEngaged)
        {
            // Resetting here lets the next round of AddCharacter calls start a new battle.
            this._battleEngaged = false;
        }
    }

    public void AddCharacter(Character character, EnemyPositions enemyPos_)
    {
        Enemy enemyToAdd = null;
        // A null character still adds a null entry to engagedEnemies but to neither row;
        // SpawnEnemies and ClearEnemies skip such entries.
        if (character != null)
        {
            enemyToAdd = CreateEnemy(character);
            // Parented to the manager at its origin; SpawnEnemies later sets the real local
            // position through Init.
            enemyToAdd.MyTransform.parent = this.MyTransform;
            enemyToAdd.MyTransform.localPosition = Vector3.zero;

            enemyToAdd.enemyPosition = enemyPos_;
        }
        this.engagedEnemies.Add(enemyToAdd);

        // The row is chosen by the first letter of the enum name: BACK_LEFT starts with B and goes
        // to the back row, while MID_LEFT does not and goes to the front. Any new position name
        // must keep to that prefix rule.
        if (enemyToAdd != null && enemyPos_.ToString()[0] == 'B') //B == BACK
        {
            this.backRowEnemies.Add(enemyToAdd);
        }
        else if (enemyToAdd != null)
        {
            this.frontRowEnemies.Add(enemyToAdd);
        }
    }
    public void AddCharacters(List<Character> characters_, List<EnemyPositions> enemyPositions_)
    {
        // The two lists pair up by index, so enemyPositions_ must be at least as long as
        // characters_.
        for (int i = 0; i < characters_.Count; i++)
        {
            AddCharacter(characters_[i], enemyPositions_[i]);
        }
    }

    public bool AreThereBackRowEnemies()
    {
        return this.backRowEnemies.Count != 0;
    }

    public void SpawnEnemies()
    {
        // Rebuilds the table if Awake has not filled it.
        if (this.enemyPositions == null)
        {
            this.InitEnemyPositions();
        }

        // Ordering runs before the shift, so back-row enemies that get promoted join the front in
        // left-to-right order.
        this.FixOrderingPositions();

        if (this.frontRowEnemies.Count == 0)
        {
            this.ShiftBackRowToFront();
        }
        for (int i = 0; i < this.engagedEnemies.Count; i++)
        {
            Enemy enemy = this.engagedEnemies[i];
            if (enemy == null)
                continue;
            Vector3 enemyPos = Vector3.zero;
            // An unmapped slot leaves enemyPos at zero before the character's center offset is
            // added.
            this.enemyPositions.TryGetValue(enemy.enemyPosition, out enemyPos);
            enemyPos += enemy.character.CenterOffsetPosition;

            // Sort orders draw the middle enemy on top (3), the right pair over the left pair (2
            // over 1), and the back row beneath all (0). For example, MID_RIGHT with a center
            // offset of (0, -50, 0) is placed at (1260, 490, 0) with order 2.
            if (enemy.enemyPosition == EnemyPositions.LEFT || enemy.enemyPosition == EnemyPositions.MID_LEFT)
            {
                enemy.Init(enemyPos, "Enemy", 1, Color.white);
            }
            else if (enemy.enemyPosition == EnemyPositions.RIGHT || enemy.enemyPosition == EnemyPositions.MID_RIGHT)
            {
                enemy.Init(enemyPos, "Enemy", 2, Color.white);
            }
            else if (enemy.enemyPosition == EnemyPositions.MIDDLE)
            {
                enemy.Init(enemyPos, "Enemy", 3, Color.white);
            }
            else
            {
                enemy.Init(enemyPos, "Enemy", 0, DemonRebellionStatic.BACKLINE_COLOR);
                // Back-row enemies shrink to 0.8, which also pulls in the damage-text anchor that
                // Enemy scales by sprite size.
                enemy.Scale = new Vector3(.8f, .8f, .8f);
            }
        }
        // Empties selectedEnemies and returns each previously selected enemy to its default or
        // status tint.
        this.DeSelectEnemies();
    }

    /// <summary>
    /// Ensure that the Left/Middle/Right is in order
    /// </summary>
    private void FixOrderingPositions()
    {
        this.FixFrontRowOrderingPos();
        this.FixBackRowOrderingPos();
    }
    /// <summary>
    /// Rebuilds backRowEnemies in screen order BACK_LEFT, BACK_MID_LEFT, BACK_MID, BACK_MID_RIGHT,
    /// BACK_RIGHT, so a row index passed to SelectEnemy counts from the left. If two enemies share
    /// a slot, only the last one found stays in the row, while both remain in engagedEnemies.
    /// </summary>
    private void FixBackRowOrderingPos()
    {
        Enemy left = null;
        Enemy leftLeft = null;
        Enemy mid = null;
        Enemy rightRight = null;
        Enemy right = null;
        for (int i = 0; i < this.backRowEnemies.Count; i++)
        {
            if (this.backRowEnemies[i].enemyPosition == EnemyPositions.BACK_LEFT)
            {
                left = this.backRowEnemies[i];
            }
            else if (this.backRowEnemies[i].enemyPosition == EnemyPositions.BACK_MID_LEFT)
            {
                leftLeft = this.backRowEnemies[i];
            }
            else if (this.backRowEnemies[i].enemyPosition == EnemyPositions.BACK_MID)
            {
                mid = this.backRowEnemies[i];
            }
            else if (this.backRowEnemies[i].enemyPosition == EnemyPositions.BACK_MID_RIGHT)
            {
                rightRight = this.backRowEnemies[i];
            }
            else if (this.backRowEnemies[i].enemyPosition == EnemyPositions.BACK_RIGHT)
            {
                right = this.backRowEnemies[i];
            }
        }

        this.backRowEnemies.Clear();

        if (left != null)
        {
            this.backRowEnemies.Add(left);
        }
        if (leftLeft != null)
        {
            this.backRowEnemies.Add(leftLeft);
        }
        if (mid != null)
        {
            this.backRowEnemies.Add(mid);
        }
        if (rightRight != null)
        {
            this.backRowEnemies.Add(rightRight);
        }
        if (right != null)
        {
            this.backRowEnemies.Add(right);
        }
    }
    /// <summary>
    /// Front-row counterpart of the back-row ordering, with the order LEFT, MID_LEFT, MIDDLE,
    /// MID_RIGHT, RIGHT. Empty slots leave no gaps, so with only MIDDLE and RIGHT filled, index 0
    /// is the middle enemy.
    /// </summary>
    private void FixFrontRowOrderingPos()
    {
        Enemy left = null;
        Enemy leftLeft = null;
        Enemy mid = null;
        Enemy rightRight = null;
        Enemy right = null;
        for (int i = 0; i < this.frontRowEnemies.Count; i++)
        {
            if (this.frontRowEnemies[i].enemyPosition == EnemyPositions.LEFT)
            {
                left = this.frontRowEnemies[i];
            }
            else if (this.frontRowEnemies[i].enemyPosition == EnemyPositions.MID_LEFT)
            {
                leftLeft = this.frontRowEnemies[i];
            }
            else if (this.frontRowEnemies[i].enemyPosition == EnemyPositions.MIDDLE)
            {
                mid = this.frontRowEnemies[i];
            }
            else if (this.frontRowEnemies[i].enemyPosition == EnemyPositions.MID_RIGHT)
            {
                rightRight = this.frontRowEnemies[i];
            }
            else if (this.frontRowEnemies[i].enemyPosition == EnemyPositions.RIGHT)
            {
                right = this.frontRowEnemies[i];
            }
        }

        this.frontRowEnemies.Clear();

        if (left != null)
        {
            this.frontRowEnemies.Add(left);
        }
        if (leftLeft != null)
        {
            this.frontRowEnemies.Add(leftLeft);
        }
        if (mid != null)
        {
            this.frontRowEnemies.Add(mid);
        }
        if (rightRight != null)
        {
            this.frontRowEnemies.Add(rightRight);
        }
        if (right != null)
        {
            this.frontRowEnemies.Add(right);
        }
    }

    /// <summary>
    /// Moves every back-row enemy to the matching front slot, with BACK_MID and any other slot
    /// going to MIDDLE, and appends them in back-row order. Their screen positions change only when
    /// SpawnEnemies calls Init afterwards.
    /// </summary>
    public void ShiftBackRowToFront()
    {
        for (int i = 0; i < this.backRowEnemies.Count; i++)
        {
            Enemy enemy = this.backRowEnemies[i];
            this.frontRowEnemies.Add(enemy);
            if (enemy.enemyPosition == EnemyPositions.BACK_LEFT)
            {
                enemy.enemyPosition = EnemyPositions.LEFT;
            }
            else if (enemy.enemyPosition == EnemyPositions.BACK_MID_LEFT)
            {
                enemy.enemyPosition = EnemyPositions.MID_LEFT;
            }
            else if (enemy.enemyPosition == EnemyPositions.BACK_MID_RIGHT)
            {
                enemy.enemyPosition = EnemyPositions.MID_RIGHT;
            }
            else if (enemy.enemyPosition == EnemyPositions.BACK_RIGHT)
            {
                enemy.enemyPosition = EnemyPositions.RIGHT;
            }
            else
            {
                enemy.enemyPosition = EnemyPositions.MIDDLE;
            }
        }
        this.backRowEnemies.Clear();
    }

    public void ClearEnemies()
    {
        // Iterates over a copy because Recycle reaches RemoveEnemyFromEngagedList through
        // AddBackToStack and removes entries from engagedEnemies during the loop.
        List<Enemy> enemyContainer = new List<Enemy>(this.engagedEnemies);
        for (int i = 0; i < enemyContainer.Count; i++)
        {
            Enemy enemy = enemyContainer[i];
            if (enemy != null)
            {
                enemy.Recycle();
            }
            else
            {
                Debug.Log("Enemy is null: " + i);
            }
        }
        // These clears drop whatever Recycle did not remove, such as null entries and enemies that
        // were already inactive.
        this.engagedEnemies.Clear();
        this.backRowEnemies.Clear();
        this.frontRowEnemies.Clear();
    }

    public void RemoveEnemyFromEngagedList(Enemy enemy)
    {
        // Each Remove does nothing when the enemy is not in that list, so repeating the call for
        // an enemy changes nothing. PlayDeathAnimation and AddBackToStack both call it for the
        // same enemy.
        this.engagedEnemies.Remove(enemy);
        this.backRowEnemies.Remove(enemy);
        this.frontRowEnemies.Remove(enemy);
    }

    public int RemoveDeadEnemies()
    {
        // Counts dead enemies whose hit shake is still running. They are skipped now and need a
        // later call to be removed, which the return value lets the caller detect.
        int notCompleteDead = 0;
        for (int i = this.engagedEnemies.Count - 1; i >= 0; i--)
        {
            Enemy enemy = this.engagedEnemies[i];
            if (enemy.character.currentHP <= 0f && !enemy.IsBusyTweening)
            {
                // PlayDeathAnimation removes the enemy from engagedEnemies; walking backwards
                // keeps the entries not yet checked at their indexes.
                PlayDeathAnimation(enemy);
            }
            else if (enemy.character.currentHP <= 0f && enemy.IsBusyTweening)
            {
                notCompleteDead++;
            }
        }

        // When the last front-row enemy is gone but others remain, SpawnEnemies promotes the back
        // row. For example, enemies at BACK_LEFT and BACK_MID become LEFT and MIDDLE and are
        // repainted white at sort orders 1 and 3.
        if (this.frontRowEnemies.Count == 0 && this.engagedEnemies.Count > 0)
        {
            this.SpawnEnemies();
        }

        return notCompleteDead;
    }

    private void PlayDeathAnimation(Enemy enemy)
    {
        // Prevents a second death sound and effect for an enemy that is already fading.
        if (enemy.IsPlayingDeathAnimation)
        {
            return;
        }

        WSAudioManager.Instance.PlaySFX(
        WSAudioManager.SfxAudioName.sfx_death,
           DemonRebellion.Instance.ConfigSettings.sfx_death,
           false,
           false,
           true
           );

        SkillVFX vfx;
        // The death effect is loaded from Resources on every call and placed at the enemy's
        // position plus the unscaled DamageOffSetPosition.
        GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/VFX/Death_v004b"));
        vfx = obj.GetComponent<SkillVFX>();
        vfx.MyTransform.position = enemy.MyTransform.position + enemy.character.DamageOffSetPosition;
        // Die starts the fade that ends in Recycle. Removing the enemy from the lists right away
        // keeps it out of selection and counts while it fades.
        enemy.Die();
        EnemyManager.Instance.RemoveEnemyFromEngagedList(enemy);
       
    }

    /// <summary>
    /// Returns the first engaged enemy whose character is the same reference as c, or null.
    /// </summary>
    public Enemy GetEnemy(Character c)
    {
        Enemy returnValue = null;
        for (int i = 0; i < this.engagedEnemies.Count; i++)
        {
            if (this.engagedEnemies[i].character == c)
            {
                returnValue = this.engagedEnemies[i];
                break;
            }
        }

        return returnValue;
    }
    public List<Enemy> GetAliveEngagedEnemies()
    {
        List<Enemy> returnValue = new List<Enemy>();
        for (int i = 0; i < this.engagedEnemies.Count; i++)
        {
            // Uses hpInPercent rather than currentHP, unlike the selection methods.
            if (this.engagedEnemies[i].character.hpInPercent > 0f)
            {
                returnValue.Add(engagedEnemies[i]);
            }
        }

        return returnValue;
    }

    public List<Enemy> GetOneAliveEngagedEnemies()
    {
        List<Enemy> container = this.GetAliveEngagedEnemies();
        List<Enemy> returnValue = new List<Enemy>();
        if (container != null && container.Count > 0)
        {
            // Random.Range with int arguments excludes the max, so any index from 0 to Count - 1
            // can be picked. With no living enemies the result is an empty list, not null.
            returnValue.Add(container[UnityEngine.Random.Range(0, container.Count)]);
        }
        return returnValue;
    }
    public Character SelectEnemy(EnemyRow enemyRow_, int index_)
    {
        // Deselecting first keeps the selection to one enemy.
        this.DeSelectEnemies();
        Enemy enemyToSelect = null;
        if (enemyRow_ == EnemyRow.FRONT)
        {
            // The index is into the row as ordered by SpawnEnemies, so 0 is the leftmost enemy; an
            // index outside the row throws ArgumentOutOfRangeException.
            enemyToSelect = this.frontRowEnemies[index_];
        }
        else if (enemyRow_ == EnemyRow.BACK)
        {
            enemyToSelect = this.backRowEnemies[index_];
        }

        // A dead target, or a row value other than FRONT or BACK, returns null with nothing
        // selected.
        if (enemyToSelect != null && enemyToSelect.character.currentHP > 0f)
        {
            enemyToSelect.Selected = true;
            this.selectedEnemies.Add(enemyToSelect);
            return enemyToSelect.character;
        }
        return null;
    }
    public Character SelectEnemy(Character enemyCharacterToSelect)
    {
        // Same single-selection rule, but the enemy is found by character reference in
        // engagedEnemies instead of by row index.
        this.DeSelectEnemies();
        Enemy enemyToSelect = null;
        for (int i = 0; i < this.engagedEnemies.Count; i++)
        {
            if (this.engagedEnemies[i].character == enemyCharacterToSelect)
            {
                enemyToSelect = this.engagedEnemies[i];
                break;
            }
        }

        if (enemyToSelect != null && enemyToSelect.character.currentHP > 0f)
        {
            enemyToSelect.Selected = true;
            this.selectedEnemies.Add(enemyToSelect);
            return enemyToSelect.character;
        }
        return null;
    }

    public List<Character> SelectAllEnemy()
    {
        // Keeps the previous selection; every living engaged enemy is marked and its character
        // returned.
        List<Character> returnValue = new List<Character>();
        for (int i = 0; i < this.engagedEnemies.Count; i++)
        {
            if (this.engagedEnemies[i] != null && this.engagedEnemies[i].character.currentHP > 0f)
            {
                returnValue.Add(this.engagedEnemies[i].character);
                this.engagedEnemies[i].Selected = true;
                this.selectedEnemies.Add(this.engagedEnemies[i]);
            }
        }
        return returnValue;

    }

    public void DeSelectEnemies()
    {
        // Setting Selected to false repaints through SetToDefaultColor, so status tints come back
        // rather than plain default.
        for (int i = 0; i < this.selectedEnemies.Count; i++)
        {
            Enemy enemy = this.selectedEnemies[i];
            enemy.Selected = false;
        }
        this.selectedEnemies.Clear();
    }

    public static Enemy CreateEnemy(Character character)
    {
        // Reuses the most recently pooled enemy. Its old sprite and fade objects are kept and only
        // the character is swapped, so Init in SpawnEnemies must run before it is shown.
        int cachedCount = EnemyManager.Instance.CachedEnemies.Count;
        if (cachedCount == 0)
        {
            return Enemy.CreateEnemy(character);
        }
        Enemy returnValue = EnemyManager.Instance.CachedEnemies[cachedCount - 1];
        returnValue.character = character;
        EnemyManager.Instance.CachedEnemies.RemoveAt(cachedCount - 1);
        return returnValue;
    }

    public static void AddBackToStack(Enemy enemy)
    {
        // Parking at 9999 on every axis moves the pooled enemy off screen instead of disabling it.
        enemy.MyTransform.position = new Vector3(9999f, 9999f, 9999f);
        EnemyManager.Instance.CachedEnemies.Add(enemy);
        EnemyManager.Instance.RemoveEnemyFromEngagedList(enemy);
    }
}
