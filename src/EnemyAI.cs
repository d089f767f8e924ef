/*
 * Steers this object toward the first Player-tagged object. Each frame it turns smoothly toward
 * the target and moves forward until it is within maxDistance.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class EnemyAI : MonoBehaviour
{
    public Transform target;
    public int moveSpeed;
    public int rotSpeed;
    public int maxDistance;

    private Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }

    // Use this for initialization
    void Start ()
    {
        GameObject go = GameObject.FindGameObjectWithTag("Player");
        target = go.transform;
        // Overwrites any value set in the inspector, so movement always stops 2 units from the
        // target.
        maxDistance = 2;
	}
	
	// Update is called once per frame
	void Update ()
    {
        Debug.DrawLine(target.position, myTransform.position, Color.magenta);

        // Slerp clamps its fraction to 0..1. With rotSpeed 5 at 60 fps it turns about 8% of the
        // remaining angle per frame.
        myTransform.rotation = Quaternion.Slerp(myTransform.rotation,
            Quaternion.LookRotation(target.position - myTransform.position), rotSpeed * Time.deltaTime);

        // Movement follows forward, which has just been rotated toward the target.
        if (Vector3.Distance(target.position, myTransform.position) > maxDistance)
        {
            myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
        }
    }
}
