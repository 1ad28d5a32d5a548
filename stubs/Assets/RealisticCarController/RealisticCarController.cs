// Stand-in for the Realistic Car Controller asset (not in this repo): settings, camera and car controller that hold what they are given, called members only.
using UnityEngine;

public class RCC_Settings
{
    public enum ControllerType { Keyboard, Mobile }

    static RCC_Settings settings;

    // The asset keeps its settings as one shared object, made here on first use.
    public static RCC_Settings instance
    {
        get { return settings ?? (settings = new RCC_Settings()); }
    }

    public ControllerType controllerType;
}

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;

    public void SetPlayerCar(GameObject car) { playerCar = car; }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
}
