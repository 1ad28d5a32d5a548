/*
 * Holds the vehicle's health, reachable through a static instance, and shows the health ratio as
 * the bar's x scale. decreaseHealth clamps health to the range 0 to maxHealth; at zero it plays
 * the explosion, disables the car controller and shows the game-over rewarded video panel. Update
 * also sets destroyed once health is at zero. increaseHealth refills health and, if destroyed was
 * set, stops the explosion, clears the flag and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class vehicleHealth : MonoBehaviour
{
    public static vehicleHealth instance;
    public float health;
    public float maxHealth;
    public Image healthBar;
    [Space(10)]
    public RCC_CarControllerV3 vehicleController;
    [Space(10)]
    public List<WheelCollider> wheelColliders;
    public List<GameObject> wheels;

    [Space(10)]
    public bool destroyed;
    [Space(10)]
    public ParticleSystem explosion;

    void Awake()
    {
        // Set in Awake, so with several instances the one that wakes last is kept.
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        health = maxHealth;
        if (!vehicleController)
        {
            vehicleController = GetComponent<RCC_CarControllerV3>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Only this check sets destroyed, so it is set on the frame after health reaches zero.
        if (health <= 0 && !destroyed)
        {
            explosion.Play(true);
            vehicleController.enabled = false;
            destroyed = true;
        }
        Vector3 v = healthBar.transform.localScale;
        // For example, 30 of 120 health gives an x scale of 0.25.
        v.x = health / maxHealth;
        healthBar.transform.localScale = v;
    }

    public void decreaseHealth(float damage)
    {
        health -= damage;
        health = Mathf.Clamp(health, 0, maxHealth);
        if (health <= 0 && !destroyed)
        {
            explosion.Play(true);
            vehicleController.enabled = false;
            inGameUiManager.instance.showGameOverRewardedVideoPanel(true);
        }
    }

    public void increaseHealth()
    {
        health = maxHealth;
        health = Mathf.Clamp(health, 0, maxHealth);
        vehicleController.enabled = true;
        // With a non-negative maxHealth the health test always passes after the refill, so the
        // branch depends only on destroyed.
        if (health >= maxHealth && destroyed)
        {
            explosion.Stop(true);
            vehicleController.enabled = true;
            destroyed = false;
            inGameUiManager.instance.showGameOverRewardedVideoPanel(false);
        }
    }
}
