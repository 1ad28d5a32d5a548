/*
 * Tracks a turret's health and shows it as the bar's fill fraction. The first time health reaches
 * zero it plays the explosion, destroys every MonoBehaviour collected at Start, raises the score
 * once and disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class turretEnemyHealth : MonoBehaviour
{
    public Image healthBar;
    public float health = 1000;
    public float maxHealth = 1000;
    [Space(10)]
    public bool destroyed;
    public ParticleSystem explosion;


    public List<MonoBehaviour> monos;
    void Start()
    {
        // The true argument includes inactive children, and the result also contains components on
        // this GameObject, this script included.
        for(int i = 0;i< GetComponentsInChildren<MonoBehaviour>(true).Length; i++) 
        {
           monos.Add(GetComponentsInChildren<MonoBehaviour>(true)[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // For example, health 250 of 1000 gives a fill of 0.25.
        healthBar.fillAmount = health / maxHealth;
    }
    void decreaseTurretHealth(float Damage)
    {
        health -= Damage;
        // The destroyed flag keeps later hits from replaying the explosion or scoring again.
        if (health <= 0 && !destroyed)
        {
            destroyed = true;
            explosion.Play(true);
            for (int i = 0; i < monos.Count; i++)
            {
                Destroy(monos[i]);
            }
            gameManager.instance.increaseScore();
            healthBar.fillAmount = health / maxHealth;
            enabled = false;
        }
    }

}
