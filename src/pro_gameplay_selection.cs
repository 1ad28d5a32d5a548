/*
 * Picks one set of player objects by a stored index, places its car and robot at the start marker
 * for the current level mode and level, and points three cameras at that set's children.
 * Transformation swaps between a driveable car and a walking robot. The active form is hidden and
 * its pose saved in LastPos and LastRot, then an animation child plays under its own camera for
 * timingRobo seconds, then invokerFunc shows the other form at the saved pose. A lock flag blocks
 * further requests until one second after the swap ends, and Start transforms once when the level
 * mode is 2.
 */
using UnityEngine;
using CnControls;
public class pro_gameplay_selection : MonoBehaviour
{
    public enum inputT { keyboard, mobile };

    public GameObject cameraG_car, cameraG_anim, cameraG_robot;
    public GameObject[] sets;
    public int currentIndex = 0;
    GameObject MAIN_CAR, MAIN_ROBOT;
    public MapCanvasController MCC;
    public inputT inputType = inputT.keyboard;
    public Transform eTargetTransform;
    public Transform POSITIONS_;
    /// <summary>
    /// Each set must keep this child order (car, animation, robot), since every lookup below reads
    /// children by these indices.
    /// </summary>
    int carIndex = 0, animIndex = 1, robotIndex = 2;
    string nameTTrig = "T_TRIG";
    void Awake()
    {
        currentIndex = statics_.CURRENT_ROBOT_CAR;
        MAIN_CAR = sets[currentIndex].transform.GetChild(carIndex).gameObject;
        MAIN_ROBOT = sets[currentIndex].transform.GetChild(robotIndex).gameObject;
        // The robot's T_TRIG child, not the robot root, is what restoreRobot publishes as the
        // protagonist target.
        eTargetTransform = MAIN_ROBOT.transform.Find(nameTTrig);
        statics_.protaganistTarget = MAIN_CAR.transform;
        MCC.ChangeTarget(MAIN_CAR.transform);
        if (inputType == inputT.mobile)
        {
            RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Mobile;
        }
        else
        {
            RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Keyboard;
        }
    }
    void Start()
    {
        init1();
        SetPosition();
        if (statics_.LEVELS_MODE == 2)
        {
            TRANSFORM_();
        }
    }
    void SetPosition()
    {
        // Mode and level are both 1-based. For example, mode 2, level 3 reads child 1 of
        // POSITIONS_ and then its child 2. A value below 1 or past the child count makes GetChild
        // throw.
        int lev = statics_.LEVELS_MODE - 1;
        Transform parr = POSITIONS_.GetChild(lev);
        Transform MyLevelPos = parr.GetChild(playerPrefz.getCurrentLevel() - 1);
        // The marker's world pose is written into the local pose of both forms, so the car and the
        // robot start at the same place.
        MAIN_CAR.transform.localPosition = MyLevelPos.position;
        MAIN_CAR.transform.localRotation = MyLevelPos.rotation;
        MAIN_ROBOT.transform.localPosition = MyLevelPos.position;
        MAIN_ROBOT.transform.localRotation = MyLevelPos.rotation;
    }
    void init1()
    {
        cameraG_car.GetComponent<RCC_Camera>().SetPlayerCar(sets[currentIndex].transform.GetChild(carIndex).gameObject);
        cameraG_car.SetActive(true);
        cameraG_anim.GetComponent<VehicleCamera>().target = sets[currentIndex].transform.GetChild(animIndex);
        cameraG_anim.SetActive(false);
        cameraG_robot.GetComponent<ThirdPersonOrbitCamBasic>().player = sets[currentIndex].transform.GetChild(robotIndex);
        cameraG_robot.SetActive(false);
        // animObject and anim1 are only assigned here, and roboForward and roboBackward rely on
        // them.
        animObject = sets[currentIndex].transform.GetChild(animIndex).gameObject;
        if (!anim1)
        {
            anim1 = sets[currentIndex].transform.GetChild(animIndex).GetComponentInChildren<Animator>();
        }
    }

    bool isCar = true;
    public Vector3 LastPos;
    public Quaternion LastRot;
    public void convertToRobot()
    { isCar = false;
        stateCannotChange = true;
        closeCar();
        roboForward();
        stateX = 1;
        Invoke("invokerFunc",timingRobo);
    }
    public void convertToCar()
    { isCar = true;
        stateCannotChange = true;
        closeRobot();
        // The same animation object is used for both directions, and only the clip name differs.
        roboBackward();
        stateX = 2;
        Invoke("invokerFunc", timingRobo);
    }
    
    public float timingRobo = 2f;
    int stateX;
    /// <summary>
    /// stateX tells this delayed call which form to bring back: 1 for the robot, 2 for the car.
    /// </summary>
    private void invokerFunc()
    {
        cameraG_anim.SetActive(false);
        if (stateX == 1)//converting to robo
        {
            animObject.SetActive(false);
            restoreRobot();
        }
        if(stateX == 2)//converting to Car
        {
            animObject.SetActive(false);
            restoreCar();
        }
        // With the default timingRobo of 2, new requests stay blocked for about 3 seconds after a
        // swap starts.
        Invoke("stateRestore",1);
    }
    private void stateRestore()
    {
        stateCannotChange = false;
    }
    void roboCommon()
    {
        GamePlayUIController.instance.HideControls();
        cameraG_anim.SetActive(true);

    }
    void roboForward()
    {
        roboCommon();
        animObject.SetActive(true);
        anim1.Play("forward");
        animObject.transform.position = LastPos + Vector3.up;
        animObject.transform.rotation = LastRot;
    }
    void roboBackward()
    {
        roboCommon();
        animObject.SetActive(true);
        anim1.Play("backward");
        animObject.transform.position = LastPos + Vector3.up;
        animObject.transform.rotation = LastRot;
    }
    void closeCar()
    {
        cameraG_car.SetActive(false);
        GameObject car = sets[currentIndex].transform.GetChild(carIndex).gameObject;
        car.GetComponent<RCC_CarControllerV3>().canControl = false;
        car.GetComponent<Rigidbody>().isKinematic = true;
        LastPos = car.transform.position;
        LastRot = car.transform.rotation;
        // The car is made kinematic and lifted 1000 units rather than deactivated. restoreCar
        // later drops it back one unit above the saved pose.
        car.transform.position = car.transform.position + Vector3.up * 1000;
    }
    void restoreCar()
    {
        GamePlayUIController.instance.ShowControls(2);
        MCC.ChangeTarget(MAIN_CAR.transform);
        cameraG_car.SetActive(true);
        GameObject car = sets[currentIndex].transform.GetChild(carIndex).gameObject;
        car.GetComponent<RCC_CarControllerV3>().canControl = true;
        car.GetComponent<Rigidbody>().isKinematic = false;
        // LastPos here comes from closeRobot, so the car returns where the robot last stood.
        car.transform.position = LastPos + Vector3.up;
        car.transform.rotation = LastRot;
        statics_.protaganistTarget = car.transform;
    }
    void closeRobot()
    {
        cameraG_robot.SetActive(false);
        GameObject robot = sets[currentIndex].transform.GetChild(robotIndex).gameObject;
        robot.SetActive(false);
        // The pose is read after deactivation, which does not change the Transform's position or
        // rotation.
        LastPos = robot.transform.position;
        LastRot = robot.transform.rotation;
    }
    void restoreRobot()
    {
        GamePlayUIController.instance.ShowControls(1);
        MCC.ChangeTarget(MAIN_ROBOT.transform);
        cameraG_robot.SetActive(true);
        GameObject robot = sets[currentIndex].transform.GetChild(robotIndex).gameObject;
        robot.SetActive(true);
        robot.transform.position = LastPos;
        robot.transform.rotation = LastRot;
        statics_.protaganistTarget = eTargetTransform;
    }
    
    GameObject animObject;
    Animator anim1;
    bool stateCannotChange = false;
    void Update()
    {
        // Each press of the b4 virtual button asks for one transformation.
        if (CnControls.CnInputManager.GetButtonDown("b4"))
        {
            TRANSFORM_();
        }
    }
    public bool disableTransformation = false;
    public void TRANSFORM_()
    {
        // While a swap is in progress, or when transformation is disabled, the request is dropped
        // with no effect.
        if (!stateCannotChange)
        {
            if (disableTransformation)
            {
                return;
            }
            stateCannotChange = true;
            if (isCar)
            {
                convertToRobot();
            }
            else
            {
                convertToCar();
            }
        }
    }
}
