/*
 * Keeps one faction's turn count, gold and mine count. nextTurn runs UnitController steps in order
 * and then pays 5 gold per mine. addUnits and addMine act only on turns divisible by 5, and
 * addMine spends 10 gold to place a mine at a random spot away from the map edges.
 */
using UnityEngine;
using System;

public class faction : MonoBehaviour
{
    private GameObject gc;
    private int noOfMines;
    private Vector2 startPoint;
    private int width;

    public UnitController unitCtrl;

    private WorldController worldController;

    private int turnNo;

    private int unitIndex = 5;

    private int gold = 10;


    // Use this for initialization
    void Start()
    {
        // The world width bounds both the x and the y range used in addMine.
        width = WorldController.Instance.world.getWorldWidth();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void nextTurn()
    {
        
        Debug.Log("DO NEXT TURN");
        unitCtrl.moveUnits();
        unitCtrl.resetMovement();
        unitCtrl.meetEnemy();
        unitCtrl.AddjustCurrentHealth(0);
        // This local shadows the field, so addGold still adds to the faction's total. With no
        // mines the income is 0.
        int gold = noOfMines * 5;
        addGold(gold);
        turnNo += 1;
    }

    public void addUnits()
    {
        // Turn 0 is divisible by 5, so a call before any turn has passed also raises unitIndex.
        if (turnNo % 5 == 0)
        {
            unitIndex++;
        }

    }


    public void addMine()
    {

        int i = gold;
        if (turnNo % 5 == 0)
        {
            int actualGold = i;
            i = gold;
            if (actualGold > i && gold % noOfMines < 100.0f && gold > 10)
            {
                gold -= 10;
                // The integer Range excludes its maximum: width 50 gives coordinates 5 to 44,
                // keeping mines 5 tiles from the edges.
                worldController.instantiateMine(UnityEngine.Random.Range(5, width - 5), UnityEngine.Random.Range(5, width - 5));
                noOfMines += 1;
            }
        }
    }

    public void addGold(int amount)
    {
        gold += amount;
    }
}
