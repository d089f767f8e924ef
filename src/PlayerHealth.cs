/*
 * Tracks the player's health and draws it as a GUI box 10 pixels from the top. The box is scaled
 * the same way as the enemy's, and the player's object is destroyed when health reaches zero.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

    public float healthBar;
    public int maxHealth = 100;
    public int currentHealth = 100;

	// Use this for initialization
	void Start () {
        healthBar = Screen.width / 3;
    }

    // Update is called once per frame
    void Update () {
        // A zero adjustment each frame keeps the bar width current without changing health.
        AddjustCurrentHealth(0);
	}

    void OnGUI()
    {
        GUI.Box(new Rect(10, 10, healthBar, 20), currentHealth + "%");
    }

    public void AddjustCurrentHealth(int adjust)
    {
        currentHealth += adjust;

        if(currentHealth <= 0)
        {
            currentHealth = 0;
            Death();
        }

        if(currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }

        if(maxHealth < 1)
        {
            maxHealth = 1;
        }
        // The float cast matters: integer division would make the ratio 0 for any health below the
        // maximum.
        healthBar = (Screen.width / 3) * ((float)currentHealth / maxHealth);
    }

    public void Death()
    {
        if(currentHealth == 0)
        {
            // Reached only from AddjustCurrentHealth after health has been clamped to zero.
            Destroy(this.gameObject);
        }
    }

}
