using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class EnemyAttack : MonoBehaviour {

    public GameObject target;

    private float cooldown;
    private float loadTime;

    public bool specialSkill;
    
	// Use this for initialization
	void Start () {
        cooldown = 0;
        loadTime = 0.5f;
    }
	
	// Update is called once per frame
	void Update () {
        // The cooldown counts down, is clamped at zero, and an attack fires on the frame
        // it reaches zero, then reloads to 0.5 seconds.
        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }

        if(cooldown < 0)
        {
            cooldown = 0;
        }

        if (cooldown == 0)
        {
            Attack();
            cooldown = loadTime;
        }
    }

    /// <summary>
    /// An attempt is made every 0.5 seconds whether or not it lands; a miss still uses the
    /// cooldown.
    /// </summary>
    private void Attack()
    {
        //Get the distance between us and the player
        float dist = Vector3.Distance(target.transform.position, transform.position);

        //get direction
        Vector3 dir = (target.transform.position - transform.position).normalized;

        //dot product 
        float dot = Vector3.Dot(dir, transform.forward);

        //if we are closer than 2m
        //and are facing target
        if(dist < 2 && dot > 0)
        {
            // A positive dot means the target lies within 90 degrees of forward.
            PlayerHealth ph = (PlayerHealth)target.GetComponent("PlayerHealth");
            ph.AddjustCurrentHealth(-10);
            if(specialSkill)
            {
                // The special skill adds 5, so each hit deals 15 in total.
                ph.AddjustCurrentHealth(-5);
            }
        }

    }
}
