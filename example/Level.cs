/*
 * Registers a builder for every enemy, tower, item, status and explosion prefab under its
 * Constant.PrefabPath path, then registers BuildScene under the scene name and loads it.
 * BuildScene assembles the whole level under one root object: managers, spawners, sound sources,
 * popups, three shops and the enemy lines. Its small helpers (Child, Add, Label, Button, Popup,
 * Shop, Line) each create a named child object, and Program finds UI objects by these names.
 * Prefabs have to be registered before the scene loads, because BuildScene pulls item and tower
 * prefabs back through Resources.Load. The static popups list is shared with Program, which
 * reports the open popups.
 */
using System.Collections.Generic;
using Gameplay;
using Gameplay.Spawners;
using Gameplay.TowerShop;
using Gameplay.UI.Option;
using Gameplay.UI.RestartPopup;
using Unit.Enemy;
using Unit.Explosion;
using Unit.Item;
using Unit.Status;
using Unit.Tower;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds what the level's Unity scene and prefabs would hold, registers them and loads the scene.
/// </summary>
public static class Level
{
    /// <summary>
    /// Used both as the scene's registered name and as the name of the scene's root object.
    /// </summary>
    public const string Name = "Gameplay";
    public const int StartGold = 100;
    /// <summary>
    /// Indexed by tower id, so the tower loop in Load runs over exactly these four ids.
    /// </summary>
    static readonly string[] towerNames = { "Archer", "Cannon", "Frost", "Mage" };
    /// <summary>
    /// Indexed by item id 0 to 4, matching the item loop in Load and the five item entries built in
    /// BuildScene.
    /// </summary>
    static readonly string[] itemNames = { "Bomb", "Freeze", "Gold Rush", "Meteor", "Heal" };

    /// <summary>The scene's popups, for the host to show which are open.</summary>
    public static readonly List<BasePopup> popups = new List<BasePopup>();

    public static void Load()
    {
        // Enemy ids are the numbers in the prefab path; the arguments after the name are size,
        // speed, total health, gold bonus, gem drop and drop rate.
        Enemy(0, "Small", EnemyController.EnemySize.Small, 3f, 30f, 5, 1, 20);
        Enemy(1, "Normal", EnemyController.EnemySize.Normal, 2f, 60f, 10, 2, 30);
        Enemy(2, "Large", EnemyController.EnemySize.Large, 1.5f, 150f, 20, 3, 50);
        Enemy(22, "Boss", EnemyController.EnemySize.Boss, 1f, 1000f, 100, 10, 100);
        // Registers 4 ids × 3 levels × 3 branches, which is 36 tower prefabs.
        for (int id = 0; id < 4; id++)
        {
            for (int level = 0; level < 3; level++)
            {
                for (int branch = 0; branch < 3; branch++)
                {
                    Tower(id, level, branch);
                }
            }
        }
        for (int id = 0; id < 5; id++)
        {
            Item(id);
        }
        Status(0, "Slow", 3f);
        Status(1, "Burn", 5f);
        // Only explosion id 0 gets a prefab.
        Engine.Prefab(Constant.PrefabPath.Explosion(0), go =>
        {
            go.name = "explosion";
            var explosion = go.AddComponent<BaseExplosion>();
            explosion.circleCollider = go.AddComponent<CircleCollider2D>();
            explosion.myAnimator = go.AddComponent<Animator>();
            go.AddComponent<AudioSource>();
        });
        // BuildScene is handed over here rather than called, so the engine builds the scene when
        // it loads it.
        Engine.Scene(Name, BuildScene);
        SceneManager.LoadScene(Name);
    }

    /// <summary>
    /// Each enemy gets its own health bar and gem text children; the gem text is named after the
    /// enemy (for example "Small-gem"), so every enemy's text is listed under its own name.
    /// </summary>
    static void Enemy(int id, string name, EnemyController.EnemySize size, float speed, float health, int gold, int gem, int dropRate)
    {
        Engine.Prefab(Constant.PrefabPath.Enemy(id), go =>
        {
            go.name = name;
            go.layer = 10;
            go.AddComponent<CircleCollider2D>().radius = 0.3f;
            var enemy = go.AddComponent<EnemyController>();
            enemy.id = id;
            enemy.myName = name;
            enemy.enemySize = size;
            enemy.originSpeed = speed;
            enemy.totalHealthPoint = health;
            enemy.goldBonus = gold;
            enemy.gemDrop = gem;
            enemy.dropRate = dropRate;
            enemy.myRenderer = go.AddComponent<SpriteRenderer>();
            enemy.animator = go.AddComponent<Animator>();
            enemy.effectPoint = Child(go, "effect").transform;
            enemy.effectPoint.position = new Vector3(0f, 0.5f);
            enemy.healthBar = Add<Image>(go, "health");
            enemy.gemText = Add<Text>(go, name + "-gem");
            enemy.textAnim = enemy.gemText.gameObject.AddComponent<Animator>();
        });
    }

    static void Tower(int id, int level, int branch)
    {
        Engine.Prefab(Constant.PrefabPath.Tower(id, level, branch), go =>
        {
            var tower = go.AddComponent<BaseTower>();
            tower.id = id;
            tower.level = level;
            tower.branch = branch;
            // Level is shown one-based, and branch 0 adds no suffix: id 1, level 2, branch 1 gives
            // "Cannon 3-1", and id 0, level 0, branch 0 gives "Archer 1".
            tower.myName = towerNames[id] + " " + (level + 1) + (branch > 0 ? "-" + branch : "");
            go.name = tower.myName;
            tower.description = tower.myName + ": level " + (level + 1) + " " + towerNames[id].ToLower() + " tower";
            tower.icon = new[] { Sprite(tower.myName) };
        });
    }

    static void Item(int id)
    {
        Engine.Prefab(Constant.PrefabPath.Item(id), go =>
        {
            var item = go.AddComponent<BaseItem>();
            item.id = id;
            item.myName = go.name = itemNames[id];
            item.description = itemNames[id] + ": use it once in a level";
            // Price rises by 10 per id: Bomb costs 10 and Heal costs 50.
            item.price = 10 * (id + 1);
            item.normalSprite = Sprite(item.myName);
            // The selected picture is a second sprite named after the item with " selected" added.
            item.selectedSprite = Sprite(item.myName + " selected");
        });
    }

    static void Status(int id, string name, float time)
    {
        Engine.Prefab(Constant.PrefabPath.Status(id), go =>
        {
            go.name = name;
            var status = go.AddComponent<BaseStatus>();
            status.id = id;
            status.timeOfEffect = time;
        });
    }

    static void BuildScene()
    {
        // Clears the popups of any earlier build, so a replay, which loads the scene again, does
        // not list stale popups.
        popups.Clear();
        var scene = new GameObject(Name);
        // The root stays inactive while it is filled, because several Awake and OnEnable methods
        // read fields set here: GameplayManager reads gold, lines and the crystal label, and
        // UISoundManager subscribes the audio sources.
        scene.SetActive(false);
        var ui = Add<UIManager>(scene, "ui");
        ui.crystal = Label(scene, "crystal");
        var sound = Add<UISoundManager>(scene, "sound");
        // The sound sources are children of the sound object; UISoundManager plays them through
        // its fields.
        sound.click = Add<AudioSource>(sound.gameObject, "click");
        sound.confirm = Add<AudioSource>(sound.gameObject, "confirm");
        sound.smallDead = Add<AudioSource>(sound.gameObject, "small-dead");
        sound.normalDead = Add<AudioSource>(sound.gameObject, "normal-dead");
        sound.largeDead = Add<AudioSource>(sound.gameObject, "large-dead");
        sound.bossDead = Add<AudioSource>(sound.gameObject, "boss-dead");
        Add<UserDataManager>(scene, "user-data");
        Add<EnemySpawner>(scene, "enemies");
        Add<TowerSpawner>(scene, "towers");
        Add<ItemSpawner>(scene, "items");
        Add<StatusSpawner>(scene, "statuses");
        Add<ExplosionSpawner>(scene, "explosions");
        var end = Add<EndGameBoard>(scene, "end-board");

        var pause = Button(scene, "pause").AddComponent<ButtonPauseController>();
        pause.spritePause = Sprite("pause");
        pause.spriteResume = Sprite("resume");
        // The Image starts with the pause sprite; Program's show command prints the name of this
        // sprite.
        pause.gameObject.AddComponent<Image>().sprite = pause.spritePause;
        Button(scene, "more-items").AddComponent<ButtonMoreItemController>();

        // Popup appends "-popup", so the popup never shares its name with the button that opens
        // it, such as "more-items".
        ui.optionPopup = Popup<OptionController>(scene, "option");
        ui.optionPopup.pauseButton = pause;
        Button(ui.optionPopup.gameObject, "home").AddComponent<ButtonHomeController>();
        ui.quitPopup = Popup<QuitPopupController>(scene, "quit");
        // The quit and restart popups use different cancel controllers (one is named in full);
        // each is given the end board.
        Button(ui.quitPopup.gameObject, "quit-cancel").AddComponent<Gameplay.UI.QuitPopup.ButtonCancelController>().end = end;
        ui.restartPopup = Popup<RestartPopupController>(scene, "restart");
        Button(ui.restartPopup.gameObject, "restart-accept").AddComponent<ButtonAcceptController>().end = end;
        Button(ui.restartPopup.gameObject, "restart-cancel").AddComponent<ButtonCancelController>().end = end;
        // A plain button whose only listener opens the restart popup.
        Button(scene, "restart", ui.restartPopup.Show);

        ui.moreItemPopup = Popup<MoreItemPopupController>(scene, "more-items");
        for (int i = 0; i < 5; i++)
        {
            var itemButton = Add<ItemButton>(ui.moreItemPopup.gameObject, "more-item-" + i);
            // Loaded from the item prefab registered by Load under the same path.
            itemButton.item = LoadItem(i);
            itemButton.image = itemButton.gameObject.AddComponent<Image>();
            itemButton.quantity = Label(itemButton.gameObject, "more-item-" + i + "-count");
            ui.moreItemPopup.itemBtn[i] = itemButton;
        }

        var itemShop = Shop<Gameplay.ItemShop.ItemShopPopupController>(scene, "item-shop");
        itemShop.itemDescription = Label(itemShop.gameObject, "item-description");
        itemShop.items = new Gameplay.ItemShop.ItemSlot[6];
        for (int i = 0; i < 6; i++)
        {
            var slot = itemShop.items[i] = Add<Gameplay.ItemShop.ItemSlot>(itemShop.gameObject, "item-" + i);
            slot.myManager = itemShop;
            // There are six slots but only five items, so slot 5 has no item.
            slot.myItem = i < 5 ? LoadItem(i) : null;
            slot.itemName = Label(slot.gameObject, "item-" + i + "-name");
            slot.itemImage = slot.gameObject.AddComponent<Image>();
            slot.currentQuantity = Label(slot.gameObject, "item-" + i + "-owned");
            slot.priceText = Label(slot.gameObject, "item-" + i + "-price");
            Button(slot.gameObject, "item-" + i + "-info", slot.ShowItemInfo);
            Button(slot.gameObject, "item-" + i + "-buy", slot.Buy);
        }

        var gemShop = Shop<Gameplay.GemShop.GemShopPopupController>(scene, "gem-shop");
        var gemDescription = Label(gemShop.gameObject, "gem-description");
        for (int i = 0; i < 2; i++)
        {
            var slot = Add<Gameplay.GemShop.ItemSlot>(gemShop.gameObject, "gem-" + i);
            // Slots 0 and 1 become "gem_pack_0" with info "100 gems" and "gem_pack_1" with info
            // "200 gems"; both share one description label.
            slot.productID = "gem_pack_" + i;
            slot.description = gemDescription;
            slot.info = (i + 1) * 100 + " gems";
            Button(slot.gameObject, "gem-" + i + "-buy", slot.OnClickBuy);
        }

        var towerShop = Shop<TowerShopController>(scene, "tower-shop");
        var towerDescription = Label(towerShop.gameObject, "tower-description");
        towerShop.itemSlot = new ItemSlot[9];
        for (int i = 0; i < 9; i++)
        {
            var slot = towerShop.itemSlot[i] = Add<ItemSlot>(towerShop.gameObject, "tower-" + i);
            slot.description = towerDescription;
            // Slot i shows the level-3 tower of id i / 2 and branch i % 2 + 1, which is the
            // UserData unlock index id * 2 + branch - 1. For example, slot 5 loads tower 2_2_2.
            // Slot 8 has no tower.
            slot.myTower = i < 8 ? ((GameObject)Resources.Load(Constant.PrefabPath.Tower(i / 2, 2, i % 2 + 1))).GetComponent<BaseTower>() : null;
            slot.towerName = Label(slot.gameObject, "tower-" + i + "-name");
            slot.towerImage = slot.gameObject.AddComponent<Image>();
            slot.buyButton = Button(slot.gameObject, "tower-" + i + "-buy", slot.OnClickBuy).GetComponent<Button>();
            slot.buyButton.gameObject.AddComponent<Text>().text = "buy";
            slot.unlocked = Label(slot.gameObject, "tower-" + i + "-unlocked", "unlocked").gameObject;
            // The "unlocked" label is created hidden.
            slot.unlocked.SetActive(false);
            Button(slot.gameObject, "tower-" + i + "-info", slot.ShowTowerInfo);
        }

        var gameplay = Add<GameplayManager>(scene, "gameplay");
        gameplay.gold = StartGold;
        gameplay.life = 10;
        // Each line is given as x, y pairs: line-0 gets waypoints (-8, 2), (0, 2), (0, 5), (-4,
        // 5). GameplayManager reads them in child order as the walking order.
        gameplay.lines = new[]
        {
            Line(gameplay.gameObject, "line-0", -8f, 2f, 0f, 2f, 0f, 5f, -4f, 5f),
            Line(gameplay.gameObject, "line-1", -8f, -2f, 0f, -2f, 0f, -5f, 8f, -5f),
        };
        // Activating the root last lets the components' Awake methods run on the fully wired
        // scene.
        scene.SetActive(true);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        // The component sits on a new child named name, not on parent itself.
        return Child(parent, name).AddComponent<T>();
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        var label = Add<Text>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Returns the object rather than the Button so callers can add a controller to it; with no
    /// onClick, no listener is added here.
    /// </summary>
    static GameObject Button(GameObject parent, string name, UnityAction onClick = null)
    {
        var button = Add<Button>(parent, name);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button.gameObject;
    }

    static T Popup<T>(GameObject parent, string name) where T : BasePopup, new()
    {
        // Starts hidden and is recorded in popups for the show report.
        var popup = Add<T>(parent, name + "-popup");
        popup.gameObject.SetActive(false);
        popups.Add(popup);
        return popup;
    }

    /// <summary>A shop popup, the button that opens it and the close button inside it.</summary>
    static T Shop<T>(GameObject parent, string name) where T : BasePopup, new()
    {
        var shop = Popup<T>(parent, name);
        // The opener goes on parent under the plain name; the close button goes inside the popup.
        Button(parent, name, shop.Show);
        Button(shop.gameObject, "close", shop.Hide);
        return shop;
    }

    static Transform Line(GameObject parent, string name, params float[] points)
    {
        var line = Child(parent, name);
        // Steps two floats at a time; child k takes the pair at 2k and is named name-k.
        for (int i = 0; i < points.Length; i += 2)
        {
            Child(line, name + "-" + i / 2).transform.position = new Vector3(points[i], points[i + 1]);
        }
        return line.transform;
    }

    static BaseItem LoadItem(int id)
    {
        // Returns the prefab's own component, not a new instance.
        return ((GameObject)Resources.Load(Constant.PrefabPath.Item(id))).GetComponent<BaseItem>();
    }

    static Sprite Sprite(string name)
    {
        // The sprite carries only a name, which is what the show report prints.
        return new Sprite { name = name };
    }
}
