/*
 * Drives a NavMesh enemy. Once a Player-tagged collider stays in its trigger, the enemy stops,
 * waits a decision delay and then fires raycast shots at its target; super soldiers can also play
 * an area blast. Update dispatches the work: each frame it picks one coroutine from the shared
 * flags shooting, reacting, firing, blasting and superSoldierParameters.initiateAttack, and those
 * coroutines flip the flags so that a later frame picks the next step. OnTriggerStay and
 * OnTriggerExit set inRange and the target, and newReact reads them to choose between stopping to
 * shoot and resuming the agent. ExplosionDamage applies the blast to tagged rigidbodies through
 * their health components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.AI;

public class enemyAI : MonoBehaviour
{
    /// <summary>
    /// Only superSoldier takes the blast path in Update, and robot is the only type whose body is
    /// not turned while aiming; humanoid and boss share the same shoot path.
    /// </summary>
    public enum enemyTypes
    {
        humanoid,
        robot,
        superSoldier,
        boss
    }
    public enemyTypes enemyType;

    [System.Serializable]
    public class waypointTracker
    {
        public List<Vector3> waypoints;
        public float threshold = 5;
        public float delay = 2;
        /// <summary>
        /// When left empty, Start falls back to the first WaypointCircuit found in the scene.
        /// </summary>
        public WaypointCircuit waypointContainer;
        /// <summary>
        /// Start takes this from the same object. newReact stops it while the target is in range
        /// and resumes it when out, and OnTriggerStay points it at the target.
        /// </summary>
        public NavMeshAgent agent;
        public int waypointIndex;
    }
    [Header("Enemy Waypoints:")]
    public waypointTracker waypointParameters;

    [System.Serializable]
    public class enemy
    {
        public float currentHealth;
        public float maxHealth = 100;
        public GameObject weaponObject;
        /// <summary>
        /// Taken from the orbit camera's player in Start and again whenever it is missing or
        /// inactive; OnTriggerStay replaces it with the transform of the touching collider.
        /// </summary>
        public Transform playerTarget;
        /// <summary>
        /// Seconds that shoot holds the fire animation, muzzle and sound after a hit before it ends
        /// the shot.
        /// </summary>
        public float fireDelay = 2;
        public ParticleSystem muzzle;
        /// <summary>
        /// The shot ray starts here and runs along the enemy's forward axis, not toward the target,
        /// so aiming depends entirely on the body's rotation.
        /// </summary>
        public Transform bulletPosition;
        public Animator anim;
        public AudioClip shot;
        /// <summary>
        /// Seconds newReact waits in range before it sets shooting. With fireDelay 2 and
        /// decisionDelay 5, a target that stays in the line of fire is hit about once every 7
        /// seconds, because each completed shot clears shooting and sends Update back to newReact.
        /// </summary>
        public float decisionDelay = 5;
        public AudioSource aSource;
        public float safeDistance = 10;
        /// <summary>
        /// Dealt once per shot that hits a Player-tagged collider.
        /// </summary>
        public float damage = 10;
    }
    [Space(1)]
    [Header("Enemy Properties:")]
    public enemy enemyParameter;

    [System.Serializable]
    public class superSoldier
    {
        /// <summary>
        /// newReact starts a close blast when the target is nearer than this; farther away, only
        /// the default blast can start.
        /// </summary>
        [Header("Attack Parameters:")]
        public float attackDistance = 1;
        /// <summary>
        /// ExplosionDamage deals this to the health component of each qualifying collider.
        /// </summary>
        public float damageToIncur = 100;
        [Header("Attack Effect:")]
        public GameObject effect;
        /// <summary>
        /// ExplosionDamage affects only colliders whose tag equals an entry in this list.
        /// </summary>
        public List<string> tags;

        [Header("Blow Parameters:")]
        public float radius = 10;
        public float force = 50;

        /// <summary>
        /// Counts up in Update. Every blast needs delayTimer at or above maxDelay and resets it to
        /// 0, so with the defaults of 10 and 10, blasts start at least 10 seconds apart.
        /// </summary>
        public float delayTimer = 10;
        public float maxDelay = 10;

        /// <summary>
        /// Reset only by a default blast, so with maxDefAttackTimer 20 a distant target sees at
        /// most one default blast every 20 seconds.
        /// </summary>
        public float defaultAttackTimer = 20;
        public float maxDefAttackTimer = 20;
        /// <summary>
        /// When false, a super soldier blasts only when the target is within attackDistance.
        /// </summary>
        public bool attackByDefault = true;

        /// <summary>
        /// superAttack polls animator layer layerIndex. The effect turns on at 45% through
        /// StateName and the blast fires at 60% through the state named Attack1; newReact sets
        /// animTrigger to start that animation.
        /// </summary>
        [Header("Attack Animation Parameters:")]
        public string StateName = "attack_1_idle";
        public string animTrigger = "attack1";
        public int layerIndex = 2;

        /// <summary>
        /// newReact sets this when it decides on a blast, and superAttack clears it 2 seconds after
        /// the explosion. While it is set, Update starts neither newReact nor shoot.
        /// </summary>
        public bool initiateAttack;
    }
    [Space(1)]
    [Header("Super Soldiers Properties:")]
    public superSoldier superSoldierParameters;

    /// <summary>
    /// Set by OnTriggerStay and cleared by OnTriggerExit, only for Player-tagged colliders;
    /// newReact chooses its branch from it.
    /// </summary>
    [Header("Threat's In-Range:")]
    public bool inRange;
    [Header("Enemy Health:")]
    public CharHealth enemyHealth;

    public float walkSpeed;
    public float fleeSpeed;
    /// <summary>
    /// Added to the flattened direction to the target before LookRotation, so it shifts the facing
    /// direction rather than the aim point. Its y is kept, unlike the y of the target direction.
    /// </summary>
    public Vector3 aimOffset;
    /// <summary>
    /// Used as the Slerp fraction per second: at 60 fps and aimSpeed 5, each frame turns the body
    /// about 8% of the remaining angle.
    /// </summary>
    public float aimSpeed = 5;

    /// <summary>
    /// Selects between newReact and shoot in Update. newReact sets it after its wait; a finished
    /// shot, ExplosionDamage, superAttack, OnTriggerExit, or a super soldier leaving range clears
    /// it.
    /// </summary>
    public bool shooting;
    // Set while a newReact waits out decisionDelay, a shoot waits out fireDelay or a superAttack
    // runs, so Update starts no second one meanwhile.
    bool reacting, firing, blasting;
    /// <summary>
    /// Refreshed each time newReact starts; only super soldiers compare it, against attackDistance.
    /// </summary>
    public float curDistance;
    public Collider[] testCollider;
    /// <summary>
    /// Layers the shot ray can hit; a collider on any other layer neither takes the hit nor blocks
    /// it.
    /// </summary>
    public LayerMask aimLayer;

    /// <summary>
    /// Stationary enemies are not steered toward the target. With followsIfTriggered, the first
    /// physics step a Player spends in the trigger clears isStationary and lifts a walkSpeed of
    /// zero or below to 1.
    /// </summary>
    [Space(10)]
    public bool isStationary;
    public bool followsIfTriggered;

    [Header("Tag To Look For:")]
    public string lookFor = "Player";

    private void Start()
    {
        if (!waypointParameters.waypointContainer)
        {
            waypointParameters.waypointContainer = FindObjectOfType<WaypointCircuit>();
        }
        enemyParameter.anim = GetComponent<Animator>();
        // Both timers start full, so a super soldier can blast as soon as newReact first decides
        // to.
        superSoldierParameters.defaultAttackTimer = superSoldierParameters.maxDefAttackTimer;
        superSoldierParameters.delayTimer = superSoldierParameters.maxDelay;
        enemyHealth = GetComponent<CharHealth>();
        waypointParameters.agent = GetComponent<NavMeshAgent>();
        enemyParameter.playerTarget = ThirdPersonOrbitCamBasic.instance.player;
        enemyParameter.muzzle.Stop();
    }
    private void Update()
    {
        // Nothing advances, including the super soldier timers, before the game starts, while it
        // is paused, or after game over.
        if (inGameUiManager.instance.gameStarted 
            && !inGameUiManager.instance.paused 
            && !inGameUiManager.instance.gameOver)
        {
            if (!enemyParameter.playerTarget || !enemyParameter.playerTarget.gameObject.activeSelf)
            {
                enemyParameter.playerTarget = ThirdPersonOrbitCamBasic.instance.player; //assign a new target, if player is dead.
                if (!isStationary)
                {
                    // Only moving enemies retarget their AICharacterControl component.
                    GetComponent<AICharacterControl>().SetTarget(enemyParameter.playerTarget);
                }
            }

            if (enemyType != enemyTypes.superSoldier)
            {
                // While not shooting, newReact runs; its reacting flag keeps it to one running
                // instance during the wait.
                if (!shooting)
                {
                    if (!reacting)
                    {
                        StartCoroutine("newReact");
                    }
                }
                else if (shooting)
                {
                    // Flattened to the horizontal plane so the body turns only about its vertical
                    // axis.
                    Vector3 tempTargetPosition = enemyParameter.playerTarget.position - transform.position;
                    tempTargetPosition.y = 0;
                    Quaternion temprotation = Quaternion.LookRotation(tempTargetPosition + aimOffset);
                    // Robots are not turned here, so their shot lands only if they already face
                    // the target.
                    if (enemyType != enemyTypes.robot)
                    {
                        transform.rotation = Quaternion.Slerp(transform.rotation, temprotation, Time.deltaTime * aimSpeed);
                    }
                    // firing is set only after a shot has hit the Player, so after a miss shoot
                    // starts again next frame while the body keeps turning.
                    if (!firing)
                    {
                        StartCoroutine("shoot");
                    }
                }
            }

            if (enemyType == enemyTypes.superSoldier)
            {
                // Leaving range drops any pending shot, so only newReact or a running blast
                // continues.
                if (!inRange)
                {
                    shooting = false;
                }

                // Each timer counts up to its max and then stops, overshooting by at most one
                // frame; newReact resets them when it starts a blast.
                if (superSoldierParameters.delayTimer < superSoldierParameters.maxDelay)
                {
                    superSoldierParameters.delayTimer += Time.deltaTime;
                }
                if (superSoldierParameters.defaultAttackTimer < superSoldierParameters.maxDefAttackTimer)
                {
                    superSoldierParameters.defaultAttackTimer += Time.deltaTime;
                }
                // initiateAttack takes priority: while it is set, only the final branch runs, and
                // it starts superAttack when no blast is in progress.
                if (!shooting && !superSoldierParameters.initiateAttack)
                {
                    // Invincibility set by a blast is cleared here too once its superAttack has
                    // ended, not only at the end of superAttack.
                    if (!blasting)
                    {
                        enemyHealth.invincible = false;
                    }
                    if (!reacting)
                    {
                        StartCoroutine("newReact");
                    }
                }
                else if (shooting && !superSoldierParameters.initiateAttack)
                {
                    // Super soldiers shoot without turning toward the target, unlike the other
                    // types.
                    if (!firing)
                    {
                        StartCoroutine("shoot");
                    }
                }
                else if (!blasting)
                {
                    //super soldier ball attack:
                    StartCoroutine("superAttack");
                }
            }
        }
    }

    IEnumerator assignWaypoint()
    {
        yield return new WaitForSeconds(waypointParameters.delay);
        if (Vector3.Distance(transform.position, waypointParameters.agent.destination) < waypointParameters.threshold)
        {
            print("checkpoint reached.");
            if (waypointParameters.waypointIndex + 1 < waypointParameters.waypoints.Count)
            {
                waypointParameters.waypointIndex += 1;
            }
            else
            {
                print("waypoints completed.");
                waypointParameters.waypointIndex = 0;
            }
            StopCoroutine(assignWaypoint());
        }
    }
    //react to threat:
    IEnumerator newReact()
    {
        curDistance = Vector3.Distance(enemyParameter.playerTarget.position, transform.position);
        if (inRange)
        {
            if (enemyType == enemyTypes.superSoldier)
            {
                // A close blast needs only the delayTimer cooldown; a default blast at range also
                // needs defaultAttackTimer to be full.
                if (curDistance < superSoldierParameters.attackDistance)
                {
                    //start super soldier attack action
                    if (!superSoldierParameters.initiateAttack && superSoldierParameters.delayTimer >= superSoldierParameters.maxDelay)
                    {
                        // Invincibility starts here, before the animation, and lasts until
                        // superAttack ends, 5 seconds after the explosion.
                        enemyHealth.invincible = true;
                        superSoldierParameters.delayTimer = 0;
                        superSoldierParameters.initiateAttack = true;
                        enemyParameter.anim.SetTrigger(superSoldierParameters.animTrigger);
                        print("starting super attack.");
                    }
                }
                else if (superSoldierParameters.attackByDefault)                            //If the attack by default is enabled in the inspector and the player stays away from the enemy, let the enemy
                                                                                            //perform a defaault attack.
                {
                    if (superSoldierParameters.defaultAttackTimer >= superSoldierParameters.maxDefAttackTimer && !superSoldierParameters.initiateAttack && superSoldierParameters.delayTimer >= superSoldierParameters.maxDelay)
                    {
                        enemyHealth.invincible = true;
                        superSoldierParameters.delayTimer = 0;
                        superSoldierParameters.defaultAttackTimer = 0;
                        superSoldierParameters.initiateAttack = true;
                        enemyParameter.anim.SetTrigger(superSoldierParameters.animTrigger);
                        print("starting Default super attack.");
                    }
                }
            }
            // Runs for every type in range, whether or not a blast was chosen; the agent stays
            // stopped until a newReact finds the target out of range.
            waypointParameters.agent.Stop(true);
            reacting = true;
            // reacting is set just before the wait so that Update starts no second newReact during
            // decisionDelay; OnTriggerExit, which stops this coroutine, also clears the flag.
            yield return new WaitForSeconds(enemyParameter.decisionDelay);
            reacting = false;
            if (!shooting)
            {
                // Becomes true only after the full wait. For a super soldier that has started a
                // blast, initiateAttack still keeps Update from starting shoot.
                shooting = true;
            }
        }
        else
        {
            // Out of range, the coroutine ends in the same frame without setting reacting, so
            // Update runs it again every frame until the target returns.
            shooting = false;
            waypointParameters.agent.Resume();
            StopCoroutine("newReact");
        }
    }

    //super attack (super soldier):
    IEnumerator superAttack()
    {
        blasting = true;
        // The body stays kinematic from the windup until 2 seconds after the blast, so physics
        // forces do not move it meanwhile.
        GetComponent<Rigidbody>().isKinematic = true;
        Vector3 targetPosition = enemyParameter.playerTarget.position - transform.position;
        targetPosition.y = 0;
        Quaternion lookRotation = Quaternion.LookRotation(targetPosition + aimOffset);
        if (enemyType != enemyTypes.robot)
        {
            // A single Slerp step of Time.deltaTime * 5, about 8% of the angle at 60 fps; the
            // coroutine does not turn the body again.
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 5);
        }
        // Both waits poll the animator every frame. If the layer never reaches these states, the
        // coroutine keeps waiting and blasting stays set, which blocks further blasts.
        yield return new WaitUntil(() => enemyParameter.anim.GetCurrentAnimatorStateInfo(superSoldierParameters.layerIndex).IsName(superSoldierParameters.StateName) && enemyParameter.anim.GetCurrentAnimatorStateInfo(superSoldierParameters.layerIndex).normalizedTime >= 0.45f);
        superSoldierParameters.effect.SetActive(true);
        yield return new WaitUntil(() => enemyParameter.anim.GetCurrentAnimatorStateInfo(superSoldierParameters.layerIndex).IsName("Attack1") && enemyParameter.anim.GetCurrentAnimatorStateInfo(superSoldierParameters.layerIndex).normalizedTime >= 0.6f);
        ExplosionDamage(transform.position, superSoldierParameters.radius, superSoldierParameters.force);        //explode.
        // After the explosion, at 2 seconds the attack flag, the body and shooting are released;
        // at 5 seconds invincibility and the effect end and blasting clears.
        yield return new WaitForSeconds(2);
        superSoldierParameters.initiateAttack = false;
        GetComponent<Rigidbody>().isKinematic = false;
        shooting = false;
        yield return new WaitForSeconds(3);
        enemyHealth.invincible = false;
        superSoldierParameters.effect.SetActive(false);
        blasting = false;
        StopCoroutine("superAttack");
    }
    /// <summary>
    /// Knocks back and damages every rigidbody in radius whose tag is in tags, by damageToIncur.
    /// </summary>
    public void ExplosionDamage(Vector3 center, float radius, float push)      //area blow of the super soldier.
    {
        // The sphere query covers all layers and also returns this enemy's own colliders, which
        // then pass the same tag test as any other collider.
        Collider[] hitColliders = Physics.OverlapSphere(center, radius);         //get all targets that has collider on it.

        for (int i = 0; i < hitColliders.Length; i++)            //loop to select object within the need range, define.
        {
            if (hitColliders[i].GetComponent<Rigidbody>())                  //if this object has rigidbody add force to it.
            {
                // findTag returns the last entry of tags equal to the collider's tag, or
                // string.Empty when no entry matches.
                if (hitColliders[i].tag == findTag(hitColliders[i].tag))
                {
                    if (hitColliders[i].GetComponent<CharHealth>() != null)
                    {
                        hitColliders[i].GetComponent<CharHealth>().decreaseHealth(superSoldierParameters.damageToIncur);
                    }
                    if (hitColliders[i].GetComponent<playerHealth>() != null)
                    {
                        hitColliders[i].GetComponent<playerHealth>().decreaseHealth(superSoldierParameters.damageToIncur);
                    }
                    if (hitColliders[i].GetComponent<Rigidbody>() != null)
                    {
                        hitColliders[i].GetComponent<Rigidbody>().AddExplosionForce(push, center, radius);
                    }
                    if (hitColliders[i].GetComponentsInChildren<Rigidbody>().Length > 0)
                    {
                        foreach (Rigidbody rb in hitColliders[i].GetComponentsInChildren<Rigidbody>())
                        {
                            // The body itself was pushed above; this pushes its child bodies.
                            if (rb != hitColliders[i].GetComponent<Rigidbody>())
                            {
                                rb.AddExplosionForce(push, center, radius);
                            }
                        }
                    }
                }
            }
        }
        // Clears shooting too, so after a blast the super soldier goes back through newReact
        // before it can shoot again.
        shooting = false;
    }
    string findTag(string objectTag)
    {
        string recordedTag = string.Empty;
        for (int i = 0; i < superSoldierParameters.tags.Count; i++)
        {
            if (superSoldierParameters.tags[i] == objectTag)
            {
                recordedTag = superSoldierParameters.tags[i];
            }
        }
        return recordedTag;
    }

    //shooting action:
    IEnumerator shoot()
    {
        if (shooting)
        {

            Ray shootRay = new Ray(enemyParameter.bulletPosition.position, transform.forward);

            // Only the first hit on aimLayer within 100 units counts. If it is not tagged Player,
            // the coroutine ends at once without setting firing.
            if (Physics.Raycast(shootRay, out RaycastHit hit, 100, aimLayer))
            {
                if (hit.collider.tag == "Player")
                {
                    shooting = true;
                    enemyParameter.anim.SetBool("fire", true);
                    if (!enemyParameter.muzzle.isPlaying)
                    {
                        enemyParameter.muzzle.Play();
                    }
                    // The clip plays only when the source is silent, so overlapping shots do not
                    // stack the sound.
                    if (!enemyParameter.aSource.isPlaying)
                    {
                        enemyParameter.aSource.PlayOneShot(enemyParameter.shot);
                    }
                    // Damage reaches a playerHealth or vehicleHealth only when it sits on the hit
                    // collider's own object.
                    if (hit.collider.GetComponent<playerHealth>())
                    {
                        hit.collider.GetComponent<playerHealth>().decreaseHealth(enemyParameter.damage);
                    }
                    if (hit.collider.GetComponent<vehicleHealth>())
                    {
                        hit.collider.GetComponent<vehicleHealth>().decreaseHealth(enemyParameter.damage);
                    }
                    firing = true;
                    yield return new WaitForSeconds(enemyParameter.fireDelay);
                    firing = false;
                    if (enemyParameter.aSource.isPlaying)
                    {
                        enemyParameter.aSource.Stop();
                    }
                    enemyParameter.muzzle.Stop();
                    enemyParameter.anim.SetBool("fire", false);
                    shooting = false;
                    print("shooting stopped.");
                    StopCoroutine("shoot");
                }
            }
        }
    }

    /// <summary>
    /// Runs every physics step while a Player-tagged collider stays inside, so the target and the
    /// agent destination follow it continuously.
    /// </summary>
    private void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player")
        {
            if (followsIfTriggered)
            {
                if (isStationary)
                {
                    isStationary = false;
                }
                if (walkSpeed <= 0)
                {
                    walkSpeed = 1;
                }
            }
            inRange = true;
            enemyParameter.playerTarget = col.transform;
            if (!isStationary)
            {
                waypointParameters.agent.destination = enemyParameter.playerTarget.transform.position;
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            inRange = false;
            shooting = false;
            enemyParameter.muzzle.Stop();
            enemyParameter.anim.SetBool("fire", false);
            // Stops reacting and shooting; a blast in progress runs to its end, which clears
            // initiateAttack, invincibility and the kinematic body.
            StopCoroutine("newReact");
            StopCoroutine("shoot");
            reacting = firing = false;
        }
    }
}
