/*
 * Holds the turn counter and the player's gold, and keeps both UI texts in sync with them.
 * nextTurn runs the unit steps in order (move, reset movement, castle check). It then pays 5 gold
 * per mine, read from WorldController.Instance, and advances the turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public Player player;

    public UnitController unitCtrl;

    private WorldController wc;

    private GameObject gameController;

    private int turnNo;
    private int gold = 10;

    public Text turnText;
    public Text goldText;

    // Use this for initialization
    void Start () {
        gameController = GameObject.Find("GameController");
        // wc is used only by regenMap; nextTurn reads the shared WorldController.Instance instead.
        wc = new WorldController(gameController, 6);
        turnText.text = "Turn: " + turnNo;
        goldText.text = "Gold: " + gold;
        player = new Player();
    }
	
    public void regenMap()
    {
        wc.regenerate(6);
    }

	public void nextTurn () {
        
        Debug.Log("DO NEXT TURN");
        unitCtrl.moveUnits();
        unitCtrl.resetMovement();
        unitCtrl.isUnitAtCastle();
        // This local shadows the field, which is why the text below uses this.gold. Three mines
        // add 15 gold.
        int gold = WorldController.Instance.getNoOfMines() * 5;
        addGold(gold);
        turnNo += 1;
        turnText.text = "Turn: " + turnNo;
        goldText.text = "Gold: " + this.gold;
    }

    public void addGold(int amount)
    {
        gold += amount;
        goldText.text = "Gold: " + gold;
    }

    public void buildMine()
    {
        // Deducts 10 without checking the balance; MouseController checks for at least 10 gold
        // before calling.
        gold -= 10;
        goldText.text = "Gold: " + gold;
    }

    public int getGold()
    {
        return gold;
    }
}
