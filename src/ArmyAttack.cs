/*
 * Resolves one-shot volleys between the two armies and keeps count of each side's dead. Start
 * collects every object tagged Player or Enemy once. onClick and onClick_Enemy send one side's
 * combined attack power to the other through attack. Damage is not applied here: attack only
 * queues it on each defender's UnitStats, which subtracts it in its own Update. This Update then
 * finds units whose stats report zero health and plays their death.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmyAttack : MonoBehaviour {

    /// <summary>
    /// Filled only in Start, so units spawned or destroyed later are not seen by these lists.
    /// </summary>
    private List<GameObject> myUnits;
    private List<GameObject> opposingUnits;

    private int totalAttackPower;
    private int individualDamage;

    /// <summary>
    /// Incremented when Update handles a newly dead unit; attack subtracts them from the army size
    /// to get the number of living defenders.
    /// </summary>
    private int myNumOfDead;
    private int opNumOfDead;
    

    // Use this for initialization
    void Start () {
        //Get army of player
        myUnits = new List<GameObject>(GameObject.FindGameObjectsWithTag("Player"));

        //Get army of enemy
        opposingUnits = new List<GameObject>(GameObject.FindGameObjectsWithTag("Enemy"));
    }
	
	// Update is called once per frame
	void Update () {
        foreach (GameObject character in opposingUnits)
        {
            UnitAnimController animCtrl = character.GetComponentInChildren<UnitAnimController>();
            UnitStats stats = character.GetComponentInChildren<UnitStats>();
            // Testing IsDead first keeps a unit that has already played its death from being
            // handled again; checkDeath also zeroes that unit's attack power.
            if (!animCtrl.IsDead && stats.checkDeath())
            {
                animCtrl.died();
                opNumOfDead++;
            }
        }
        foreach (GameObject character in myUnits)
        {
            UnitAnimController animCtrl = character.GetComponentInChildren<UnitAnimController>();
            UnitStats stats = character.GetComponentInChildren<UnitStats>();
            if (!animCtrl.IsDead && stats.checkDeath())
            {
                animCtrl.died();
                myNumOfDead++;
            }
        }
    }

    public void onClick()
    {
        // The first unit's Retreated flag decides for the whole army; once it is set, this side
        // can no longer attack. An empty list throws on the index.
        if (!myUnits[0].GetComponentInChildren<UnitAnimController>().Retreated)
        {
            attack(myUnits, opposingUnits);
        }
    }

    public void onClick_Enemy()
    {
        if (!opposingUnits[0].GetComponentInChildren<UnitAnimController>().Retreated)
        {
            attack(opposingUnits, myUnits);
        }
    }

    

    /// <summary>
    /// Both armies receive the same damage share per unit. Comparing defendingArmy with myUnits by
    /// reference picks which dead counter applies.
    /// </summary>
    public void attack(List<GameObject> attackingArmy, List<GameObject> defendingArmy)
    {
        foreach (GameObject character in attackingArmy)
        {
            UnitAnimController animCtrl = character.GetComponentInChildren<UnitAnimController>();
            UnitStats stats = character.GetComponentInChildren<UnitStats>();
            // Dead attackers add nothing, because checkDeath has already zeroed their power.
            totalAttackPower += stats.AttackPower;
            animCtrl.attack();
        }

        Debug.Log("Total Attack Power: " + totalAttackPower);
        int defendingNumOfDead = (defendingArmy == myUnits) ? myNumOfDead : opNumOfDead;
        // Damage is split over living defenders with integer division: 240 power against 4
        // defenders with 1 dead gives 80 each; with none left alive it is not split.
        individualDamage = totalAttackPower / Mathf.Max(1, defendingArmy.Count - defendingNumOfDead);
        Debug.Log("Individual Damage Taken: " + individualDamage);

        foreach (GameObject character in defendingArmy)
        {
            UnitAnimController animCtrl = character.GetComponentInChildren<UnitAnimController>();
            UnitStats stats = character.GetComponentInChildren<UnitStats>();
            animCtrl.getHit();
            // Queued only; UnitStats subtracts it on its next Update once it sees IsHit.
            stats.Damage = individualDamage;
            stats.IsHit = true;
        }

        //Reset variables to 0
        totalAttackPower = 0;
        // Both fields are reset because totalAttackPower accumulates with += and would otherwise
        // carry into the next volley.
        individualDamage = 0;
    }
}
