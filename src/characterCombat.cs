/*
 * Fires the punch trigger on G or the kick trigger on H through Control Freak input. Either fires
 * only while the chosen animator layer is in a state named idle, so presses made mid-attack are
 * ignored.
 */
using ControlFreak2;
using UnityEngine;

public class characterCombat : MonoBehaviour {
    public string punchTrigger;
    public string kickTrigger;
    [Space(10)]
    public Animator anim;

    [Space(10)]
    public int layerIndex;

    public string punchStateName;
    public string kickStateName;

    void Start () {
        // This replaces any Animator set in the inspector with the one on this object.
        anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        if (CF2Input.GetKeyDown(KeyCode.G))
        {
            if (anim.GetCurrentAnimatorStateInfo(layerIndex).IsName("idle"))
            {
                anim.SetTrigger(punchTrigger);
            }
        }
        if (CF2Input.GetKeyDown(KeyCode.H))
        {
            if (anim.GetCurrentAnimatorStateInfo(layerIndex).IsName("idle"))
            {
                anim.SetTrigger(kickTrigger);
            }
        }
    }
}
