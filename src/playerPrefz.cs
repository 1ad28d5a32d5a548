/*
 * Static wrappers that read and write player progress and garage choices in PlayerPrefs under
 * fixed or composed keys. Getters return PlayerPrefs' default 0 for keys never set, so a fresh
 * install reads level 0, car 0 and zero cash. Per-item keys are built by appending numbers to a
 * prefix.
 */
using UnityEngine;

public class playerPrefz : MonoBehaviour
{
    public const  string GUN = "GUNS";
    public const string CAR = "CARS";
    public const string RIM = "RIMS";
    public const string PAINT_JOB = "PAINT";
    /// <summary>
    /// Static state held in memory only; nothing here writes it to PlayerPrefs.
    /// </summary>
    public static bool[] unlockCars = new bool[4];
    public static bool once;
    public const string CASH = "CASH";

    public const string carI = "carI";
    public const string paintI = "paintI";
    public const string rimI = "rimI";
    public const string engineI = "engineI";
    public const string gunI = "gunI";
    public const string rocketI = "rocketI";
    public static int rateListPaint = 5;
    
    void Start()
    {
    }
  
    // Update is called once per frame
    void Update()
    {

    }
    public static int getCurrentLevel()
    {
        return PlayerPrefs.GetInt("LevelNo");
    }
    public static void setCurrentLevel(int num)
    {
        PlayerPrefs.SetInt("LevelNo", num);
    }
    public static int getCurrentLevelMODE(int MODE)
    {
        // The mode number is appended to the key, so mode 2 uses "LevelNo2", which is separate
        // from the plain "LevelNo" used above.
        return PlayerPrefs.GetInt("LevelNo" + MODE);
    }
    public static void setCurrentLevelMODE(int MODE, int num)
    {
        PlayerPrefs.SetInt("LevelNo" + MODE, num);
    }
    public static int getRIM()
    {
        return PlayerPrefs.GetInt(RIM);
    }
    public static void setRIM(int num)
    {
        PlayerPrefs.SetInt(RIM, num);
    }
    public static  int getPaintJob()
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
        print("saved " + num);
    }
    public static int getGun()
    {
        return PlayerPrefs.GetInt(GUN);
    }
    public static void setGun(int num)
    {
        PlayerPrefs.SetInt(GUN, num);
    }
    public static int getCash()
    {
        return PlayerPrefs.GetInt(CASH);
    }
    public static void setCash(int num) 
    {
        PlayerPrefs.SetInt(CASH, num);
    }


    public static int getIndexPaint(int vehicleNumber)
    {
        // With vehicleNumber 3, the key is "paintI3".
        return PlayerPrefs.GetInt(paintI + vehicleNumber);
    }
    public static void setIndexPaint(int vehicleNumber , int index)
    {
        PlayerPrefs.SetInt(paintI + vehicleNumber , index);
    }
    public static int getCarI(int num)
    {
        // carI and CAR are different keys: this stores one value for each num, while setCar stores
        // a single value.
        return PlayerPrefs.GetInt(carI + num);
    }
    public static void setCarI(int num, int index)
    {
        PlayerPrefs.SetInt(carI + num, index);
    }
    public static int getGunI(int num)
    {
        return PlayerPrefs.GetInt(gunI + num);
    }
    public static void setGunI(int num, int index)
    {
        PlayerPrefs.SetInt(gunI + num, index);
    }
    public static int getRimI(int car , int ri )
    {
        // The key joins the prefix, the car, a literal i and the rim slot: car 2, slot 5 gives
        // "rimI2i5". The i keeps car 1 slot 12 ("rimI1i12") apart from car 11 slot 2 ("rimI11i2").
        return PlayerPrefs.GetInt(rimI + car + "i" + ri);
    }
    public static void setRimI(int car , int ri, int index)
    {
        PlayerPrefs.SetInt(rimI + car + "i" + ri, index);
    }
}
