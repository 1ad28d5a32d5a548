/*
 * An empty MonoBehaviour: attaching it adds no fields and no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class managerPlayerState : MonoBehaviour {
}
