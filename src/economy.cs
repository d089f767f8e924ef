using UnityEngine;

/// <summary>
/// Economy class that handles gold and distributing units
/// </summary>
public class economy
{
    /// <summary>
    /// Gold is a double with no lower or upper bound.
    /// </summary>
    private double gold;

    /// <summary>
    /// Constructor for Economy class
    /// </summary>
    /// <param name="gold">amount of gold a faction will start with</param>
    public economy(double gold)
    {
        this.gold = gold;
    }

    /// <summary>
    /// Gold property, as an implementation of an encapsuled field
    /// </summary>
    public double Gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
        }
    }

    /// <summary>
    /// Method to add gold
    /// </summary>
    /// <param name="goldAmount">amount of gold to be added</param>
    public void addGold(double goldAmount)
    {
        gold = gold + goldAmount;
    }


    /// <summary>
    /// Method to deduct gold
    /// </summary>
    /// <param name="goldAmount">amount of gold to be deducted</param>
    public void deductGold(double goldAmount)
    {
        // There is no floor check: deducting more than the balance leaves a negative total.
        gold = gold - goldAmount;
    }


    /// <summary>
    /// Method t get the gold total
    /// </summary>
    /// <returns>gold total after any additions or deductions</returns>
    public double getGold()
    {
        // Returns the same field as the Gold property.
        return gold;
    }
}
