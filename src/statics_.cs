using UnityEngine;

/// <summary>
/// Values handed between scenes and scripts; static, so they outlive each scene.
/// </summary>
public class statics_ {

	public static int LEVELS_MODE = 1;
	public static int CURRENT_ROBOT_CAR;
	public static string sceneName_levelSelection = "levelSelection";
	public static Transform protaganistTarget;
	public static int crossHair = 1;
	public static float INPUT_X = 7.5f;
	public static float INPUT_Y = 3f;
	public static bool effected_main;
	public static bool hammer_canAttack = true;
	public static bool objective_complete;
}
