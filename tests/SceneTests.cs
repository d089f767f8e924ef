/*
 * Covers the skirmish, fight and menu scenes and several standalone game classes through the same
 * Play base. Each scene test class starts its scene in the constructor, then tests push commands
 * with Call and input with Do and check object state, animator states and Show's text.
 * SkirmishTests collects both armies by tag once per test so its helpers can compute expected
 * health fractions and attack power from each soldier's xp. CallTests mostly builds game classes
 * directly and calls Start only where the code under test needs scene objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SkirmishTests : Play {
    private readonly GameObject[] players, enemies;

    public SkirmishTests() {
        Start("miniGame_Skirmish");
        players = GameObject.FindGameObjectsWithTag("Player");
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
    }

    /// <summary>
    /// Level is xp / 150 rounded up, and each level adds 50 health to a base of 100; xp 200 gives
    /// level 2 and 200 health.
    /// </summary>
    private static int MaxHealth(GameObject soldier) { return 100 + 50 * Mathf.CeilToInt(soldier.GetComponent<UnitStats>().xp / 150f); }
    /// <summary>
    /// The health bar is the Health-tagged object whose transform's grandparent is the soldier, and
    /// its z scale is the fraction of health left; Single throws if a soldier has none or several.
    /// </summary>
    private static float Bar(GameObject soldier) { return GameObject.FindGameObjectsWithTag("Health").Single(h => h.transform.parent.parent == soldier.transform).transform.localScale.z; }
    private static string State(GameObject soldier) { return soldier.GetComponentInChildren<Animator>().state; }
    private int Power() { return players.Sum(p => p.GetComponent<UnitStats>().AttackPower); }

    [Fact]
    public void Job12_ArmiesStandOnACircleWithStatsFromXp() {
        Assert.Equal(4, players.Length);
        Assert.Equal(4, enemies.Length);
        // Players stand 1.5 from (-3, 0, 0) and enemies 1.5 from (3, 0, 0), checked to 3 decimal
        // places.
        Assert.All(players, p => Assert.Equal(1.5f, Vector3.Distance(p.transform.position, new Vector3(-3, 0, 0)), 3));
        Assert.All(enemies, e => Assert.Equal(1.5f, Vector3.Distance(e.transform.position, new Vector3(3, 0, 0)), 3));
        foreach (GameObject s in players.Concat(enemies)) {
            int level = Mathf.CeilToInt(s.GetComponent<UnitStats>().xp / 150f);
            // Level 3, for example, must read "lvl. 3" and give attack power 50 + 30 = 80.
            Assert.Equal("lvl. " + level, s.GetComponentInChildren<TextMesh>().text);
            Assert.Equal(50 + 10 * level, s.GetComponent<UnitStats>().AttackPower);
        }
    }

    [Fact]
    public void Job13_AttackSplitsPowerOverTheDefenders() {
        int power = Power();
        Call("Armies ArmyAttack onClick");
        // The army's summed power is split evenly over the 4 defenders with integer division; with
        // power 280 and a 150-health defender the bar is (150 - 70) / 150 ≈ 0.533.
        Assert.All(enemies, e => Assert.Equal((MaxHealth(e) - power / 4) / (float)MaxHealth(e), Bar(e), 3));
        Assert.All(enemies, e => Assert.Equal("HurtState", State(e)));
        Assert.All(players, p => Assert.Equal("AttackState", State(p)));
        foreach (UnitStats e in enemies.Select(e => e.GetComponent<UnitStats>())) {
            // Lethal damage marks every enemy as hit; after the wait they are dead, so the enemy
            // counterattack must leave all players at full health.
            e.Damage = 100000;
            e.IsHit = true;
        }
        Do("wait 3");
        Call("Armies ArmyAttack onClick");
        Call("Armies ArmyAttack onClick_Enemy");
        Assert.All(players, p => Assert.Equal(1f, Bar(p), 3));
    }

    [Fact]
    public void Job13_DeadCountOnceAndRetreatedArmiesDoNotAttack() {
        // One enemy is killed first: it must reach DyingState and lose its attack power, and the
        // next attack must split over the 3 survivors only.
        UnitStats first = enemies[0].GetComponent<UnitStats>();
        first.Damage = 100000;
        first.IsHit = true;
        Do("wait 3");
        Assert.Equal("DyingState", State(enemies[0]));
        Assert.Equal(0, first.AttackPower);
        int power = Power();
        Call("Armies ArmyAttack onClick");
        Assert.All(enemies.Skip(1), e => Assert.Equal((MaxHealth(e) - power / 3) / (float)MaxHealth(e), Bar(e), 3));
        // After retreating, a further attack must leave every bar exactly as it was.
        Call("Armies ArmyRetreat onClick");
        float[] bars = enemies.Select(Bar).ToArray();
        Call("Armies ArmyAttack onClick");
        Assert.Equal(bars, enemies.Select(Bar).ToArray());
    }

    [Fact]
    public void Job14_RetreatRunsBackAndFades() {
        // Start x of all 8 soldiers, players first, so indexes 4 to 7 belong to the enemies.
        float[] x = players.Concat(enemies).Select(s => s.transform.position.x).ToArray();
        Call("Armies ArmyRetreat onClick");
        Call("Armies ArmyRetreat onClick_Enemy");
        Do("wait 50");
        Assert.All(players, p => Assert.Equal("RunBackState", State(p)));
        // Players must have run back between 1 and 1.1 towards negative x and enemies the same
        // distance towards positive x, while every material alpha has faded into 0.6 to 0.75.
        Assert.All(players.Select((p, i) => p.transform.position.x - x[i]), moved => Assert.InRange(moved, -1.1f, -1f));
        Assert.All(enemies.Select((e, i) => e.transform.position.x - x[i + 4]), moved => Assert.InRange(moved, 1f, 1.1f));
        Assert.All(players.Concat(enemies), s => Assert.InRange(s.GetComponentInChildren<Renderer>().material.color.a, 0.6f, 0.75f));
    }

    [Fact]
    public void Job15_EnemiesFaceThePlayersArmy() {
        // Enemies stand on the positive x side, so facing the players means a forward vector close
        // to -x, and players face +x.
        Assert.All(enemies, e => Assert.True(e.GetComponentInChildren<Animator>().transform.forward.x < -0.99f));
        Assert.All(players, p => Assert.True(p.GetComponentInChildren<Animator>().transform.forward.x > 0.99f));
    }

    [Fact]
    public void Job16_AnimationPreview() {
        Animator preview = Find<Animator>("Preview");
        // Keys 1 and 2 and left and right clicks each switch the preview animator to one state.
        Do("key 1");
        Assert.Equal("RunBackState", preview.state);
        Do("key 2");
        Assert.Equal("AttackState", preview.state);
        Do("click 0 0");
        Assert.Equal("HurtState", preview.state);
        Do("rclick 0 0");
        Assert.Equal("DyingState", preview.state);
    }
}

public class FightTests : Play {
    public FightTests() { Start("fight"); }

    private static float Distance(string name) { return Vector3.Distance(GameObject.Find(name).transform.position, GameObject.Find("Player").transform.position); }

    [Fact]
    public void Job17_EnemiesChaseThePlayer() {
        // After 200 wait steps the chasers have stopped, Enemy about 2 units from the player and
        // Enemy2 about 5, and Enemy2 must not move in a further 20 steps.
        Do("wait 200");
        Assert.InRange(Distance("Enemy"), 1.9f, 2f);
        Assert.InRange(Distance("Enemy2"), 4.9f, 5f);
        Vector3 stopped = GameObject.Find("Enemy2").transform.position;
        Do("wait 20");
        Assert.Equal(stopped, GameObject.Find("Enemy2").transform.position);
    }

    [Fact]
    public void Job18_EnemyAttackEveryHalfSecondUntilThePlayerFalls() {
        PlayerHealth health = Find<PlayerHealth>("Player");
        // Each 26-step wait spans one attack interval, so exactly one hit lands: 10 normally, 15
        // with specialSkill on, 25 over the two.
        Do("wait 160");
        int before = health.currentHealth;
        Assert.InRange(before, 80, 90);
        Do("wait 26");
        Assert.Equal(before - 10, health.currentHealth);
        Find<EnemyAttack>("Enemy").specialSkill = true;
        Do("wait 26");
        Assert.Equal(before - 25, health.currentHealth);
        // The first line of Show holds the player's health as a percentage.
        Assert.Contains((before - 25) + "%", Show().Split('\n')[0]);
        Do("wait 300");
        // 300 more steps of hits must kill the player and remove its object.
        Assert.Null(GameObject.Find("Player"));
    }

    [Fact]
    public void Job19_PlayerAttackInReachWithCoolDown() {
        EnemyHealth health = Find<EnemyHealth>("Enemy");
        // The first F press is out of reach, so the enemy keeps 100; once the enemy has closed in,
        // two quick presses deal only one 10-point hit because of the cooldown.
        Do("key F");
        Assert.Equal(100, health.currentHealth);
        Do("wait 150", "key F", "key F");
        Assert.Equal(90, health.currentHealth);
        Assert.Contains("90%", Show().Split('\n')[1]);
        Do("wait 25", "key F");
        Assert.Equal(80, health.currentHealth);
        // At 10 health the next hit must destroy the enemy object.
        health.currentHealth = 10;
        Do("wait 25", "key F");
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void Job20_CameraFollowsThePlayer() {
        Do("wait 1");
        Vector3 player = GameObject.Find("Player").transform.position;
        // After one step the camera must sit 2.5 above the player.
        Assert.Equal(new Vector3(player.x, player.y + 2.5f, player.z), Camera.main.transform.position);
    }
}

public class MenuTests : Play {
    public MenuTests() { Start("menu"); }

    /// <summary>
    /// Searches every object, inactive ones included, unlike GameObject.Find; Single throws unless
    /// exactly one object has the name.
    /// </summary>
    private static GameObject Named(string name) { return Engine.Objects.Single(g => g.name == name); }

    [Fact]
    public void Job21_MenusToggle() {
        Assert.True(Named("StartMenu").activeSelf);
        Assert.False(Named("BuildMenu").activeSelf);
        // toggleMenus swaps which of the start and build menus is active, and ToggleActive flips
        // its own panel on each call.
        Call("MenuManager MenuManager toggleMenus");
        Assert.False(Named("StartMenu").activeSelf);
        Assert.True(Named("BuildMenu").activeSelf);
        Call("Panel ActiveStateToggler ToggleActive");
        Assert.False(Named("Panel").activeSelf);
        Call("Panel ActiveStateToggler ToggleActive");
        Assert.True(Named("Panel").activeSelf);
    }

    [Fact]
    public void Job22_LoadSceneByIndex() {
        // Scene index 1 must be the map scene, as its turn label shows, and the menu must be gone.
        Call("Play LoadSceneOnClick LoadByIndex 1");
        Assert.Null(GameObject.Find("StartMenu"));
        Assert.Contains("TurnText: Turn: 0", Show());
    }

    [Fact]
    public void Job23_Quit() {
        Call("Quit QuitOnClick Quit");
        Assert.True(Host.quit);
        // Starting the scene again must reset the quit flag, so both quit buttons are checked
        // separately.
        Start("menu");
        Assert.False(Host.quit);
        Call("BuildQuit ApplicationManager Quit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void Job24_FirstVerticalInputSelectsOnceUntilTheMenuIsDisabled() {
        EventSystem events = Find<EventSystem>("EventSystem");
        // The first vertical input selects the Play button; once the selection is cleared, further
        // input must select nothing until the start menu has been disabled and enabled again.
        Do("axis Vertical 1");
        Assert.Contains("selected: Play", Show());
        events.SetSelectedGameObject(null);
        Do("axis Vertical -1");
        Assert.Null(events.currentSelectedGameObject);
        Call("MenuManager MenuManager toggleMenus");
        Named("StartMenu").SetActive(true);
        Do("axis Vertical 1");
        Assert.Equal(Named("Play"), events.currentSelectedGameObject);
    }

    [Fact]
    public void Job25_MusicPlaysThroughSceneLoads() {
        // The music must keep playing across the scene load, and the main camera carries the audio
        // listener.
        Assert.True(Find<AudioSource>("Music").isPlaying);
        Assert.NotNull(Camera.main.GetComponent<AudioListener>());
        Call("Play LoadSceneOnClick LoadByIndex 1");
        Assert.True(Find<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void Job26_ChangeColour() {
        // SetRed and SetBlue change only their own channel of an otherwise white colour; a click
        // must then pick a different colour while alpha stays 1.
        Call("Cube ChangeColor SetRed 0.25");
        Call("Light ChangeColor SetBlue 0.5");
        Assert.Equal(new Color(0.25f, 1, 1, 1), Find<Renderer>("Cube").material.color);
        Assert.Equal(new Color(1, 1, 0.5f, 1), Find<Light>("Light").color);
        Call("Cube ChangeColor OnPointerClick");
        Assert.NotEqual(new Color(0.25f, 1, 1, 1), Find<Renderer>("Cube").material.color);
        Assert.Equal(1, Find<Renderer>("Cube").material.color.a);
    }
}

public class CallTests : Play {
    [Fact]
    public void Job27_Regions() {
        // The first region's tiles: (1, 1) added, (2, 2) and (3, 3) added then (2, 2) removed, and
        // (4, 4) added through the manager, kept in that order.
        Region first = new Region(new Vector2(5, 5)), second = new Region(new Vector2(9, 9));
        first.addTileToRegion(new Vector2(1, 1));
        first.addTilesToRegion(new List<Vector2> { new Vector2(2, 2), new Vector2(3, 3) });
        first.removeTileFromRegion(new Vector2(2, 2));
        second.addTileToRegion(new Vector2(5, 5));
        RegionManager regions = new RegionManager();
        regions.addNewRegion(second);
        regions.addNewRegion(first);
        regions.updateRegion(first, new Vector2(4, 4));
        Assert.Equal(new[] { new Vector2(1, 1), new Vector2(3, 3), new Vector2(4, 4) }, first.getRegionTiles());
        Assert.Same(first, regions.getRegionAtVector(new Vector2(3, 3)));
        Assert.Null(regions.getRegionAtVector(new Vector2(2, 2)));
        // Tile (5, 5) belongs to the second region, yet the castle lookup must return the first,
        // whose castle is at (5, 5), so lookups by castle and by tile are separate.
        Assert.Same(first, regions.getRegionOfCastle(new Vector2(5, 5)));
        Assert.Null(regions.getRegionOfCastle(new Vector2(1, 1)));
    }

    [Fact]
    public void Job28_Economy() {
        economy gold = new economy(10);
        gold.addGold(5);
        // 10 + 5 - 20 leaves -5, so deducting more than the balance is allowed.
        gold.deductGold(20);
        Assert.Equal(-5, gold.getGold());
    }

    [Fact]
    public void Job29_UnitManagerPlacesItsUnit() {
        Start("map");
        new UnitManager().addUnit(new Vector2(3, 4));
        // Exactly one sprite object must stand at (3, 4) with depth -1.
        Assert.Single(Engine.Objects, g => g.GetComponent<SpriteRenderer>() != null && g.transform.position.Equals(new Vector3(3, 4, -1)));
    }

    [Fact]
    public void Job30_DiamondSquarePrintsTheHeightMap() {
        // A size of 2 gives 2^2 + 1 = 5 points per side, so toString must print 5 rows of 5
        // values, each row ending with ", ".
        diamondSquare map = new diamondSquare(2, 0);
        map.generateMap();
        // Console output is captured in a StringWriter, and the original writer is put back before
        // asserting so later output goes to the real console again.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        map.toString();
        Console.SetOut(console);
        string[] rows = printed.ToString().Split('\n').Where(l => l.EndsWith(", ")).ToArray();
        Assert.Equal(5, rows.Length);
        Assert.All(rows, r => Assert.Equal(5, r.Split(", ", StringSplitOptions.RemoveEmptyEntries).Length));
    }
}
