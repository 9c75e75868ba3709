/*
 * Plays the first level through the engine's test hooks: clicks on world points, waits of game
 * time, presses of named buttons and single frames. After each step it checks the hero, the foes,
 * the board, the pathfinder and the UI, finding scene objects by name and reading the singletons'
 * state. Each test begins with Load(1), and waits add up, so each check sees the state at the
 * total time since the last click or press. The helpers look up the hero, the board and the foe
 * nearest the origin afresh on every call.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    /// <summary>
    /// The property searches on every read, so it returns the Player of whatever level is loaded at
    /// that moment.
    /// </summary>
    static Player Hero { get { return Object.FindObjectOfType<Player>(); } }
    static TileBoard Board { get { return Object.FindObjectOfType<TileBoard>(); } }

    /// <summary>
    /// Orders foes by x + y, so a foe at (1, 2) comes before one at (2, 2); ties keep the
    /// FindObjectsOfType order, and First throws when no foe exists.
    /// </summary>
    static Enemy NearestFoe()
    {
        return Object.FindObjectsOfType<Enemy>().OrderBy(e => e.transform.position.x + e.transform.position.y).First();
    }

    static bool Walkable(float x, float y)
    {
        return Board.NodeFromWorldPoint(new Vector2(x, y)).walkable;
    }

    [Fact]
    public void AClickShowsTheHighlightAndWalksTheHeroThereForOneEnergyATile()
    {
        Load(1);
        Assert.True(Walkable(1, 0) && Walkable(2, 0));
        // The pathfinding test below finds no path to (-1, 0), so this click must leave the hero
        // at the origin.
        Engine.Click(-1, 0);
        Engine.Wait(1);
        Assert.Equal(new Vector3(0, 0, 0), Hero.transform.position);

        Engine.Click(2, 0);
        // After 0.1 s the highlight's clone marks the clicked tile; by 0.3 s it is hidden again
        // while the hero is still walking.
        Engine.Wait(0.1f);
        Assert.Equal(new Vector3(2, 0, 0), GameObject.Find("TileSelected(Clone)").transform.position);
        Engine.Wait(0.2f);
        Assert.False(IsShown("TileSelected(Clone)"));
        Engine.Wait(1);
        Assert.Equal(new Vector3(2, 0, 0), Hero.transform.position);
        // Two tiles at one energy each gives 60 - 2 = 58, and the bar's fill follows as 58 / 60.
        Assert.Equal(58, Hero.stats.energy);
        Assert.Equal("58 / 60", TextOf("EnergyText"));
        Assert.Equal(58f / 60, Find<Image>("EnergyFill").fillAmount);
        Assert.Equal(2, GameObject.Find("Main Camera").transform.position.x);

        Engine.Click(1, 0);
        Engine.Wait(0.1f);
        // Clicking back to the left must flip the hero by a negative x scale.
        Assert.True(Hero.transform.localScale.x < 0);
    }

    [Fact]
    public void AFightGoesBothWaysAndTheSlainFoeGivesGoldFreesItsTileAndGoes()
    {
        Load(1);
        Enemy foe = NearestFoe();
        Vector3 tile = foe.transform.position;
        // Clicking a foe's tile starts a fight rather than a walk onto it; the hero stops half a
        // tile left of the foe and half a tile above it.
        Engine.Click(tile.x, tile.y);
        Engine.Wait(2);
        Assert.True(IsShown("EnemyBar"));
        Assert.Equal(tile + new Vector3(-0.5f, 0.5f, 0), Hero.transform.position);
        // After 4.5 s in all the fight must be over, with the foe dead and the hero hurt.
        Engine.Wait(2.5f);

        Assert.False(foe.IsLife());
        Assert.True(Hero.stats.life < Hero.stats.maxLife);
        Assert.Equal(Hero.stats.life + " / 200", TextOf("LifeText"));
        Assert.False(IsShown("EnemyBar"));
        Assert.True(Walkable(tile.x, tile.y));
        // A slain foe adds 5 to 7 gold, read back from the Gold text.
        Assert.InRange(int.Parse(TextOf("Gold")), 5, 7);
        // Substring(1) drops the leading x of texts such as x1; a potion is counted only when the
        // foe's drop showed a sprite.
        int potions = int.Parse(TextOf("HealthPotions").Substring(1)) + int.Parse(TextOf("EnergyPotions").Substring(1));
        Assert.Equal(foe.GetComponent<DropItem>().spriteRenderer.sprite != null ? 1 : 0, potions);
        Assert.False(Singleton<PlayLevelManager>.Instance.IsCombat());
        // The slain foe's object is turned off 1.8 s later.
        Engine.Wait(1.8f);
        Assert.False(foe.gameObject.activeSelf);
    }

    [Fact]
    public void PotionsCountDropsAndHealOrRestoreEnergyUpToTheMaximum()
    {
        Load(1);
        DropItem drop = NearestFoe().GetComponent<DropItem>();
        // A range of 100 must make Drop give a health potion, shown as x1.
        drop.rangeItemPotionHealth = 100;
        drop.Drop();
        Assert.Equal("x1", TextOf("HealthPotions"));
        Hero.stats.life = 10;
        Engine.Press("DrinkHealth");
        // From 10 life, one potion gives 160, which is 150 healed; a second press with x0 left
        // changes nothing.
        Assert.Equal(160, Hero.stats.life);
        Assert.Equal("x0", TextOf("HealthPotions"));
        Assert.True(Find<AudioSource>("PotionPanel").isPlaying);
        Engine.Press("DrinkHealth");
        Assert.Equal(160, Hero.stats.life);

        // A range of -1 must rule out a health potion, so this drop gives an energy one.
        drop.rangeItemPotionHealth = -1;
        drop.rangeItemPotionEnergy = 100;
        drop.Drop();
        Hero.stats.energy = 30;
        Engine.Press("DrinkEnergy");
        // 30 energy plus a potion ends at the maximum of 60.
        Assert.Equal(60, Hero.stats.energy);
        Assert.Equal("60 / 60", TextOf("EnergyText"));
    }

    [Fact]
    public void StatusUpgradesCostGoldRaiseTheLevelAndTheSpeedButtonStopsAtTheCap()
    {
        Load(1);
        // While a combat is prepared, Status must not open its panel.
        Singleton<PlayLevelManager>.Instance.PrepareCombat(NearestFoe().transform);
        Engine.Press("Status");
        Assert.False(IsShown("StatusPanel"));
        Singleton<PlayLevelManager>.Instance.FinishCombat();

        Engine.Press("Status");
        Assert.False(IsShown("PotionPanel"));
        // The starting gold cannot buy a damage upgrade, so pressing the button leaves damage at
        // 30.
        Assert.False(Find<Button>("UpDamage").interactable);
        Engine.Press("UpDamage");
        Assert.Equal(30, Hero.stats.damageAttack);
        Engine.Press("CloseStatus");
        Assert.False(IsShown("StatusPanel"));

        // With 100 more gold, one upgrade leaves 75 gold, raises damage by 5 and the level to 2,
        // and shows the next price of 60.
        Singleton<PlayerInfoManager>.Instance.AddGold(100);
        Engine.Press("Status");
        Engine.Press("UpDamage");
        Assert.Equal(35, Hero.stats.damageAttack);
        Assert.Equal("75", TextOf("Gold"));
        Assert.Equal("2", TextOf("Level"));
        Assert.Equal("2", TextOf("LevelButton"));
        Assert.Equal("60", TextOf("Price"));
        Assert.True(Find<Button>("UpLife").interactable);
        Engine.Press("UpLife");
        Assert.Equal("200 / 250", TextOf("LifeText"));
        // 75 - 60 leaves 15 gold, too little for a speed upgrade.
        Assert.Equal("15", TextOf("Gold"));
        Assert.False(Find<Button>("UpSpeed").interactable);

        Singleton<PlayerInfoManager>.Instance.AddGold(1000);
        Engine.Press("CloseStatus");
        Engine.Press("Status");
        // Two speed upgrades reach a 0.5 s delay, shown as 15; the speed button is then disabled
        // at its cap while dodge stays available.
        Engine.Press("UpSpeed");
        Engine.Press("UpSpeed");
        Assert.Equal(0.5f, Hero.stats.delayAttack);
        Assert.Equal("15", TextOf("SpeedAttack"));
        Assert.False(Find<Button>("UpSpeed").interactable);
        Assert.True(Find<Button>("UpDodge").interactable);
    }

    [Fact]
    public void TheExitLeadsToTheNextLevelWhichGrowsTheRoomAndStrengthensFoes()
    {
        Load(1);
        // Walking to (5, 5) within 4 s must open the next-level panel.
        Engine.Click(5, 5);
        Engine.Wait(4);
        Assert.Equal(new Vector3(5, 5, 0), Hero.transform.position);
        Assert.True(IsShown("NextLevelPanel"));
        Engine.Press("NextLevel");
        Assert.False(IsShown("NextLevelPanel"));
        // Moving on stores the highest level reached in player prefs and puts the hero back at the
        // origin, with 3 foes on the board.
        Assert.Equal(2, PlayerPrefs.GetInt(Constant.MAXLEVEL));
        Assert.Equal(new Vector3(0, 0, 0), Hero.transform.position);
        Assert.Equal(3, Object.FindObjectsOfType<Enemy>().Length);

        LevelLoaderManager levels = Singleton<LevelLoaderManager>.Instance;
        // Each pass through ShowPanel and NextLevel advances one level; the exit moves to (6, 6)
        // by level 5 and to (10, 10) by level 25.
        while (levels.GetCurrentLevel() < 25)
        {
            Singleton<PlayLevelManager>.Instance.ShowPanel();
            Engine.Press("NextLevel");
            if (levels.GetCurrentLevel() == 5)
            {
                Assert.Equal(new Vector3(6, 6, 0), GameObject.FindGameObjectWithTag("PathExit").transform.position);
            }
        }
        Assert.Equal(new Vector3(10, 10, 0), GameObject.FindGameObjectWithTag("PathExit").transform.position);
        Assert.All(Object.FindObjectsOfType<Enemy>(), e => Assert.Equal(100, e.stats.maxLife));
        // Shuffling with the same seed, 3, must give the same order twice.
        Assert.Equal(Utility.ShuffleArray(Enumerable.Range(0, 20).ToArray(), 3), Utility.ShuffleArray(Enumerable.Range(0, 20).ToArray(), 3));
    }

    [Fact]
    public void NoEnergyOrNoLifeEndsTheGameAndTheGameOverPanelPlaysAgainOrQuits()
    {
        Load(1);
        // 2 energy pays for the two tiles, and the game must end between 0.6 s and 1.4 s after the
        // click, once the energy is spent.
        Hero.stats.energy = 2;
        Engine.Click(2, 0);
        Engine.Wait(0.6f);
        Assert.False(IsShown("GameOverPanel"));
        Engine.Wait(0.8f);
        Assert.True(IsShown("GameOverPanel"));
        Engine.Press("PlayAgain");
        Assert.Equal(60, Hero.stats.energy);
        Assert.False(IsShown("GameOverPanel"));

        // With 1 life and no dodge, the foe's first hit ends the game.
        Hero.stats.life = 1;
        Hero.stats.dodge = 0;
        Vector3 tile = NearestFoe().transform.position;
        Engine.Click(tile.x, tile.y);
        Engine.Wait(5);
        Assert.True(IsShown("GameOverPanel"));
        Engine.Press("Quit");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void PathsGoRoundFoesMayEndOnOneAndAnswerOnALaterFrame()
    {
        Load(1);
        foreach (Node node in Board.grid)
        {
            // Blocks x = 1 for y from 0 to 2, and every cell where x + y = 9, a diagonal lying
            // between the origin and (5, 5).
            node.walkable = !(node.gridX == 1 && node.gridY < 3) && !(node.gridX + node.gridY == 9);
        }
        Vector2[] path = null;
        bool found = false;
        // Each request clears path, checks that the callback has not run by the time RequestPath
        // returns, then runs one frame to get the answer.
        System.Action<Vector2, Vector2> request = (from, to) =>
        {
            path = null;
            PathRequestManager.RequestPath(from, to, (p, ok) => { path = p; found = ok; });
            Assert.Null(path);
            Engine.Frame();
        };

        request(Vector2.zero, new Vector2(2, 0));
        Assert.True(found);
        // The wall at x = 1 forces the route up to y = 3 and back down again; the start tile is
        // not listed.
        Assert.Equal("0,1 0,2 0,3 1,3 2,3 2,2 2,1 2,0", string.Join(" ", path.Select(p => p.x + "," + p.y)));
        request(Vector2.zero, new Vector2(1, 1));
        // (1, 1) is a blocked tile, yet the path may still end on it, as it would on a foe.
        Assert.Equal("0,1 1,1", string.Join(" ", path.Select(p => p.x + "," + p.y)));
        // (-1, 0) lies off the board and (5, 5) is cut off by the diagonal, so both answer false
        // with an empty path.
        request(Vector2.zero, new Vector2(-1, 0));
        Assert.False(found);
        Assert.Empty(path);
        request(Vector2.zero, new Vector2(5, 5));
        Assert.False(found);
        Assert.Empty(path);
    }
}
