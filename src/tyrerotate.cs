/*
 * Rotates the object by xRotation and yRotation degrees every frame, unscaled by time.
 */
using UnityEngine;

public class tyrerotate : MonoBehaviour
{
    public float xRotation = 12f;
    public float yRotation = 12f;
    void Start()
    {
        
    }
    void Update()
    {
        transform.Rotate(xRotation, yRotation, 0);
    }
    
}
