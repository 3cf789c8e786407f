/*
 * Runs every fighting unit, tower and castle of the lane. Each frame Update skips everything while
 * the game is paused or scripted, and removes a dead unit once its die animation ends. It holds
 * still a unit that has won, failed, been trapped or stunned; otherwise peasants go mining and the
 * others attack the nearest foe in range or walk on along the path. Damage flows through ReduceHP,
 * setdie and sethurt. Status shows as child GameHurtIcon objects selected by HurtID: 2 shields, 3
 * and 4 stun, 5 is the HP bar and 6 traps. The static gamespeed scales all timing.
 */
using UnityEngine;

/// <summary>
/// Every unit, tower and castle of the lane. Side 0 (the player) walks the path "mypath" from its
/// start, side 1 from its end; a unit fights the nearest living opposing unit or castle in range,
/// otherwise walks on. Peasants (EnemyID 0) do not fight: they mine at their side's gold mine.
/// Castles (EnemyID 6) and towers have no move speed.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    /// <summary>
    /// Shared by every unit: it multiplies the walk step and divides the attack interval; at 2, an
    /// attackTime of 1 fires every 0.5 seconds.
    /// </summary>
    public static int gamespeed = 1;
    public int curHp;
    public int maxHp;
    public int defence;
    /// <summary>
    /// Side: 0 is the player, 1 the enemy; it sets the walking direction, the boosts, the kill
    /// counters and which castle plunders or dodges.
    /// </summary>
    public int froceID;
    public int EnemyID;
    /// <summary>
    /// Compared with GameOver.PlayerTrapEnemyID when the unit is trapped.
    /// </summary>
    public int AllEnemyID;
    /// <summary>
    /// A trapped unit stops acting and is ignored by FindTarget and InRange.
    /// </summary>
    public bool isTrap;
    /// <summary>[0] the target marker (a GameHurtIcon, inactive at start); [5] the trap: an inactive
    /// child unit with its own EnemyAI.</summary>
    public GameObject[] hurtObject;
    public GameObject uimap;
    public GameObject mapShow;
    /// <summary>
    /// Index of the next path point: side 0 moves it up, side 1 down.
    /// </summary>
    public int movepoint;
    /// <summary>
    /// False keeps the unit where it stands when a path is taken.
    /// </summary>
    public bool IsInitPath = true;
    /// <summary>
    /// 1 faces increasing x, 0 decreasing; at 0 the skeleton is flipped, and bullets receive it.
    /// </summary>
    public int dir = 1;

    public int attack = 10;
    public float attackRange = 50f;
    public float attackTime = 1f;
    public float moveSpeed = 40f;
    /// <summary>Prefab with bulletAI fired at the target; null fights in melee.</summary>
    public GameObject bullet;

    public string anim_walk = "Walk";
    public string anim_attack = "Attack";
    public string anim_stand = "Stand";
    public string anim_die = "Die";
    public string anim_win = "Win";
    public string anim_fail = "Fail";

    private const int STATE_WALK = 0;
    private const int STATE_ATTACK = 1;
    private const int STATE_STAND = 2;
    private const int STATE_DIE = 3;
    private const int STATE_WIN = 4;
    private const int STATE_FAIL = 5;
    private const int STATE_MINE = 6;

    /// <summary>The hurt icon that shields a unit from damage while it shows.</summary>
    private const int HURT_SHIELD = 2;

    private SkeletonAnimation skeletonAnimation;
    private int state = STATE_STAND;
    private string curAnimName;
    private int[] setpath = new int[3];
    private Vector3[] path;
    private bool isDie;
    private GameObject target;
    /// <summary>
    /// Sums unscaled deltaTime; the threshold is scaled instead.
    /// </summary>
    private float attackTimeControl;
    /// <summary>
    /// Seconds left of a sethurt 3 or 4 stop, counted down at gamespeed.
    /// </summary>
    private float stopTime;
    /// <summary>
    /// Skin at Start, restored by SetSkinNormal.
    /// </summary>
    private string normalSkin;
    private initGame init;
    /// <summary>
    /// A peasant's chosen mine, kept once found.
    /// </summary>
    private GoldAI mine;

    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        if (skeletonAnimation != null && skeletonAnimation.skeleton.skin != null)
        {
            normalSkin = skeletonAnimation.skeleton.skin.name;
        }
        init = Camera.mainCamera.GetComponent<initGame>();
        // The ready screen's boosts, 5% a level: the player's army attacks and defends more, the
        // enemy's attacks less.
        if (EnemyID != 6)
        {
            if (froceID == 0)
            {
                // Integer percent math: attack 10 at level 2 gives 10*110/100 = 11, while 7 at
                // level 1 gives 735/100 = 7.
                attack = attack * (100 + 5 * ReadyControler.CurAttackLevel) / 100;
                defence = defence * (100 + 5 * ReadyControler.CurDefLevel) / 100;
            }
            else
            {
                // Enemy attack shrinks: 10 at level 2 gives 10*90/100 = 9.
                attack = attack * (100 - 5 * ReadyControler.CurEnemyAttackLevel) / 100;
            }
        }
        if (mapShow != null)
        {
            // Minimap marker, destroyed together with the unit.
            uimap = Instantiate(mapShow) as GameObject;
        }
        // changepath may have set the path already; castles never take one.
        if (path == null && EnemyID != 6)
        {
            InitPath();
        }
        // Per-side peasant counts, decremented again in setdie.
        if (EnemyID == 0)
        {
            if (froceID == 0)
            {
                init.PlayerpeasantNum++;
            }
            else
            {
                init.EnemypeasantNum++;
            }
        }
        // Towers and castles, with no move speed, start standing.
        setAnimation(moveSpeed > 0 ? STATE_WALK : STATE_STAND, moveSpeed > 0 ? anim_walk : anim_stand, true);
    }

    /// <summary>
    /// The lane (selected path, start, end). It may arrive before Start; a unit that keeps its own
    /// start (IsInitPath false) only takes the path.
    /// </summary>
    public void changepath(int[] p)
    {
        CTools.ArrayCopy(setpath, p);
        InitPath();
    }

    private void InitPath()
    {
        // Every unit shares the one path named "mypath".
        path = iTweenPath.GetPath("mypath");
        if (path == null || path.Length == 0 || !IsInitPath)
        {
            return;
        }
        if (froceID == 0)
        {
            // Side 0 starts at the first point heading for index 1.
            transform.position = path[0];
            movepoint = 1;
            dir = 1;
        }
        else
        {
            // Side 1 starts at the last point; with 5 points it stands on path[4] and heads for
            // movepoint 3.
            transform.position = path[path.Length - 1];
            movepoint = path.Length - 2;
            dir = 0;
        }
    }

    void Update()
    {
        // While paused, scripted or teaching, no unit acts.
        if (GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || PlayingGUIManager.IsInTeaching)
        {
            return;
        }
        // A hit shows the bar icon (sethurt 5), whose Start hides its bar: the bar then shows.
        GameHurtIcon bar = HurtIcon(5);
        if (bar != null && bar.gameObject.active && bar.GetComponentsInChildren<UISprite>().Length == 0)
        {
            bar.setHPVisible(true);
        }
        if (isDie)
        {
            // Castles stay where they fell; units leave once the die animation has played.
            if (EnemyID != 6 && testPlayerOver())
            {
                if (uimap != null)
                {
                    Destroy(uimap);
                }
                Destroy(gameObject);
            }
            return;
        }
        // Won, failed and trapped units keep their pose and do nothing more.
        if (GameOver.IsGameOver || isTrap || state == STATE_WIN || state == STATE_FAIL)
        {
            return;
        }
        if (stopTime > 0)
        {
            stopTime -= Time.deltaTime * gamespeed;
            return;
        }
        // A stun icon that still shows holds the unit even after stopTime has run out.
        if (IsHurtShow(3) || IsHurtShow(4))
        {
            return;
        }
        if (EnemyID == 0)
        {
            ai_peasant();
            return;
        }
        // A live target in range is kept even if a nearer foe appears; only a lost one is
        // replaced.
        if (target == null || !InRange(target))
        {
            target = FindTarget();
        }
        if (target != null)
        {
            ai_attack();
        }
        else if (moveSpeed > 0)
        {
            ai_walk();
        }
        else if (state != STATE_STAND)
        {
            setAnimation(STATE_STAND, anim_stand, true);
        }
    }

    private void ai_walk()
    {
        int next = NextPoint();
        // A negative index means the end of the path was passed; the unit stands there.
        if (next < 0)
        {
            if (state != STATE_STAND)
            {
                setAnimation(STATE_STAND, anim_stand, true);
            }
            return;
        }
        if (state != STATE_WALK)
        {
            setAnimation(STATE_WALK, anim_walk, true);
        }
        WalkTo(next);
        // Progress records: the furthest x reached by a player unit, and the smallest x gap
        // between an enemy unit and the player's castle.
        if (froceID == 0)
        {
            if (transform.position.x > GameOver.GamePassMaxDistance)
            {
                GameOver.GamePassMaxDistance = transform.position.x;
            }
        }
        else if (init.playerCastle != null)
        {
            float distance = transform.position.x - init.playerCastle.transform.position.x;
            if (distance < GameOver.GamePassMinDistance)
            {
                GameOver.GamePassMinDistance = distance;
            }
        }
    }

    /// <summary>The next path point ahead on this side's way (points are in ascending x).</summary>
    private int NextPoint()
    {
        if (path == null)
        {
            return -1;
        }
        if (froceID == 0)
        {
            // Skips points at or behind the unit, with a 0.01 tolerance: at x 100 with points 0,
            // 80, 100.005 and 150, movepoint ends at 3.
            while (movepoint < path.Length && path[movepoint].x <= transform.position.x + 0.01f)
            {
                movepoint++;
            }
            return movepoint < path.Length ? movepoint : -1;
        }
        // Mirrored for side 1; passing path[0] leaves movepoint at -1, which is returned.
        while (movepoint >= 0 && path[movepoint].x >= transform.position.x - 0.01f)
        {
            movepoint--;
        }
        return movepoint;
    }

    /// <summary>Steps towards path point i at moveSpeed.</summary>
    private void WalkTo(int i)
    {
        Vector3 to = path[i] - transform.position;
        to.z = 0;
        float step = moveSpeed * gamespeed * Time.deltaTime;
        // Within one step the unit snaps onto the point and keeps its own z, so it never
        // overshoots.
        if (to.magnitude <= step)
        {
            transform.position = CTools.getVector3(path[i].x, path[i].y, transform.position.z);
        }
        else
        {
            transform.Translate(to / to.magnitude * step);
        }
        // Facing follows the step direction.
        dir = to.x >= 0 ? 1 : 0;
        if (skeletonAnimation != null)
        {
            skeletonAnimation.skeleton.FlipX = dir == 0;
        }
    }

    /// <summary>Peasants walk to their side's nearest mine and mine there.</summary>
    private void ai_peasant()
    {
        // Once mining, a peasant stays until it dies.
        if (state == STATE_MINE)
        {
            return;
        }
        if (mine == null)
        {
            mine = NearestMine();
            if (mine == null)
            {
                // Without a mine of its side, a peasant walks the path like other units.
                ai_walk();
                return;
            }
        }
        Vector3 to = mine.transform.position - transform.position;
        to.z = 0;
        float step = moveSpeed * gamespeed * Time.deltaTime;
        if (to.magnitude <= step)
        {
            transform.position = CTools.getVector3(mine.transform.position.x, mine.transform.position.y, transform.position.z);
            // Arrival registers the peasant at the mine and marks it full; mining plays the attack
            // animation looped.
            mine.PeasantNum++;
            if (!mine.goldisfull)
            {
                mine.setfull();
            }
            setAnimation(STATE_MINE, anim_attack, true);
            return;
        }
        if (state != STATE_WALK)
        {
            setAnimation(STATE_WALK, anim_walk, true);
        }
        transform.Translate(to / to.magnitude * step);
        dir = to.x >= 0 ? 1 : 0;
    }

    private GoldAI NearestMine()
    {
        GoldAI nearest = null;
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Gold"))
        {
            GoldAI gold = g.GetComponent<GoldAI>();
            if (gold == null || gold.froceID != froceID)
            {
                continue;
            }
            // Nearest is measured along x only.
            if (nearest == null || Mathf.Abs(g.transform.position.x - transform.position.x) < Mathf.Abs(nearest.transform.position.x - transform.position.x))
            {
                nearest = gold;
            }
        }
        return nearest;
    }

    /// <summary>The nearest living, untrapped opposing unit or castle within attackRange.</summary>
    private GameObject FindTarget()
    {
        GameObject nearest = null;
        // Starting at attackRange admits only foes in range; with d <= best an equally distant
        // later one wins.
        float best = attackRange;
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Player"))
        {
            EnemyAI other = g.GetComponent<EnemyAI>();
            // Every unit of both sides carries the "Player" tag; EnemyID 7 is never targeted.
            if (other == null || other.froceID == froceID || other.EnemyID == 7 || other.curHp <= 0 || other.isTrap)
            {
                continue;
            }
            float d = Mathf.Abs(g.transform.position.x - transform.position.x);
            if (d <= best)
            {
                best = d;
                nearest = g;
            }
        }
        return nearest;
    }

    private bool InRange(GameObject g)
    {
        EnemyAI other = g.GetComponent<EnemyAI>();
        // The same filters as FindTarget, except EnemyID 7.
        return other != null && other.curHp > 0 && !other.isTrap && other.froceID != froceID
            && Mathf.Abs(g.transform.position.x - transform.position.x) <= attackRange;
    }

    /// <summary>Every attackTime / gamespeed: a melee hit by bulletAI's rule, or a bullet.</summary>
    private void ai_attack()
    {
        if (state != STATE_ATTACK)
        {
            setAnimation(STATE_ATTACK, anim_attack, true);
            // Entering attack resets the timer, so the first hit waits a full interval.
            attackTimeControl = 0;
        }
        dir = target.transform.position.x >= transform.position.x ? 1 : 0;
        if (skeletonAnimation != null)
        {
            skeletonAnimation.skeleton.FlipX = dir == 0;
        }
        attackTimeControl += Time.deltaTime;
        if (attackTimeControl < attackTime / gamespeed)
        {
            return;
        }
        attackTimeControl = 0;
        if (bullet != null)
        {
            // The bullet carries the target, the shooter, the target's position at firing, the
            // attack and the facing; its damage is dealt by bulletAI.
            GameObject shot = Instantiate(bullet, transform.position, transform.rotation) as GameObject;
            bulletAI shotAI = shot.GetComponent<bulletAI>();
            shotAI.attacktarget = target;
            shotAI.attackObject = gameObject;
            shotAI.targetPosition = target.transform.position;
            shotAI.attack = attack;
            shotAI.dir = dir;
            return;
        }
        EnemyAI targetAI = target.GetComponent<EnemyAI>();
        // Damage is attack minus defence, only when positive: 11 against 4 deals 7. isBeAttacked
        // comes last, so a dodge is asked only for a hit that would land.
        if (targetAI.curHp > 0 && attack > targetAI.defence && targetAI.isBeAttacked())
        {
            targetAI.ReduceHP(attack - targetAI.defence);
            if (targetAI.curHp <= 0)
            {
                // On a kill the victim dies, drops its own target, and this unit seeks a new one.
                targetAI.setdie();
                targetAI.cleartarget();
                target = null;
            }
            else
            {
                // A surviving target shows its HP bar.
                targetAI.sethurt(5, 0);
            }
        }
    }

    public void ReduceHP(int hp)
    {
        // HP never goes below 0; the bar is updated when present.
        curHp -= hp;
        if (curHp < 0)
        {
            curHp = 0;
        }
        GameHurtIcon bar = HurtIcon(5);
        if (bar != null)
        {
            bar.maxHp = maxHp;
            bar.curHp = curHp;
        }
    }

    public void setdie()
    {
        // A second call would count the kill twice.
        if (isDie)
        {
            return;
        }
        isDie = true;
        curHp = 0;
        target = null;
        // The counters are of soldiers: a fallen castle is not one.
        if (EnemyID != 6)
        {
            // A fallen enemy counts as a player kill and the other way round.
            if (froceID == 1)
            {
                GameOver.playerkill++;
            }
            else
            {
                GameOver.enemykill++;
            }
        }
        if (init == null)
        {
            init = Camera.mainCamera.GetComponent<initGame>();
        }
        // Plunder: the killing side's castle may take gold for the kill.
        CastleAI killer = froceID == 1 ? init.playerCastle : init.enemyCastle;
        if (killer != null)
        {
            killer.Plunder();
        }
        if (EnemyID == 0)
        {
            if (froceID == 0)
            {
                init.PlayerpeasantNum--;
            }
            else
            {
                init.EnemypeasantNum--;
            }
            // Only a peasant at work leaves its mine; when the last one goes, the mine is emptied.
            if (mine != null && state == STATE_MINE)
            {
                mine.PeasantNum--;
                if (mine.PeasantNum <= 0)
                {
                    mine.PeasantNum = 0;
                    mine.setempty();
                }
            }
        }
        // Hides its own icons, the HP bar included; the parent check leaves the trap child's icons
        // alone.
        foreach (GameHurtIcon icon in GetComponentsInChildren<GameHurtIcon>())
        {
            if (icon.transform.parent == transform)
            {
                icon.gameObject.active = false;
            }
        }
        // Not looped, so testPlayerOver can see it finish.
        setAnimation(STATE_DIE, anim_die, false);
    }

    public void cleartarget()
    {
        target = null;
    }

    /// <summary>Alive, not trapped and not shielded; an Elves castle's dodge may turn a hit away.</summary>
    public bool isBeAttacked()
    {
        // Dead, trapped or shielded (icon 2) units take no hit.
        if (curHp <= 0 || isTrap || IsHurtShow(HURT_SHIELD))
        {
            return false;
        }
        if (init == null)
        {
            init = Camera.mainCamera.GetComponent<initGame>();
        }
        // The unit's own castle may dodge for it.
        CastleAI own = froceID == 0 ? init.playerCastle : init.enemyCastle;
        return own == null || !own.Dodge();
    }

    /// <summary>
    /// Shows the hurt icon of that HurtID for time seconds (0: one play of its animation). 3 and 4
    /// stop the unit for the time; 6 traps it.
    /// </summary>
    public void sethurt(int id, float time)
    {
        // A dead unit still accepts a trap.
        if (curHp <= 0 && id != 6)
        {
            return;
        }
        GameHurtIcon icon = HurtIcon(id);
        if (icon != null)
        {
            icon.gameObject.active = true;
            icon.RunTime = time;
            // The bar is refreshed with the current values as it shows.
            if (id == 5)
            {
                icon.maxHp = maxHp;
                icon.curHp = curHp;
            }
        }
        if (id == 3 || id == 4)
        {
            // Time 0 sets no countdown; the stop then lasts while the icon shows.
            stopTime = time;
        }
        // A trap counts only once, and toward GameOver.PlayerTrapEnemyNum only when AllEnemyID
        // matches.
        if (id == 6 && !isTrap)
        {
            isTrap = true;
            target = null;
            if (AllEnemyID == GameOver.PlayerTrapEnemyID)
            {
                GameOver.PlayerTrapEnemyNum++;
            }
        }
    }

    /// <summary>The unit's own hurt icon of that HurtID (a direct child; a trap unit's icons are its own).</summary>
    private GameHurtIcon HurtIcon(int id)
    {
        // Includes inactive children, since icons start inactive.
        foreach (GameHurtIcon icon in GetComponentsInChildren<GameHurtIcon>(true))
        {
            // Direct children only: the trap in hurtObject[5] has its own EnemyAI and icons.
            if (icon.HurtID == id && icon.transform.parent == transform)
            {
                return icon;
            }
        }
        return null;
    }

    private bool IsHurtShow(int id)
    {
        GameHurtIcon icon = HurtIcon(id);
        return icon != null && icon.gameObject.active;
    }

    public void setWin()
    {
        if (isDie)
        {
            return;
        }
        target = null;
        // Looped; Update stops this unit from acting while in win or fail.
        setAnimation(STATE_WIN, anim_win, true);
    }

    public void setFail()
    {
        if (isDie)
        {
            return;
        }
        target = null;
        setAnimation(STATE_FAIL, anim_fail, true);
    }

    /// <summary>Shows the unit where it stands; it walks on from there.</summary>
    public void setappear()
    {
        // A later changepath then takes the path without moving the unit.
        IsInitPath = false;
        if (renderer != null)
        {
            renderer.enabled = true;
        }
        setAnimation(moveSpeed > 0 ? STATE_WALK : STATE_STAND, moveSpeed > 0 ? anim_walk : anim_stand, true);
    }

    public void SetSkinNormal()
    {
        if (skeletonAnimation != null && normalSkin != null)
        {
            skeletonAnimation.skeleton.SetSkin(normalSkin);
            skeletonAnimation.skeleton.SetToSetupPose();
        }
    }

    public void setAnimation(int curstate, string animName, bool loop)
    {
        // State and name are kept even without a skeleton, so state checks and testPlayerOver
        // still work.
        state = curstate;
        curAnimName = animName;
        if (skeletonAnimation == null)
        {
            skeletonAnimation = GetComponent<SkeletonAnimation>();
        }
        if (skeletonAnimation != null)
        {
            // Setup pose first, so bones of the previous animation do not linger.
            skeletonAnimation.skeleton.SetToSetupPose();
            skeletonAnimation.state.SetAnimation(0, animName, loop);
        }
    }

    private bool testPlayerOver()
    {
        if (skeletonAnimation == null || skeletonAnimation.state.GetCurrent(0) == null)
        {
            // Without a skeleton or track the animation counts as over, so a dead unit goes at
            // once.
            return true;
        }
        // Over only when the current animation is the one last set and has completed.
        return skeletonAnimation.state.GetCurrent(0).Animation.Name == curAnimName && skeletonAnimation.state.GetCurrent(0).IsComplete();
    }
}
