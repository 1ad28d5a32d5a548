/*
 * Tracks health for any damageable object and reacts to its death. Collision and trigger callbacks
 * map tags to damage multipliers and pass them to DECREASE_PROCEDURE. That method subtracts
 * decrease_rate times the multiplier, updates the bar and the cube, and ignores further damage for
 * one second. At 0.1 health or less, a Protagonist spawns its destruction prefab and fails the
 * level four seconds later. Anything else runs dead_car, which slows time, plays effects,
 * recolours materials, frees the Rigidbody, counts the kill and sends DEAD to its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class health_script : MonoBehaviour {
    public types _type;
    /// <summary>
    /// Start copies this value into current_health, so the Inspector value of current_health is
    /// replaced.
    /// </summary>
    public float total_health = 10;
    public float current_health = 10;
    /// <summary>
    /// Base damage per hit, scaled by the multiplier passed to DECREASE_PROCEDURE. With the
    /// defaults of 10 damage and 10 health, a single hit with multiplier 1 kills.
    /// </summary>
    public float decrease_rate = 10;
    public Image HEALTH_BAR;
    public GameObject HEALTH_Cube;
	bool decOnce = true;
    bool canAttackENEMY = true;
    public bool Protagonist;
	public bool machine;
    GameObject sound;
    hoMove ho;

    public GameObject dead_parts;
    public int index_mat;
    public Renderer rend;
    public Shader mat_shad;
    public Color mat_colr;

    MapMarker map;
    public GameObject playerDest;

    public bool mapMarkerUsing;

    /// <summary>
    /// Material slots of rend that are recoloured to mat_colr on death; each entry must be a valid
    /// index into rend.materials.
    /// </summary>
    public int[] array_indexes;

    void Start()
    {
        // Only default1 objects look up these parent components. For other types map stays null
        // unless mapMarkerUsing finds one at death.
        if (_type == types.default1)
        {
            ho = transform.parent.GetComponent<hoMove>();
            sound = GameObject.Find("whoosh");
            map = transform.parent.GetComponent<MapMarker>();
        }
        current_health = total_health;
    }

    void deadKine()
    {
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }

    void coll_disable_()
    {
        GetComponent<Collider>().enabled = false;
    }

    public bool AERO;
    bool soundB;
    public bool isDead;

    /// <summary>
    /// Called only from DECREASE_PROCEDURE, after isDead has already been set there.
    /// </summary>
    void dead_car()
    {
        // Half-speed slow motion until timeResume. Invoke delays follow Time.timeScale, so the 0.8
        // s delay lasts about 1.6 real seconds.
        Time.timeScale = 0.5f;
        isDead = true;
        current_health = 0;

        if (_type == types.robo)
        {
            GetComponent<robotBehaviourAI>().dead();
            checkKilledEnemies ck = gameObject.GetComponentInParent<checkKilledEnemies>();
            if (ck)
            {
                ck.check();
            }
        }
        else if (_type == types.stickMan)
        {
            // A stick man's collider stays on for 2.5 s before it is disabled.
            Invoke("coll_disable_", 2.5f);
        }

        if (dead_parts)
        {
            // The single dead_parts object is moved to this object; its first two children must
            // each carry a ParticleSystem.
            dead_parts.transform.position = gameObject.transform.position;
            dead_parts.SetActive(true);
            dead_parts.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            dead_parts.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
            if (dead_parts.GetComponent<AudioSource>())
            {
                dead_parts.GetComponent<AudioSource>().Play();
            }
        }

        if (HEALTH_Cube)
        {
            HEALTH_Cube.transform.localScale = Vector3.zero;
        }

        if (HEALTH_BAR)
        {
            HEALTH_BAR.fillAmount = 0;
        }

        if (rend)
        {
            // rend.materials returns a copy of the array. Each chosen slot is replaced by a new
            // recoloured material, and the array is assigned back so the renderer picks up the
            // change.
            Material[] mats = rend.materials;
            Material mat;
            for (int i = 0; i < array_indexes.Length; i++)
            {
                mat = new Material(mats[array_indexes[i]]);
                mat.color = mat_colr;
                mats[array_indexes[i]] = mat;
            }
            rend.materials = mats;
        }
        // Removes every constraint and sets the mass to 100; the height is then divided by 1.2, so
        // a y scale of 1.8 becomes 1.5.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        GetComponent<Rigidbody>().mass = 100;
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y / 1.2f, transform.localScale.z);

        if (map)
        {
            map.isActive = false;
        }
        // Walks up the parent chain from this object until it finds a MapMarker, then disables it.
        if (mapMarkerUsing)
        {
            Transform t1 = gameObject.transform;
            while (!map)
            {
                map = t1.GetComponent<MapMarker>();
                t1 = t1.transform.parent;
            }
            map.isActive = false;
        }

        Invoke("timeResume", 0.8f);

        if (_type == types.default1)
        {
            GameObject.Find("SETS").GetComponent<setGroup>().changeAllSpeeds();
        }

        // The static counter is raised before CheckWin runs, so the check already includes this
        // death.
        GamePlayController.ENEMIES_DEAD++;
        GameObject.Find("GameController").GetComponent<GamePlayController>().CheckWin();
        // With DontRequireReceiver, nothing fails when no component here has a DEAD method.
        gameObject.SendMessage("DEAD", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Restores normal time and allows hammer damage again after the hammer trigger branch blocked
    /// it.
    /// </summary>
    void timeResume()
    {
        Time.timeScale = 1;
        statics_.hammer_canAttack = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter2(Collision other)
    {
        if (Protagonist)
        {
            if (other.collider.tag.CompareTo("bullet") == 0)
            {
                DECREASE_PROCEDURE(5);
            }
        }
        if (Protagonist && AERO)
        {
            if (other.collider.tag.CompareTo("ENEMY") == 0)
            {
                DECREASE_PROCEDURE(1);
            }
            else if (other.collider.tag.CompareTo("rock") == 0)
            {
                other.collider.gameObject.SetActive(false);
                DECREASE_PROCEDURE(1);
            }
            else if (other.collider.tag.CompareTo("moon") == 0)
            {
                DECREASE_PROCEDURE(1000);
            }
            else if (other.gameObject.layer != 9)
            {
                print(other.gameObject.name);
                DECREASE_PROCEDURE(10);
            }
        }
        else if (decOnce)
        {
            decOnce = false;
            DECREASE_PROCEDURE(1);
            Invoke("decRes", 1);
        }
    }

    /// <summary>
    /// Any collision with a "bullet"-tagged object costs one multiplier unit.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "bullet")
        {
            DECREASE_PROCEDURE(1);
        }
    }

    void decRes()
    {
        decOnce = true;
    }

    void OnTriggerEnter2(Collider other)
    {
        if (other.tag == "hammer" && _type == types.police)
        {
            DECREASE_PROCEDURE(1500);
        }
        if (machine)
        {
            GameObject.Find("final_room_1").GetComponent<finalRoom>().endMachine();
        }
        else if (AERO)
        {
            if (other.tag == "water")
            {
                GameObject.Find("GameController").GetComponent<GamePlayController>().Failed("Flying Car Drowned!");
            }
        }
        else if (Protagonist)
        {
            PLAYER_DEC(other);
        }
        else if (other.tag == "Player")
        {
            DECREASE_PROCEDURE(1);
        }
        else if (other.tag == "hammer" && statics_.hammer_canAttack)
        {
            statics_.hammer_canAttack = false;
            DECREASE_PROCEDURE(100);
        }
    }

    /// <summary>
    /// A stick man touched by hand1 or hand2 takes damage and gets an impulse of 35 from the hand's
    /// position, with radius 15 and 0.1 upward lift. The general check below also matches hand1,
    /// but that second call falls inside the one-second guard and is ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (_type == types.stickMan)
        {
            if (other.tag == "hand2" || other.tag == "hand1")
            {
                DECREASE_PROCEDURE(1);
                GetComponent<Rigidbody>().AddExplosionForce(35f, other.transform.position, 15, 0.1f, ForceMode.Impulse);
            }
        }


        if (_type == types.protagonist)
        {
            if (other.tag == "hand" || other.tag == "hand1" || other.tag == "bullet")
            {
                DECREASE_PROCEDURE(1);
            }
        }
        else
        {
            if (other.tag == "hand" || other.tag == "hand1" || other.tag == "bullet")
            {
                DECREASE_PROCEDURE(1);
            }
        }
    }

    void soundBT()
    {
        soundB = true;
    }

    /// <summary>
    /// An ENEMY contact costs 1 unit and an ENEMY1 contact costs 2; both then call BC_OFF on the
    /// enemy_controller of the collider's parent. A final1 trigger starts the final room and hides
    /// the trigger object.
    /// </summary>
    void PLAYER_DEC(Collider other)
    {
        if (other.tag.CompareTo("ENEMY") == 0)
        {
            print(gameObject);
            DECREASE_PROCEDURE(1);
            if (other.transform.parent.GetComponent<enemy_controller>())
                other.transform.parent.GetComponent<enemy_controller>().BC_OFF();
        }
        else if (other.tag == "ENEMY1")
        {
            DECREASE_PROCEDURE(2);
            if (other.transform.parent.GetComponent<enemy_controller>())
                other.transform.parent.GetComponent<enemy_controller>().BC_OFF();
        }
        else if (other.tag == "final1")
        {
            GameObject.Find("final_room_1").GetComponent<finalRoom>().Start1();
            other.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// AXE damage is also limited by canAttackENEMY, which CAET sets again after 0.5 s.
    /// </summary>
    void ENEMY_DEC(Collider other)
    {
        if (other.tag.CompareTo("AXE") == 0 && canAttackENEMY)
        {
            DECREASE_PROCEDURE(1);
            canAttackENEMY = false;
            Invoke("CAET", 0.5f);
        }
    }

    void CAET()
    {
        canAttackENEMY = true;
    }

    /// <summary>
    /// Stays true for one second after each accepted hit; decB clears it.
    /// </summary>
    bool decBool10 = false;

    /// <summary>
    /// Example with total 10, rate 10 and mul 0.5: health drops from 10 to 5, the bar fill becomes
    /// 0.5 and the cube's x scale becomes 0.5. Any call within a second of the last accepted hit is
    /// dropped, not queued.
    /// </summary>
    public void DECREASE_PROCEDURE(float mul)
    {
        if (!decBool10)
        {
            decBool10 = true;
            current_health -= decrease_rate * mul;

            // Death triggers at 0.1 or less rather than exactly 0, so small float leftovers count
            // as dead; isDead keeps this block from running twice.
            if (current_health <= (0.1f) && !isDead)
            {
                isDead = true;
                current_health = 0;
                if (Protagonist)
                {
                    if (HEALTH_BAR)
                    {
                        HEALTH_BAR.fillAmount = 0;
                    }
                    if (playerDest)
                    {
                        Instantiate(playerDest, transform.position, transform.rotation);
                        Instantiate(playerDest, transform.position, transform.rotation);
                    }
                    // Failure is reported after a 4 s scaled-time delay.
                    Invoke("fail", 4f);
                }
                else
                {
                    dead_car();
                }
            }
            // These updates also run on the killing hit; with health forced to 0 they show an
            // empty bar and a cube of zero width.
            if (HEALTH_BAR)
            {
                HEALTH_BAR.fillAmount = (current_health / total_health);
            }
            if (HEALTH_Cube)
            {
                Vector3 v = HEALTH_Cube.transform.localScale;
                HEALTH_Cube.transform.localScale = new Vector3((current_health / total_health) * 1, v.y, v.z);
            }
            // Every accepted hit on the protagonist also calls DAMAGE1 on its player_controller,
            // if it has one.
            if (Protagonist)
            {
                if (GetComponent<player_controller>())
                {
                    GetComponent<player_controller>().DAMAGE1();
                }
            }
            Invoke("decB", 1);
        }
    }

    void decB()
    {
        decBool10 = false;
    }

    void fail()
    {
        GameObject.Find("GameController").GetComponent<GamePlayController>().Failed("Beast gangster defeated!");
    }

    public enum types
    {
        default1,
        robo,
        police,
        rivals,
        stickMan,
        protagonist
    }
}
