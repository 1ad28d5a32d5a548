/*
 * Holds a single public boolean, state, for other components to read.
 */
using UnityEngine;
public class states_plug : MonoBehaviour
{
    public bool state;
}
