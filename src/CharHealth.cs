/*
 * Tracks a character's health and turns it into a physics ragdoll when health reaches zero, with
 * separate teardown for the Pedestrian, Enemy and Robot kinds. Start gathers the child rigidbodies
 * and colliders, caches the components each kind uses, and freezes the ragdoll so the animated
 * body moves the character. Damage comes in through decreaseHealth (from collisions, OnHit and
 * OnHitCar) or through decreaseHealthForce. On death they call enableRagdoll, destroy movement and
 * AI components, and may schedule the object for destruction. applyForce pushes the ragdoll bodies
 * once, and Update mirrors health into an optional UI bar.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.Animations;
using UnityEngine.AI;
using UnityEngine.UI;
public class CharHealth : MonoBehaviour
{

    /// <summary>
    /// Chooses which components Start caches and which teardown branch a lethal hit takes.
    /// </summary>
    public type charType;
    public float maxHealth = 100f;
    /// <summary>
    /// Set to maxHealth in Start. Damage is subtracted without clamping, so this can go below zero,
    /// including after death.
    /// </summary>
    public float currentHealth;
    public float damageMultiplier = 5f;
    /// <summary>
    /// In decreaseHealth this makes the score increase or game-over panel happen only on the first
    /// lethal hit, even though later hits rerun the teardown.
    /// </summary>
    public bool dead;

    /// <summary>
    /// Child rigidbodies other than the root body. They stay kinematic while alive and are released
    /// by enableRagdoll.
    /// </summary>
    public List<Rigidbody> ragdollObject;
    /// <summary>
    /// Child colliders whose tag differs from this object's tag. setKinematic switches off those
    /// whose tag isn't listed in tags.
    /// </summary>
    public List<Collider> colliderObject;
    /// <summary>
    /// Tags of objects that kill on impact in OnCollisionEnter. Child colliders carrying one of
    /// these tags also stay enabled while alive.
    /// </summary>
    public List<string> tags;

    public AICharacterControl aicontroller;
    Rigidbody rb;
    Animator anim;
    public ThirdPersonCharacter tpCharacter;
    enemyAI eAI;
    NavMeshAgent navAgent;
    CapsuleCollider capCollider;
    MapMarker mapMarker;
    ThirdPersonUserControl thirdUserControl;
    BasicBehaviour basicBehaviour;
    MoveBehaviour moveBehaviour;
    FlyBehaviour flyBehaviour;

    [Header("Destroy Parameters:")]
    public bool destroyWhenDead;
    [Header("Velocity Required To Die:")]
    [SerializeField] public float velocityToDie = 10f;
    public float destroyTimer = 10f;
    [TextArea(5, 10)]
    [Header("Message To Show When Game Over:")]
    [SerializeField] public string gameOverMessage = "A Civilian Was Killed.";

    [Header("Score:")]
    [SerializeField] public int score = 20;

    public bool invincible;
    public GameObject weaponObject;

    public ParticleSystem muzzle;
    public ParticleSystem muzzle2;

    [Space(10)]
    [SerializeField] public Image healthBar;

    /// <summary>
    /// Latch that limits applyForce to a single push.
    /// </summary>
    public bool forceApplied;

    public enum type { Pedestrian, Enemy, Robot }

    void Start()
    {
        // GetComponentsInChildren includes this object's own components, so the root Rigidbody is
        // skipped and only ragdoll limbs are kept.
        for (int j = 0; j < GetComponentsInChildren<Rigidbody>(true).Length; j++)
        {
            if (GetComponentsInChildren<Rigidbody>(true)[j] != null && GetComponentsInChildren<Rigidbody>(true)[j] != GetComponent<Rigidbody>())
            {
                ragdollObject.Add(GetComponentsInChildren<Rigidbody>(true)[j]);
            }
        }

        for (int i = 0; i < GetComponentsInChildren<Collider>(true).Length; i++)
        {
            // Colliders tagged like the root object are left out, so setKinematic and
            // enableRagdoll never toggle them.
            if (GetComponentsInChildren<Collider>(true)[i] != null && GetComponentsInChildren<Collider>(true)[i].tag != gameObject.tag)
            {
                colliderObject.Add(GetComponentsInChildren<Collider>(true)[i]);
            }
        }

        // Each kind caches only the components its death branch uses. Robots cache no AI
        // controller or ThirdPersonCharacter.
        if (charType == type.Enemy)
        {
            aicontroller = GetComponent<AICharacterControl>();
            rb = GetComponent<Rigidbody>();
            anim = GetComponent<Animator>();
            tpCharacter = GetComponent<ThirdPersonCharacter>();
            eAI = GetComponent<enemyAI>();
            navAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
            capCollider = GetComponent<CapsuleCollider>();
            mapMarker = GetComponent<MapMarker>();
            print("components loaded.");
        }

        if(charType == type.Pedestrian)
        {
            aicontroller = GetComponent<AICharacterControl>();
            rb = GetComponent<Rigidbody>();
            anim = GetComponent<Animator>();
            tpCharacter = GetComponent<ThirdPersonCharacter>();
            navAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
            capCollider = GetComponent<CapsuleCollider>();
        }

        if (charType == type.Robot)
        {
            navAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
            capCollider = GetComponent<CapsuleCollider>();
            mapMarker = GetComponent<MapMarker>();
            anim = GetComponent<Animator>();
            rb = GetComponent<Rigidbody>();
        }

        currentHealth = maxHealth;

        // The ragdoll is frozen before the capsule is enabled. capCollider is dereferenced here
        // for every kind, so each character needs a CapsuleCollider.
        setKinematic();
        capCollider.enabled = true;
    }

    private void Update()
    {
        // Example: 35 health out of 100 gives a fill of 0.35.
        if (healthBar)
        {
            healthBar.fillAmount = currentHealth / maxHealth;
        }
    }

    void OnCollisionEnter(Collision col)
    {

        if(findTag(col.gameObject.tag) == true)
        {
            // Because && binds tighter than ||, this requires a Rigidbody on the other collider
            // plus either a speed of at least velocityToDie or a z velocity below -velocityToDie.
            // With the default 10, a body moving at 12 units/s passes. The maxHealth damage makes
            // one such hit lethal from full health.
            if(col.collider.GetComponent<Rigidbody>() != null && col.collider.GetComponent<Rigidbody>().velocity.magnitude >= velocityToDie|| col.collider.GetComponent<Rigidbody>() != null && col.collider.GetComponent<Rigidbody>().velocity.z < -velocityToDie)
            {
                decreaseHealth(maxHealth);
                print("Got hit.");
            }
        }

    }

    /// <summary>
    /// Linear scan for an exact tag match. An empty tags list means nothing kills on contact.
    /// </summary>
    bool findTag(string objectTag)
    {
        bool find = false;
        for (int tagSearch = 0; tagSearch < tags.Count; tagSearch++)
        {
            if (tags[tagSearch] == objectTag)
            {
                find = true;
            }
        }
        return find;
    }

    public void decreaseHealth(float damage)
    {
        // Invincible characters ignore damage completely, including the ragdoll re-enable below.
        if (invincible)
        {
            return;
        }

        // A hit on an already dead body shrinks any SphereCollider to radius 0.5 and reapplies the
        // ragdoll before damage is subtracted again.
        if (dead)
        {
            if (GetComponent<SphereCollider>())
            {
                GetComponent<SphereCollider>().radius = 0.5f;
            }
            enableRagdoll();
        }

        currentHealth -= damage;

        // Example: 30 health and 50 damage leaves -20, so this branch runs, and every later hit
        // re-enters it.
        if (currentHealth <= 0f)
        {

            enableRagdoll();

            if (charType == type.Enemy)
            {

                if (!dead)
                {
                    dead = true;

                    gameManager.instance.increaseScore();
                }

                // The dropped weapon needs a Rigidbody and a collider to fall. A BoxCollider is
                // added on every lethal call.
                if (!weaponObject.GetComponent<Rigidbody>())
                {
                    weaponObject.AddComponent<Rigidbody>();
                }

                weaponObject.AddComponent<BoxCollider>();
                // Unparenting lets the weapon fall on its own instead of following the character's
                // bones.
                weaponObject.transform.parent = null;
                mapMarker.isActive = false;
                Destroy(mapMarker);
                Destroy(aicontroller);
                Destroy(tpCharacter);
                Destroy(navAgent);
                Destroy(eAI);
                Destroy(rb);
                Destroy(anim);
                Destroy(capCollider);
                if (aicontroller)
                {
                    aicontroller.enabled = false;
                }

                if (tpCharacter)
                {
                    tpCharacter.enabled = false;
                }

                if (muzzle)
                {
                    Destroy(muzzle.gameObject);
                }
            }

            if (charType == type.Robot)
            {
                if (!dead)
                {
                    dead = true;
                    gameManager.instance.increaseScore();
                }
                Destroy(mapMarker);
                Destroy(navAgent);
                Destroy(rb);
                // Robots play a fall through the "fallback" bool instead of releasing rigidbodies,
                // matching enableRagdoll, which only enables their colliders.
                anim.SetBool("fallback", true);
                
                Destroy(capCollider);
                if (muzzle)
                {
                    Destroy(muzzle.gameObject);
                }
                if (muzzle2)
                {
                    Destroy(muzzle2.gameObject);
                }
            }

            if(charType == type.Pedestrian)
            {
                if (!dead)
                {
                    dead = true;
                    // The game-over coroutine starts only if the UI manager isn't already in its
                    // game-over state.
                    if (!inGameUiManager.instance.gameOver)
                    {
                        StartCoroutine(inGameUiManager.instance.showGameOverPanel(true, "Hostage Is Killed.", 3f));
                    }

                    print("Hostage killed, mission failed.");
                }
                if (navAgent)
                {
                    navAgent.enabled = false;
                }
                
                Destroy(aicontroller);
                Destroy(tpCharacter);
                Destroy(navAgent);
                Destroy(rb);
                // Pedestrians keep their Animator component, disabled, rather than destroyed.
                anim.enabled = false;
                Destroy(capCollider);
            }

            if (destroyWhenDead)
            {
                // Removes the whole character destroyTimer seconds later (10 by default).
                Destroy(gameObject, destroyTimer);

            }
        }
        else
        {
            // Reads Animator layer index 2, so the controller needs at least three layers. The hit
            // clip isn't restarted while that layer is already in it.
            if (!anim.GetCurrentAnimatorStateInfo(2).IsName("hit"))
            {
                anim.Play("hit");
            }
        }
    }

    /// <summary>
    /// Lethal path like decreaseHealth, but it marks dead on every lethal call and skips the score,
    /// game-over panel, weapon unparenting, sphere radius change and hit reaction.
    /// </summary>
    public void decreaseHealthForce(float damage)
    {
        if(invincible)
        {
            return;
        }

        if (dead)
        {
            enableRagdoll();
        }

        currentHealth -= damage;

        if (currentHealth <= 0f)
        {
            dead = true;

            enableRagdoll();

            if (charType == type.Enemy)
            {
                if (!weaponObject.GetComponent<Rigidbody>())
                {
                    weaponObject.AddComponent<Rigidbody>();
                }

                weaponObject.AddComponent<BoxCollider>();
                Destroy(mapMarker);
                Destroy(aicontroller);
                Destroy(tpCharacter);
                Destroy(navAgent);
                Destroy(rb);
                Destroy(anim);
                Destroy(capCollider);
                if (muzzle)
                {
                    Destroy(muzzle.gameObject);
                }
            }

            if (charType == type.Robot)
            {
                Destroy(mapMarker);
                Destroy(navAgent);
                Destroy(rb);
                anim.SetBool("fallback", true);
                Destroy(capCollider);
                if (muzzle)
                {
                    Destroy(muzzle.gameObject);
                }
                if (muzzle2)
                {
                    Destroy(muzzle2.gameObject);
                }
            }

            if (charType == type.Pedestrian)
            {
                if (navAgent)
                {
                    navAgent.enabled = false;
                }
                Destroy(aicontroller);
                Destroy(tpCharacter);
                Destroy(navAgent);
                Destroy(rb);
                anim.enabled = false;
                Destroy(capCollider);
            }

            if (destroyWhenDead)
            {
                Destroy(gameObject, destroyTimer);
            }
        }
    }

    void OnHit()
    {
        print("OnHit function is being called.");
        // The int overload of Random.Range excludes its maximum, so damage is 10 to 49.
        decreaseHealth(UnityEngine.Random.Range(10, 50));
    }

    void OnHitCar()
    {
        print("OnHitCar function is being called.");
        // Full maxHealth damage kills from any health up to max: 100 - 100 = 0.
        decreaseHealth(maxHealth);
    }

    void enableRagdoll()
    {
        // Robots only get their colliders turned back on; their rigidbodies keep their kinematic
        // state.
        if(charType == type.Robot)
        {
            for(int i = 0; i < colliderObject.Count; i++)
            {
                colliderObject[i].enabled = true;
            }
        }
        else
        {
            // Clearing isKinematic hands the limbs to physics, and enabling the colliders lets
            // them collide with the world.
            for (int i = 0; i < ragdollObject.Count; i++)
            {
                if (ragdollObject[i].isKinematic)
                {
                    ragdollObject[i].isKinematic = false;
                }
            }

            for (int i = 0; i < colliderObject.Count; i++)
            {
                colliderObject[i].enabled = true;
            }
        }
    }

    void setKinematic()
    {
        for (int i = 0; i < ragdollObject.Count; i++)
        {
            // Kinematic limbs follow the animation without being simulated until enableRagdoll
            // releases them.
            if(ragdollObject[i] != GetComponent<Rigidbody>())
            {
                ragdollObject[i].isKinematic = true;
            }
        }

        for (int i = 0; i < colliderObject.Count; i++)
        {
            // Colliders whose own tag appears in tags stay enabled while alive. All others stay
            // off until enableRagdoll.
            if (!tags.Contains(colliderObject[i].tag))
            {
                colliderObject[i].enabled = false;
            }
        }
    }

    public void applyForce(Vector3 direction)
    {
        if(forceApplied)
        {
            return;
        }
        // Every limb gets the same vector in one call. forceApplied is set inside the loop, so
        // with no ragdoll bodies it stays false and later calls try again.
        for (int i = 0; i < ragdollObject.Count; i++)
        {
            // ForceMode.Force applies the vector over one physics step, and its effect depends on
            // each limb's mass.
            ragdollObject[i].AddForce(direction,ForceMode.Force);
            forceApplied = true;
        }
    }

}
