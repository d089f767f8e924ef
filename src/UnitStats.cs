/*
 * Derives a unit's level, health and attack power from xp at Start. The level is shown in a child
 * TextMesh, and health as the scale of a grandchild tagged Health. Other code deals damage by
 * setting Damage and IsHit; Update applies it once and clears the flag. checkDeath reports zero
 * health and then zeroes attack power.
 */
using UnityEngine;

public class UnitStats : MonoBehaviour {

    public int xp;
    private int level;
    

    //Health Bar
    private GameObject health;
    private int currentHealth;
    private int maxHealth;

    // Attack Power
    private int attackPower;

    // damage
    private bool isHit;
    private int damage;


    public int AttackPower { get { return attackPower; } set { attackPower = value; } }
    public bool IsHit { get { return isHit; } set { isHit = value; } }
    public int Damage { get { return damage; } set { damage = value; } }



    // Use this for initialization
    void Start()
    {
        // xp of 0 counts as unset; the integer Range excludes its maximum, so the random value is
        // 1 to 999.
        if (xp == 0)
        {
            xp = Random.Range(1, 1000);
        }
        // Rounded up: xp 150 gives level 1, 151 gives 2, and 999 gives 7.
        level = Mathf.CeilToInt(xp / 150f);
        // Get text and set it to current level
        TextMesh text = GetComponentInChildren<TextMesh>();
        text.text = "lvl. " + level;

        // Get Health Bar
        foreach (Transform child in transform)
        {
            // break leaves only the inner loop, so a Health grandchild under a later child
            // replaces an earlier match.
            foreach (Transform subChild in child.transform)
            {
                if (subChild.CompareTag("Health"))
                {
                    health = subChild.gameObject;
                    break;
                }
            }
        }

        // Level 3 gives 250 health here and 80 attack power below.
        maxHealth = 100 + 50 * level;
        currentHealth = maxHealth;

        // The integer ratio is 1 here because both values are equal, so z starts at 1.01.
        health.transform.localScale = new Vector3(1.01f, 1.01f, (currentHealth / maxHealth) + 0.01f);

        attackPower = 50 + 10 * level;

        damage = 0;
        IsHit = false;
    }
	
    // Update is called once per frame
    void Update () {
        checkHit(IsHit);
	}

    /// <summary>
    /// Tests the property, not the parameter. Clearing the flag before applying damage makes each
    /// hit count once.
    /// </summary>
    private void checkHit(bool isHit)
    {
        if (IsHit)
        {
            IsHit = false;
            adjustHealth(damage);
        }
    }

    private void adjustHealth(int damage)
    {
        currentHealth -= damage;
        if (currentHealth < 0)
        {
            currentHealth = 0;
        }
        
        // Float division scales z with health left: 125 of 250 gives 0.5.
        health.transform.localScale = new Vector3(1.01f, 1.01f, ((float)currentHealth / maxHealth));

    }

    public bool checkDeath()
    {
        if (currentHealth == 0)
        {
            // Zeroed so a dead unit adds nothing to ArmyAttack's total.
            attackPower = 0;
            return true;
        }
        else
            return false;
            
    }
}
