/*
 * Deals melee damage when its trigger touches a collider whose tag is listed. It pushes that
 * collider's Rigidbody along the hitbox's forward axis and sends damage and explode messages to
 * the collider's object. When the character's CharHealth, found from the collider upward, is then
 * at or below zero, it also applies a knockback force.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class hitbox : MonoBehaviour
{
    public List<string> tags;
    public float damage = 25;
    public float force = 500;
    private void OnTriggerEnter(Collider col)
    {
        print("Colliding with: " + col.gameObject.name);
        if (tags.Contains(col.gameObject.tag))
        {
            if(col.GetComponent<Rigidbody>() != null)
            {
                col.GetComponent<Rigidbody>().AddForce(transform.forward * force, ForceMode.Impulse);
            }
            // With DontRequireReceiver, each message runs on any component of the object that has
            // that method, and an object without one raises no error.
            col.gameObject.SendMessage("decreaseTurretHealth", damage, SendMessageOptions.DontRequireReceiver);
            col.gameObject.SendMessage("decreaseHealth", damage, SendMessageOptions.DontRequireReceiver);
            col.gameObject.SendMessage("explode", SendMessageOptions.DontRequireReceiver);
            // GetComponentInParent searches the collider's own object first and then its parents,
            // so a limb collider finds its character's CharHealth.
            CharHealth charHealth = col.GetComponentInParent<CharHealth>();
            if (charHealth != null && charHealth.currentHealth <= 0)
            {
                print("Force applied.");
                charHealth.applyForce(-col.transform.forward * force);
            }
        }
    }
}
