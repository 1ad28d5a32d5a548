using UnityEngine;

/// <summary>
/// Both Unity messages are empty, so this component does nothing when attached.
/// </summary>
public class newTargeting : MonoBehaviour
{

    void Start()
    {
    }
 
    // Update is called once per frame
    void Update()
    {
    }
}
