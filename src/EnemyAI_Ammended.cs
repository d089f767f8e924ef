using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class EnemyAI_Ammended : MonoBehaviour
{
    public Transform target;
    public int minimumDistance = 5;
    public int speed = 2;

    private ThirdPersonCharacter tpc;

	// Use this for initialization
	void Start ()
    {
	    // A target set in the inspector is kept; only a missing one falls back to the Player tag.
	    if(target == null)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        tpc = gameObject.GetComponent<ThirdPersonCharacter>();

        //If player is not near, move towards them
        if (Vector3.Distance(target.position, transform.position) > minimumDistance)
        {
            //Look at the player
            transform.LookAt(target);
            // The move input grows with distance, and ThirdPersonCharacter normalizes any input
            // longer than 1.
            tpc.Move((target.position - transform.position) * speed, false, false);
            
        }
        //When we are near, stop moving
        else
        {
            // Zero input lets the character settle to idle inside minimumDistance.
            tpc.Move(Vector3.zero, false, false);
        }
    }
}
