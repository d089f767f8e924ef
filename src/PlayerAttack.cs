/*
 * Lets the player strike the target with the F key. A 0.5-second cooldown limits how often attacks
 * can happen. A hit lands only when the target is within 3 units and in front, and it takes 10
 * from the target's EnemyHealth.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour {

    public GameObject target;

    private float cooldown;
    private float loadTime;

    // Use this for initialization
    void Start () {
        cooldown = 0;
        loadTime = 0.5f;
    }
	
	// Update is called once per frame
	void Update () {
        if(cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }

        if(cooldown < 0)
        {
            cooldown = 0;
        }

        // GetKeyUp fires on release. Cooldown equals exactly 0 only after the clamp, once it has
        // counted down fully.
        if(Input.GetKeyUp(KeyCode.F) && cooldown == 0)
        {
            Attack();
            cooldown = loadTime;
        }
	}

    void Attack()
    {
        float dist = Vector3.Distance(target.transform.position, transform.position);

        Vector3 dir = (target.transform.position - transform.position).normalized;

        // Both vectors are unit length, so the dot is the cosine of the angle; above 0 means
        // within 90 degrees of facing.
        float dot = Vector3.Dot(dir, transform.forward);

        Debug.Log(dot);
        if(dist < 3  && dot > 0)
        {
            EnemyHealth eh = (EnemyHealth)target.GetComponent("EnemyHealth");
            eh.AddjustCurrentHealth(-10);
        }
    }
}
