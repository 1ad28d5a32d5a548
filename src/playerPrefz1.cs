/*
 * Static wrappers around Unity PlayerPrefs that read and write the current level and the chosen
 * car, rim and paint job as integers under fixed keys.
 */
using UnityEngine;

public class playerPrefz1 : MonoBehaviour
{
    public static bool[] unlockCars = new bool[4];

    /// <summary>
    /// Key strings that name the stored car, rim and paint-job slots.
    /// </summary>
    public const string CAR = "CARS", RIM = "RIMS", PAINT_JOB = "PAINT";

    public static bool once;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static int getCurrentLevel()
    {

        // Returns 0 when the key has never been set.
        return PlayerPrefs.GetInt("LevelNo");

    }

    public static void setCurrentLevel(int num)
    {

        PlayerPrefs.SetInt("LevelNo", num);
    }

    public static int getRIM()
    {

        return PlayerPrefs.GetInt(RIM);

    }

    public static void setRIM(int num)
    {

        PlayerPrefs.SetInt(RIM, num);
    }

    public static int getPaintJob()
    {

        return PlayerPrefs.GetInt(PAINT_JOB);

    }

    public static void setPaintJob(int num)
    {

        PlayerPrefs.SetInt(PAINT_JOB, num);
    }

    public static int getCar()
    {

        return PlayerPrefs.GetInt(CAR);

    }

    public static void setCar(int num)
    {

        PlayerPrefs.SetInt(CAR, num);

        // Logs the saved car index to the Unity console.
        print("saved "+num);
    }

}
