/*
 * Tracks an enemy's health and draws it as a GUI box 40 pixels from the top. The box's width is a
 * third of the screen, scaled by the share of health left. AddjustCurrentHealth is the path that
 * changes health, clamps it and destroys the object at zero.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

    public float healthBar;
    public int maxHealth = 100;
    public int currentHealth = 100;

    // Use this for initialization
    void Start()
    {
        healthBar = Screen.width / 3;
    }

    // Update is called once per frame
    void Update()
    {
        // Adjusting by zero recomputes the bar each frame, so it follows screen resizes and
        // changes to maxHealth.
        AddjustCurrentHealth(0);
    }

    void OnGUI()
    {
        GUI.Box(new Rect(10, 40, healthBar, 20), currentHealth + "%");
    }

    public void AddjustCurrentHealth(int adjust)
    {
        currentHealth += adjust;

        if (currentHealth <= 0)
        {
            currentHealth = 0;
            Death();
        }

        if (currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }

        if(maxHealth < 1)
        {
            maxHealth = 1;
        }
        // Screen.width / 3 is integer division. A 1200-pixel screen with 30 of 100 health gives
        // 400 × 0.3 = 120 pixels.
        healthBar = (Screen.width / 3) * ((float)currentHealth / maxHealth);
    }

    public void Death()
    {
        if(currentHealth == 0)
        {
            Destroy(this.gameObject);
        }
    }

}
