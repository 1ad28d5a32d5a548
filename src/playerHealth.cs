/*
 * Keeps the player's health, drives the on-screen health bar, and turns the character into a
 * ragdoll at death. Start collects the child rigidbodies and colliders, excluding the root ones
 * and colliders tagged hitbox, pickTrigger or footstep, then freezes them through setKinematic. It
 * also caches the components to switch off at death, chosen by charType. decreaseHealth takes all
 * damage: the fatal hit frees the ragdoll, starts the game-over panel and switches off movement,
 * animation and the root physics, after which Update disables the script. inRange follows trigger
 * contact with colliders whose tag is in tags.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class playerHealth : MonoBehaviour
{
    public CharHealth enemyHealth;

    public float maxHealth = 100;
    public float damageMultiplier = 5;
    public bool inRange;

    [Space(10)]
    public type charType;
    public enum type
    {
        Hulk,
        Human,
        IronMan,
        Ninja
    }

    public float currentHealth;
    public bool dead;

    /// <summary>
    /// Filled in Start with every child rigidbody other than the root's; setKinematic freezes them
    /// and enableRagdoll frees them.
    /// </summary>
    public List<Rigidbody> ragdollObject;
    /// <summary>
    /// Filled in Start with the child colliders that setKinematic turns off and enableRagdoll turns
    /// back on.
    /// </summary>
    public List<Collider> colliderObject;

    public List<string> tags;

    //references required for hulk, human character:
    Rigidbody rb;
    Animator anim;
    ThirdPersonCharacter tpCharacter;
    UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl thirdUserControl;

    //required references for (ironman or ninja or w/e) fly-able character:
    BasicBehaviour basicBehaviour;
    MoveBehaviour moveBehaviour;
    FlyBehaviour flyBehaviour;
    AimBehaviourBasic aimBehaviour;

    //common reference for all:
    CapsuleCollider capCollider;

    public bool invincible;

    public inGameUiManager UIController;
    [Header("Health Bar Image:")]
    public Image healthBar;
    [TextArea(5, 10)]
    [Header("Message To Show When Game Over:")]
    public string gameOverMessage = "You are dead.";
    private void Start()
    {
        currentHealth = maxHealth;
        enemyHealth = FindObjectOfType<CharHealth>();
        //add all ragdoll parts to list before ragdoll:
        for (int i = 0; i < GetComponentsInChildren<Rigidbody>().Length; i++)
        {
            // GetComponentsInChildren includes this object's own components, so the root Rigidbody
            // is excluded here and keeps its own isKinematic setting until death.
            if (GetComponentsInChildren<Rigidbody>()[i] != null && GetComponentsInChildren<Rigidbody>()[i] != GetComponent<Rigidbody>())
            {
                ragdollObject.Add(GetComponentsInChildren<Rigidbody>()[i]);
            }
        }
        //add all collider part to a list to control them before ragdoll:
        for (int i = 0; i < GetComponentsInChildren<Collider>().Length; i++)
        {
            // The root collider and colliders tagged hitbox, pickTrigger or footstep are left out,
            // so setKinematic and enableRagdoll never switch them.
            if ((GetComponentsInChildren<Collider>()[i] != null) 
                && (GetComponentsInChildren<Collider>()[i] != GetComponent<Collider>()) 
                && (GetComponentsInChildren<Collider>()[i].tag != "hitbox") 
                && (GetComponentsInChildren<Collider>()[i].tag != "pickTrigger")
                && (GetComponentsInChildren<Collider>()[i].tag != "footstep"))
            {
                colliderObject.Add(GetComponentsInChildren<Collider>()[i]);
            }
        }
        //assignt the anim and rigibody of player prefab:
        switch (charType)
        {
            // Hulk and Human cache the ThirdPerson controller set, while IronMan and Ninja cache
            // the behaviour set. decreaseHealth switches off exactly these fields at death, so
            // each charType needs its components on this same object.
            case type.Hulk:
                rb = GetComponent<Rigidbody>();
                capCollider = GetComponent<CapsuleCollider>();
                anim = GetComponent<Animator>();
                thirdUserControl = GetComponent<ThirdPersonUserControl>();
                tpCharacter = GetComponent<ThirdPersonCharacter>();
                break;
            case type.Human:
                rb = GetComponent<Rigidbody>();
                capCollider = GetComponent<CapsuleCollider>();
                anim = GetComponent<Animator>();
                thirdUserControl = GetComponent<ThirdPersonUserControl>();
                tpCharacter = GetComponent<ThirdPersonCharacter>();
                break;
            case type.IronMan:
                rb = GetComponent<Rigidbody>();
                capCollider = GetComponent<CapsuleCollider>();
                anim = GetComponent<Animator>();
                basicBehaviour = GetComponent<BasicBehaviour>();
                moveBehaviour = GetComponent<MoveBehaviour>();
                flyBehaviour = GetComponent<FlyBehaviour>();
                aimBehaviour = GetComponent<AimBehaviourBasic>();
                break;
            case type.Ninja:
                rb = GetComponent<Rigidbody>();
                capCollider = GetComponent<CapsuleCollider>();
                anim = GetComponent<Animator>();
                basicBehaviour = GetComponent<BasicBehaviour>();
                moveBehaviour = GetComponent<MoveBehaviour>();
                flyBehaviour = GetComponent<FlyBehaviour>();
                aimBehaviour = GetComponent<AimBehaviourBasic>();
                break;
            default:
                break;
        }
        // Runs after both lists are filled; until death, the ragdoll parts stay kinematic and
        // their colliders stay off.
        setKinematic();
    }
    private void Update()
    {
        if (!dead)
        {
            if (!healthBar)
            {
                // Looked up by tag each frame until it is found, so the scene must contain an
                // object tagged healthBar that has an Image.
                healthBar = GameObject.FindGameObjectWithTag("healthBar").GetComponent<Image>();
            }
            else
            {
                // The fill is the fraction of health left: 40 of 100 gives 0.4.
                healthBar.fillAmount = currentHealth / maxHealth;
            }
        }
        else
        {
            // After death the script turns itself off, so the bar keeps the empty fill set at death.
            this.enabled = false;
        }
    }
    bool findTag(string objectTag)
    {
        bool flag = false;
        for (int i = 0; i < tags.Count; i++)
        {
            if(tags[i] == objectTag)
            {
                flag = true;
            }
        }
        return flag;
    }
    public void decreaseHealth(float damage)
    {
        // Checked before everything else, so while invincible even a dead character ignores hits.
        if (invincible)
        {
            return;
        }
        // A hit on an already dead character frees the ragdoll again and lowers health further,
        // but the death block below stays skipped because it also tests dead.
        if (dead)
        {
            enableRagdoll();
        }
        currentHealth -= damage;
        // Example: at 30 health, a 25 hit leaves 5; a second 25 hit leaves -20, sets dead and runs
        // the death sequence once.
        if (currentHealth <= 0 && !dead)
        {
            dead = true;
            if (healthBar)
            {
                healthBar.fillAmount = 0;
            }
            // Only the fatal hit starts the game-over coroutine and the shutdown.
            StartCoroutine(inGameUiManager.instance.showGameOverPanel(true, 5));
            // The ragdoll is freed first. The root body is then made kinematic, and its capsule,
            // animator and controllers are switched off.
            enableRagdoll();
            switch (charType)
            {
                case type.Hulk:
                    rb.isKinematic = true;
                    capCollider.enabled = false;
                    anim.enabled = false;
                    thirdUserControl.enabled = false;
                    tpCharacter.enabled = false;
                    break;
                case type.Human:
                    rb.isKinematic = true;
                    capCollider.enabled = false;
                    anim.enabled = false;
                    thirdUserControl.enabled = false;
                    tpCharacter.enabled = false;
                    break;
                case type.IronMan:
                    rb.isKinematic = true;
                    capCollider.enabled = false;
                    anim.enabled = false;
                    basicBehaviour.enabled = false;
                    moveBehaviour.enabled = false;
                    flyBehaviour.enabled = false;
                    aimBehaviour.enabled = false;
                    break;
                case type.Ninja:
                    rb.isKinematic = true;
                    capCollider.enabled = false;
                    anim.enabled = false;
                    basicBehaviour.enabled = false;
                    moveBehaviour.enabled = false;
                    flyBehaviour.enabled = false;
                    aimBehaviour.enabled = false;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Reverses setKinematic: it frees each listed child rigidbody and enables each listed
    /// collider, and calling it again changes nothing more.
    /// </summary>
    void enableRagdoll()
    {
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
    /// <summary>
    /// The root and tag checks repeat filters that Start has already applied to both lists.
    /// </summary>
    void setKinematic()
    {
        for (int i = 0; i < ragdollObject.Count; i++)
        {
            if (ragdollObject[i] != GetComponent<Rigidbody>())
            {
                ragdollObject[i].isKinematic = true;
            }
        }
        for (int i = 0; i < colliderObject.Count; i++)
        {
            if (colliderObject[i].tag != "hitbox" && colliderObject[i].tag != "pickTrigger")
            {
                colliderObject[i].enabled = false;
            }
        }
    }
    /// <summary>
    /// inRange is set by any tagged collider entering and cleared when any tagged collider leaves,
    /// so with two tagged colliders inside, leaving one clears it while the other is still in the
    /// trigger.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (tags.Contains(col.tag))
        {
            inRange = true;
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (tags.Contains(col.tag))
        {
            inRange = false;
        }
    }
}
