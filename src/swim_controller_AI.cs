/*
 * Runs one AI rival. Awake gives it randomly coloured copies of the basic and jet materials. Start
 * picks a level-based forward speed and starts a self-repeating breath timer. While
 * GamePlayController.AI_CONTROL is set, FixedUpdate swims forward and steers toward the current
 * AI_POINTS waypoint, and a chain of delayed calls near each waypoint advances to the next,
 * wrapping to the first. Breath falls while IN_WATER, which above_surface sets, and resets to full
 * out of water; low breath far from a waypoint tips the swimmer to a fixed -40 pitch instead of
 * steering.
 */
using UnityEngine;

public class swim_controller_AI : MonoBehaviour {
    public GameObject present_level;
    public Transform[] points_list;
    int current_index;
    bool pointB;

    [Range(0,1)]
    public float BREATH_BAR;
    public float normal_speed = 0.1f;
    public float run_speed = 0.1f;
    public float sprint_speed = 0.1f;
    float mainSpeed;
    public float turn_delay_time = 1.0f;
    public float turn_lerp_time = 1.0f;
    float turnPoint = 5.0f;
    public float BREATH_meter_full = 10;
    float BREATH_meter_current = 10;
    public float underWaterStamina = 40;
    public bool IN_WATER = true;
    bool underBool;
    [System.Serializable]
    public class COLR
    {
        public Shader shader;
        public Material basic, jet;
        public Material basicNew, jetNew;
        Color temp;

        /// <summary>
        /// Copies the assigned materials so colour changes land on per-swimmer instances; a missing
        /// source leaves its copy as it was.
        /// </summary>
        public void init()
        {
            if (basic)
                basicNew = new Material(basic);

            if (jet)
                jetNew = new Material(jet);

        }
        public Material getColorBasic()
        {
            return basicNew;
        }
        public Material getColorJet()
        {
            return jetNew;
        }
    }
    public COLR clr;
    public void init1()
    {
        float red, blue, green, red1, blue1, green1;

        // The int overload of Random.Range excludes its upper bound, so each channel is 1..254,
        // divided by 255 to give a 0..1 colour value.
        red = Random.Range(1, 255);
        green = Random.Range(1, 255);
        blue = Random.Range(1, 255);
        red1 = Random.Range(1, 255);
        green1 = Random.Range(1, 255);
        blue1 = Random.Range(1, 255);

        if (clr.basic)
            clr.basic.color = new Color(red / 255f, green / 255f, blue / 255f);
        if (clr.jet)
            clr.jet.color = new Color(red1 / 255f, green1 / 255f, blue1 / 255f);
    }
    public void changeColor(Material m)
    {
        float red, blue, green;

        red = Random.Range(1, 255);
        green = Random.Range(1, 255);
        blue = Random.Range(1, 255);

        if (m)
            m.color = new Color(red / 255f, green / 255f, blue / 255f);
    }
    void Awake()
    {
        BREATH_meter_current = BREATH_meter_full;
        clr.init();
        // Child 1 and its first child must each carry a MeshRenderer, since both are looked up
        // here and below.
        if (clr.getColorBasic())
            transform.GetChild(1).GetComponent<MeshRenderer>().material = clr.getColorBasic();
        if (clr.getColorJet())
            transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().material = clr.getColorJet();

        changeColor(transform.GetChild(1).GetComponent<MeshRenderer>().materials[0]);
        changeColor(transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().materials[0]);

    }
    void Start () {
        // The breath check repeats every underWaterStamina/100 seconds, so 26..47 gives 0.26..0.47
        // s per 0.01 step, staggering the rivals.
        underWaterStamina = Random.Range(26f, 47f);
        check_breath_bar();
        // Speed ranges by level: up to 3 gives 0.23..0.28, 4 to 7 gives 0.24..0.336, and later
        // levels give 0.26..0.392, each per fixed step scaled by timeScale.
        if (playerPrefz.getCurrentLevel() <= 3)
        {
            mainSpeed = Random.Range(0.23f, 0.28f);
        }
        else if (playerPrefz.getCurrentLevel() <= 7)
        {
            mainSpeed = Random.Range(0.24f, 0.28f * 1.2f); // speed increased by 20%
        }
        else
        {
            mainSpeed = Random.Range(0.26f, 0.392f); // speed increased by 40%
        }
        // Waits a second so AI_POINTS.Awake has filled the shared array. FixedUpdate indexes
        // points_list, so it must hold a waypoint once AI_CONTROL is on.
        Invoke("listDef", 1);
        

    }
	void listDef()
    {
        points_list = AI_POINTS.points_list_static;
    }
    public void forward_movement()
    {
        gameObject.transform.Translate(Vector3.forward * Time.timeScale * mainSpeed);
    }
    void Update1()
    {
        
    }
    public GameObject newG;
    int fcount;
    void FixedUpdate()
    {
        if (GamePlayController.AI_CONTROL)
        {
            fcount++;
            forward_movement();
            // check the distance from the checkpoint
            float d = Vector3.Distance(transform.position, points_list[current_index].position);
            // pointB keeps the waypoint switch from being scheduled again on every step spent
            // within 5 units before the delayed advance happens.
            if (d < turnPoint && !pointB)
            { // put rotation there
                pointB = true;
                reset_turn();
            }
            // Steering is applied only on every fifth fixed step.
            if (fcount % 5 == 0)
            {
                // This branch reuses whatever turn_lerp_time was last set. Before the other branch
                // has run, it is the inspector value, and with 1 the Lerp snaps straight to the
                // target.
                if (d > 20 && BREATH_BAR < 0.5f)
                {
                    // look at the water
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(-40, transform.localEulerAngles.y, 0), turn_lerp_time);
                }
                else
                {
                    // newG is a helper child at the swimmer's origin. LookAt on it yields the
                    // rotation facing the waypoint, which the swimmer then blends toward by 20 to
                    // 30 percent.
                    if (!newG)
                    {
                        newG = new GameObject();
                        newG.name = "newG";
                    }
                    newG.transform.parent = gameObject.transform;
                    newG.transform.localPosition = Vector3.zero;
                    newG.transform.LookAt(points_list[current_index]);
                    turn_lerp_time = Random.Range(0.2f, 0.3f);
                    transform.rotation = Quaternion.Lerp(transform.rotation, newG.transform.rotation, turn_lerp_time);
                }
            }
        }
        
    }
    /// <summary>
    /// reset_turn, reset_turn2 and reset_turn3 run in that order: a random 0.01..0.3 s delay, then
    /// the index advance (after the last waypoint it returns to 0), then a 1 s pause before pointB
    /// is cleared.
    /// </summary>
    void reset_turn()
    {
        turn_delay_time = Random.Range(0.01f, 0.3f);
        Invoke("reset_turn2", turn_delay_time);
    }
    void reset_turn2()
    {
        if (current_index >= points_list.Length - 1) current_index = 0;
        else current_index++;
        Invoke("reset_turn3", 1);
    }
    void reset_turn3()
    {
        pointB = false; // restore boolean
    }

    
    void check_breath_bar()
    {// check how long you are underwater
        underBool = true;
        // The breath value here is a float field, and this method reschedules itself instead of
        // being driven from FixedUpdate; out of water it refills at once.
        if (IN_WATER)
        {
            BREATH_BAR = BREATH_BAR - 0.01f;
            if (BREATH_BAR < 0.05f)
            {
            }
        }
        else
        { // fill breath
            BREATH_BAR = 1f;
        }
        Invoke("check_breath_bar", underWaterStamina / 100f);
    }
    void restore_under_bool()
    {
        underBool = false;// restore boolean
    }
}
