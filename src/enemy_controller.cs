/*
 * Drives one enemy on every physics step. While it is alive and not tagged "effected", it measures
 * its distance to the target. Inside checkDistance it halts the NavMeshAgent, turns to face the
 * target and plays the attack state; outside that range it chases through the agent and plays the
 * run state. Only the armyMan type fires: it casts a ray from bullet_origin at most every 0.4
 * seconds and damages a "Player"-tagged hit through health_script. DEAD reports the kill and sets
 * isDead, which ends all FixedUpdate work.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_controller : MonoBehaviour {

    public Transform bullet_origin;
    public GameObject muzzleFlash;
    RaycastHit hitInfo;
    /// <summary>
    /// When true, an armyMan skips firing but still plays the attack animation.
    /// </summary>
    public bool SIEZE_FIRE;

    /// <summary>
    /// Only etypes.armyMan changes behaviour here: it turns on the raycast shot in attackF.
    /// </summary>
    public enemy_controller.etypes ENEMY_TYPE;
    public enemy_controller.animStates ANIM_STATE;

    private Animator anim;
    private NavMeshAgent navAgent;
    public Transform target;

    private Vector3 BASE_POSITION;

    public GameObject BC;

    public bool DEBUG_BOOL = false;
    /// <summary>
    /// When true, the NavMeshAgent is never touched, and an enemy out of range idles instead of
    /// chasing.
    /// </summary>
    public bool NOT_NAVMESH_ = false;
    bool isDead;

    /// <summary>
    /// The check is strict. With the default of 10, a target 9.9 away is attacked and a target
    /// exactly 10 away is chased.
    /// </summary>
    public float checkDistance = 10;
    public float stoppingDistance1 = 10;
    public float attack_after_time = 1f;

    bool attack_bool;

    /// <summary>
    /// Disables BC's box collider and, unless the enemy is dead, turns it back on after
    /// attack_after_time seconds. PLAYER_DEC in health_script calls this right after the player
    /// takes contact damage, so a held contact hurts only once per cycle.
    /// </summary>
    public void BC_OFF()
    {
        BC.GetComponent<BoxCollider>().enabled = false;
        if (!isDead)
            Invoke("BC_ON", attack_after_time);
    }

    public void BC_ON()
    {
        BC.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Guarded by isDead, so a second call does nothing. Outside level 5 it opens the mapInBox on
    /// the first child of this object's parent; on level 5 it notifies final_room_1 instead.
    /// CancelInvoke stops a pending BC_ON from turning the attack collider back on after death.
    /// </summary>
    public void DEAD()
    {
        if (!isDead)
        {
            if (playerPrefz.getCurrentLevel() != 5)
            {
                transform.gameObject.transform.parent.GetChild(0).GetComponent<mapInBox>().OPEN_NOW();
            }
            else
            {
                GameObject.Find("final_room_1").GetComponent<finalRoom>().checkEnemy();
            }
            BC.GetComponent<BoxCollider>().enabled = false;
            CancelInvoke("BC_ON");
            ANIM_STATE = animStates.death;
            deathF();
            isDead = true;
            if (GetComponent<BoxCollider>())
                GetComponent<BoxCollider>().enabled = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        BASE_POSITION = transform.position;

        anim = GetComponent<Animator>();
        if (!anim)
        {
            anim = GetComponent<Animator>();
        }
        navAgent = GetComponent<NavMeshAgent>();


        // Falls back to the player's transform when no target is set in the Inspector.
        if (!target)
        {
            target = heroStates.player.transform;
        }
    }

    void FixedUpdate()
    {
        if (!isDead)
        {
            mechanism_attacks();
        }
    }

    void idleF()
    {
        attack_bool = false;
        anim.SetBool("run", false);
        anim.SetBool("attack", false);
        if (muzzleFlash)
        {
            muzzleFlash.SetActive(false);
        }
    }

    /// <summary>
    /// anim.Play("attack") is forced only on the first call after another state, because idleF,
    /// runF and deathF clear attack_bool; later calls only keep the bool parameters set.
    /// </summary>
    void attackF()
    {
        if (!attack_bool)
        {
            anim.Play("attack");
            attack_bool = true;
        }
        anim.SetBool("run", false);
        anim.SetBool("attack", true);

        // canFire is cleared here and set again by canFireTrue 0.4 s later, so at most one shot
        // lands per 0.4 s even though this runs every physics step.
        if (ENEMY_TYPE == etypes.armyMan && canFire && tag != "effected" && !SIEZE_FIRE)
        {
            muzzleFlash.SetActive(true);
            canFire = false;
            // Pointing bullet_origin at the target makes its forward axis the ray direction, so
            // the first collider in between takes the hit.
            bullet_origin.LookAt(target);
            if (Physics.Raycast(bullet_origin.position, bullet_origin.transform.forward, out hitInfo))
            {
                if (hitInfo.collider.tag == "Player")
                {
                    // Each hit costs the player decrease_rate times 4, and DECREASE_PROCEDURE then
                    // ignores further damage for one second.
                    hitInfo.collider.gameObject.GetComponent<health_script>().DECREASE_PROCEDURE(4f);
                }
            }
            Invoke("canFireTrue", 0.4f);
        }
        else if (tag == "effected")
        {
            if (muzzleFlash)
            {
                muzzleFlash.SetActive(false);
            }
        }
    }

    bool canFire = true;

    void canFireTrue()
    {
        canFire = true;
    }

    void deathF()
    {
        attack_bool = false;
        anim.SetBool("run", false);
        anim.SetBool("attack", false);
        anim.SetBool("death", true);
        anim.Play("death");
    }

    /// <summary>
    /// Limits the forced restart of the run clip to once per second.
    /// </summary>
    bool runBOOL123 = true;

    void runF()
    {
        attack_bool = false;
        anim.SetBool("run", true);
        anim.SetBool("attack", false);
        if (runBOOL123)
        {
            runBOOL123 = false;
            // Plays the run clip only when the animator is not already in that state, so a running
            // loop isn't restarted.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("run"))
            {
                anim.Play("run");
            }
            Invoke("runBOOLF", 1);
        }
        if (muzzleFlash)
        {
            muzzleFlash.SetActive(false);
        }
    }

    void runBOOLF()
    {
        runBOOL123 = true;
    }

    void mechanism_attacks()
    {
        // An "effected" enemy freezes in place and hides its flash; it neither attacks nor chases
        // while it carries the tag.
        if (tag == "effected")
        {
            if (!NOT_NAVMESH_)
            {
                navAgent.Stop();
            }
            if (muzzleFlash)
            {
                muzzleFlash.SetActive(false);
            }
        }
        else
        {
            // target.position is read every step, so a target must exist before the first
            // FixedUpdate; Start makes sure of this.
            float dist = Vector3.Distance(transform.position, target.position);
            if (dist < checkDistance)
            {
                if (!NOT_NAVMESH_)
                {
                    navAgent.Stop();
                }
                transform.LookAt(target);
                attackF();
            }
            else
            {
                if (!NOT_NAVMESH_)
                {
                    navAgent.Resume();
                    navAgent.SetDestination(target.position);
                    runF();
                }
                else
                {
                    idleF();
                }
            }
        }
    }
    /// <summary>
    /// Public switch for the flash; it does nothing when no flash is assigned.
    /// </summary>
    public void setMuzzleFlash(bool b)
    {
        if (muzzleFlash)
        {
            muzzleFlash.SetActive(b);
        }
    }
    public enum animStates
    {
        idle,
        run,
        attack,
        death
    }

    public enum etypes
    {
        none,
        barghest,
        mutant,
        ant,
        scorpion,
        policeMan,
        armyMan
    }
}
