/*
 * Guards a home point. Start records BASE_POSITION, always aims target at the player and copies
 * stoppingDistance1 into the agent. On each physics step, mechanism first sends the enemy home
 * whenever it or the player is farther than attackDistance. It then runs a two-state machine on
 * ANIM_STATE: idle waits at home until the player comes within attackDistance of home, and attack
 * chases until within checkDistance, where it stops, faces the player and attacks. It never fires.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_controller1 : MonoBehaviour {

    public enemy_controller1.etypes ENEMY_TYPE;
    public enemy_controller1.animStates ANIM_STATE;
    private Animator anim;
    private NavMeshAgent navAgent;
    public Transform target;

    private Vector3 BASE_POSITION;

    public GameObject BC;

    public bool DEBUG_BOOL = false;
    bool isDead;

    public float checkDistance = 10;
    /// <summary>
    /// This leash radius is measured both from home and from the enemy to the player. Its default
    /// of 10 equals checkDistance, so with the defaults the chase branch of the attack state can
    /// never run.
    /// </summary>
    public float attackDistance = 10;
    /// <summary>
    /// Also widens the radius that counts as arrived home in mechanism, since it becomes
    /// navAgent.stoppingDistance.
    /// </summary>
    public float stoppingDistance1 = 10;
    public float attack_after_time = 1f;

    bool attack_bool;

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
        // Overwrites any target assigned in the Inspector.
        target = heroStates.player.transform;

        navAgent.stoppingDistance = stoppingDistance1;
    }

    void FixedUpdate()
    {
        if (!isDead)
        {
            mechanism();
        }
    }

    void idleF()
    {
        attack_bool = false;
        anim.SetBool("run", false);
        anim.SetBool("attack", false);
    }

    void attackF()
    {
        if (!attack_bool)
        {
            anim.Play("attack");
            attack_bool = true;
        }
        anim.SetBool("run", false);
        anim.SetBool("attack", true);
    }

    void deathF()
    {
        attack_bool = false;
        anim.SetBool("run", false);
        anim.SetBool("attack", false);
        anim.SetBool("death", true);
        anim.Play("death");
    }

    bool runBOOL123 = true;

    void runF()
    {
        attack_bool = false;
        anim.SetBool("run", true);
        anim.SetBool("attack", false);
        if (runBOOL123)
        {
            runBOOL123 = false;
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("run"))
            {
                anim.Play("run");
            }
            Invoke("runBOOLF", 1);
        }
    }

    void runBOOLF()
    {
        runBOOL123 = true;
    }

    void mechanism()
    {
        // dist is the distance from home; distance is the distance to the player.
        float dist = Vector3.Distance(transform.position, BASE_POSITION);
        float distance = Vector3.Distance(transform.position, target.position);

        // This reset runs before the state switch, so the idle branch checks again in the same
        // step. Example with attackDistance 10: the enemy is 12 from home and the player 4 from
        // home. The enemy is sent home and set to idle, then switched straight back to attack.
        // This repeats each step until the enemy is within 10 of home.
        if (dist > attackDistance || distance > attackDistance)
        {
            runF();
            navAgent.Resume();
            navAgent.SetDestination(BASE_POSITION);
            ANIM_STATE = animStates.idle;
        }

        if (ANIM_STATE == animStates.idle)
        {
            float dist1 = Vector3.Distance(BASE_POSITION, target.position);
            // A player within attackDistance of home wakes the guard; it starts moving in the
            // attack branch on the next step.
            if (dist1 < attackDistance)
            {
                navAgent.Resume();
                ANIM_STATE = animStates.attack;
            }
            else
            {
                float dist2 = Vector3.Distance(transform.position, BASE_POSITION);
                // Counts as home within 3 units, or within the agent's stopping distance where that
                // is larger, then stops and idles.
                if (dist2 <= Mathf.Max(3, navAgent.stoppingDistance))
                {
                    idleF();
                    navAgent.Stop();
                }
            }
        }
        else if (ANIM_STATE == animStates.attack)
        {
            float dist1 = Vector3.Distance(transform.position, target.position);
            if (dist1 < attackDistance)
            {
                if (DEBUG_BOOL)
                {
                    print(dist1);
                }
                // Between checkDistance and attackDistance the enemy chases; at or below
                // checkDistance it stops, faces the player and attacks.
                if (dist1 > checkDistance)
                {
                    runF();
                    navAgent.Resume();
                    navAgent.SetDestination(target.position);
                }
                else
                {
                    navAgent.Stop();
                    transform.LookAt(target);
                    attackF();
                }
            }
            else
            {
                // The player has left the leash, so the enemy returns home and waits in the idle
                // state.
                runF();
                ANIM_STATE = animStates.idle;
                navAgent.SetDestination(BASE_POSITION);
            }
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
        policeMan
    }
}
