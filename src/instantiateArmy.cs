/*
 * Spawns numOfCombatants copies of prefab, spaced evenly on a circle around this object and
 * parented to it. This happens in Awake, so ThisArmy is filled before other scripts' Start methods
 * run.
 */
using UnityEngine;

public class instantiateArmy : MonoBehaviour {

    private GameObject[] thisArmy;
    public GameObject prefab;
    public int numOfCombatants = 4;
    public float radius = 1.5f;

    public GameObject[] ThisArmy{get{ return thisArmy; }}
	
	void Awake () {
        thisArmy = new GameObject[numOfCombatants];
        for (int i = 0; i < numOfCombatants; i++)
        {
            // Each step is 2π/n. With 4 combatants the angles are 0, 90, 180 and 270 degrees,
            // placing units at (r,0), (0,r), (-r,0) and (0,-r) in x-z.
            float ang = i * Mathf.PI * 2 / numOfCombatants;
            Vector3 pos = new Vector3(transform.position.x + Mathf.Cos(ang) * radius, transform.position.y, transform.position.z + Mathf.Sin(ang) * radius);
            GameObject character = Instantiate(prefab, pos, transform.rotation);
            // Parenting moves the spawned units with this object.
            character.transform.parent = transform;
            thisArmy[i] = character;
        }
    }

    // Use this for initialization
    void Start () {
    }
}
