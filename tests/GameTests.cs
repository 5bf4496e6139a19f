/*
 * Drives the game through xUnit: each test sends text commands to Program.Do (spawn an enemy,
 * click a named button, wait seconds of game time, blast, give a status), then checks shown
 * objects, texts, saved user data and pooling. The constructor puts shared static state back to a
 * known start before each test. Test parallelization is off because Engine, Time and the
 * singletons are static and shared by every test. Visible and Text read the scene by object name,
 * and Enemy and Blast wrap the commands the tests use most.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gameplay;
using Gameplay.Spawners;
using Gameplay.TowerShop;
using Unit.Enemy;
using Unit.Explosion;
using Unit.Status;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // A fresh temporary directory per test keeps a userdata.json written by one test from
        // being read by the next.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // Time.timeScale and the pause flag are static and survive a previous test that paused, so
        // they are reset here.
        Time.timeScale = 1f;
        Singleton<GameData>.Instance.IsGamePaused = false;
        Level.Load();
        // One frame of 0.02 s lets the level's behaviours run Start before the test acts.
        Engine.Run(Engine.FrameTime);
    }

    static GameData Data => Singleton<GameData>.Instance;
    static UserData User => Singleton<UserData>.Instance;

    /// <summary>
    /// GameObject.Find matches only objects active in the hierarchy, so this tells whether a popup
    /// or button is shown.
    /// </summary>
    static bool Visible(string name) => GameObject.Find(name) != null;

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Takes the last active enemy in object creation order, which the tests use as the one just
    /// spawned.
    /// </summary>
    static EnemyController Enemy(int id)
    {
        Program.Do("enemy " + id);
        return Object.FindObjectsOfType<EnemyController>().Last();
    }

    /// <summary>
    /// Invariant formatting keeps a point as the decimal sign, so 0.5 is sent as "0.5" and not
    /// "0,5" under other cultures.
    /// </summary>
    static void Blast(Vector3 at, float damage, float radius) =>
        Program.Do(FormattableString.Invariant($"blast {at.x} {at.y} {damage} {radius}"));

    [Fact]
    public void PauseFreezesTheGameAndResumes()
    {
        var enemy = Enemy(0);
        Program.Do("click pause");
        var at = enemy.transform.position;
        Program.Do("wait 1");
        Assert.True(Data.IsGamePaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Visible("option-popup"));
        Assert.Equal("resume", GameObject.Find("pause").GetComponent<Image>().sprite.name);
        // With timeScale 0 each frame's deltaTime is 0, so a second of waiting leaves the enemy
        // where it was.
        Assert.Equal(at.x, enemy.transform.position.x);

        Program.Do("click pause");
        Assert.False(Data.IsGamePaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Visible("option-popup"));
        Assert.Equal("pause", GameObject.Find("pause").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void HomeAsksToQuitAndCancelHidesIt()
    {
        Program.Do("click pause");
        Program.Do("click home");
        Assert.True(Visible("quit-popup"));
        Program.Do("click quit-cancel");
        Assert.False(Visible("quit-popup"));
    }

    [Fact]
    public void RestartCancelsOrReloadsTheLevel()
    {
        Program.Do("click restart");
        Program.Do("click restart-cancel");
        Assert.False(Visible("restart-popup"));

        Enemy(0);
        Data.Gold = 5;
        Program.Do("click pause");
        Program.Do("click restart");
        // Emptied just before the accept click, so the assert below sees only the sounds that
        // click plays.
        Engine.played.Clear();
        Program.Do("click restart-accept");
        Assert.Equal(0, Data.NumberOfEnemyActive);
        Assert.Empty(Object.FindObjectsOfType<EnemyController>());
        Assert.Equal(Level.StartGold, Data.Gold);
        Assert.False(Data.IsGamePaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "confirm" }, Engine.played);
    }

    [Fact]
    public void MoreItemsShowsTheCountsReadFromUserData()
    {
        // Written before Level.Load so that the load reads these counts and the gem total of 7.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "userdata.json"),
            "{\"Gem\":7,\"UserItemData\":{\"quantityOfItem\":[4,0,2,9,1]}}");
        Level.Load();
        Program.Do("click more-items");
        Assert.Equal(7, User.Gem);
        Assert.Equal(new[] { "4", "0", "2", "9", "1" }, Enumerable.Range(0, 5).Select(i => Text("more-item-" + i + "-count")));
    }

    [Fact]
    public void ItemShopPurchaseSavesAndRefreshesEverySlot()
    {
        User.Gem = 100;
        int owned = User.UserItemData.quantityOfItem[2];
        Program.Do("click item-shop");
        // Changed after the shop opened, so "you own: 6" appears only if a purchase refreshes
        // every slot, not just the one bought.
        User.UserItemData.quantityOfItem[0] = 6;
        Program.Do("click item-2-buy");

        Assert.Equal(owned + 1, User.UserItemData.quantityOfItem[2]);
        // From 100 gems, one item 2 leaves 70, so it costs 30.
        Assert.Equal(70, User.Gem);
        Assert.Equal("you own: " + (owned + 1), Text("item-2-owned"));
        Assert.Equal("you own: 6", Text("item-0-owned"));
        // Reading the file into a new UserData checks that the purchase was saved to disk, not
        // only changed in memory.
        var saved = new UserData();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(Application.persistentDataPath, "userdata.json")), saved);
        Assert.Equal(70, saved.Gem);
        Assert.Equal(owned + 1, saved.UserItemData.quantityOfItem[2]);
    }

    [Fact]
    public void ItemShopRefusesTooFewGemsAndTheEmptySlotClearsTheDescription()
    {
        User.Gem = 49;
        int owned = User.UserItemData.quantityOfItem[4];
        Program.Do("click item-shop");
        Program.Do("click item-4-info");
        Assert.Equal("Heal: use it once in a level", Text("item-description"));
        // With 49 gems item 4 is refused: neither the gem count nor the owned count changes.
        Program.Do("click item-4-buy");
        Assert.Equal(49, User.Gem);
        Assert.Equal(owned, User.UserItemData.quantityOfItem[4]);

        // Slot 5 is past the five items, so buying or showing info there clears the description.
        Program.Do("click item-5-buy");
        Assert.Equal(string.Empty, Text("item-description"));
        Program.Do("click item-4-info");
        Program.Do("click item-5-info");
        Assert.Equal(string.Empty, Text("item-description"));
    }

    [Fact]
    public void GemShopBuyShowsTheSlotsInfo()
    {
        Program.Do("click gem-shop");
        Program.Do("click gem-1-buy");
        Assert.Equal("200 gems", Text("gem-description"));
    }

    [Fact]
    public void TowerShopShowsBuyOrUnlockedAndReloads()
    {
        User.pTowerData = new bool[8];
        // 1 * 2 + 2 - 1 evaluates to 3, so only tower 3 starts unlocked.
        User.pTowerData[1 * 2 + 2 - 1] = true;
        Program.Do("click tower-shop");
        Assert.True(Visible("tower-0-buy"));
        Assert.False(Visible("tower-3-buy"));
        Assert.True(Visible("tower-3-unlocked"));

        User.pTowerData[0] = true;
        // Reload re-reads pTowerData, which is what turns tower 0 from buy to unlocked.
        Object.FindObjectOfType<TowerShopController>().Reload();
        Assert.True(Visible("tower-0-unlocked"));

        Program.Do("click tower-2-info");
        Assert.Equal("Cannon 3-1: level 3 cannon tower", Text("tower-description"));
        // Index 8 is past the eight towers in pTowerData; like item slot 5 it clears the
        // description.
        Program.Do("click tower-8-buy");
        Assert.Equal(string.Empty, Text("tower-description"));
        Program.Do("click tower-2-info");
        Program.Do("click tower-8-info");
        Assert.Equal(string.Empty, Text("tower-description"));
    }

    [Fact]
    public void AnEnemyAtTheEndOfItsLineTakesALifeAndIsPooled()
    {
        var enemy = Enemy(0);
        // Seven seconds take the enemy to the end of its line, costing one life.
        Program.Do("wait 7");
        Assert.Equal(9, SingletonMonoBehaviour<GameplayManager>.Instance.life);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(0, Data.NumberOfEnemyActive);
        // Spawning the same id again returns the same object, so the pooled enemy is reused.
        Assert.Same(enemy, Enemy(0));
    }

    [Fact]
    public void ALethalBlastPaysTheGoldBonusAndPoolsTheEnemy()
    {
        var enemy = Enemy(0);
        // 1000 damage is lethal, and the gold rises by 5 above the level's start.
        Blast(enemy.transform.position, 1000, 0.5f);
        Assert.Equal(Level.StartGold + 5, Data.Gold);
        Assert.Equal((Level.StartGold + 5).ToString(), Text("crystal"));
        Assert.Contains("small-dead", Engine.played);
        Program.Do("wait 2");
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(0, Data.NumberOfEnemyActive);
    }

    [Fact]
    public void GemsDropAtTheDropRateAndADyingEnemyTakesNoMoreHits()
    {
        var gameplay = SingletonMonoBehaviour<GameplayManager>.Instance;
        var never = Enemy(1);
        // A drop rate of 0 never drops gems and 100 always does; enemy 1 drops 2 gems.
        never.dropRate = 0;
        never.TakeDamage(1000);
        Assert.Equal(0, gameplay.gemEarned);

        var always = Enemy(1);
        always.dropRate = 100;
        always.TakeDamage(1000);
        Assert.Equal(2, gameplay.gemEarned);
        int gold = Data.Gold;
        // A second lethal hit on the dying enemy changes neither gold nor gems.
        always.TakeDamage(1000);
        Assert.Equal(gold, Data.Gold);
        Assert.Equal(2, gameplay.gemEarned);
    }

    [Fact]
    public void AnExplosionHitsEnemiesInsideItsRadiusOnceAndIsPooled()
    {
        var inside = Enemy(2);
        var outside = Enemy(2);
        // Moved to (5, 5), far outside the 0.5 radius of the blast.
        outside.transform.position = new Vector3(5f, 5f);
        Blast(inside.transform.position, 10, 0.5f);
        var explosion = Object.FindObjectOfType<BaseExplosion>();
        Program.Do("wait 0.2");
        // 150 is full health, so 140 shows the 10 damage landed once, although the explosion
        // lasted several frames (0.2 s is 10 frames).
        Assert.Equal(140, inside.currentHealthPoint);
        Assert.Equal(150, outside.currentHealthPoint);
        Assert.False(explosion.gameObject.activeSelf);
        // The second blast gets the same explosion object back from the pool.
        Blast(new Vector3(0f, 0f), 1, 0.1f);
        Assert.Same(explosion, Object.FindObjectOfType<BaseExplosion>());
    }

    [Fact]
    public void AStatusFollowsItsHostAndIsPooledAfterItsTime()
    {
        var enemy = Enemy(2);
        Program.Do("status 0");
        var status = Object.FindObjectOfType<BaseStatus>();
        // The status is parented to the enemy's transform, so it moves with it.
        Assert.Same(enemy.transform, status.transform.parent);
        Assert.Contains(status, enemy.status);
        Program.Do("wait 3");
        Assert.False(status.gameObject.activeSelf);
        Assert.Empty(enemy.status);
    }

    [Fact]
    public void AStatusGivenAgainLastsItsFullTimeFromThen()
    {
        Enemy(2);
        Program.Do("status 1");
        var status = Object.FindObjectOfType<BaseStatus>();
        // The status is given again after 3 s. It is still active 4 s later but gone 5.1 s after
        // the renewal, so its time counts from the second give.
        Program.Do("wait 3");
        Program.Do("status 1");
        Program.Do("wait 4");
        Assert.True(status.gameObject.activeInHierarchy);
        Program.Do("wait 1.1");
        Assert.False(status.gameObject.activeSelf);
    }

    [Fact]
    public void SpawnersHandBackWhatWasPushed()
    {
        var towers = SingletonMonoBehaviour<TowerSpawner>.Instance;
        var tower = towers.GetTower(1, 2, 1);
        towers.PushTower(tower);
        Assert.Same(tower, towers.GetTower(1, 2, 1));

        var items = SingletonMonoBehaviour<ItemSpawner>.Instance;
        var item = items.GetItem(3);
        items.PushItem(item);
        Assert.Same(item, items.GetItem(3));

        Assert.Equal(22, Enemy(99).id);
    }

    [Fact]
    public void EnemiesTurnTheirWalkAnimationWithTheirHeading()
    {
        // The line runs right, up, left and down, then diagonally down-left. Sampling every 2 s
        // from 1 s in catches each leg, and the diagonal is expected to show move_left.
        Data.LinePoints = new List<List<Vector3>>
        {
            new List<Vector3> { new Vector3(0, 0), new Vector3(6, 0), new Vector3(6, 6), new Vector3(0, 6), new Vector3(0, 0), new Vector3(-6, -6) },
        };
        var enemy = Enemy(0);
        var seen = new List<string>();
        Program.Do("wait 1");
        for (int i = 0; i < 5; i++)
        {
            seen.Add(enemy.animator.state);
            Program.Do("wait 2");
        }
        Assert.Equal(new[] { "move_right", "move_up", "move_left", "move_down", "move_left" }, seen);
    }
}
