/*
 * Loads the level, lets one frame pass, then reads commands line by line from standard input and
 * writes what each returns. Do parses a command and calls into the spawners, buttons or engine. It
 * always advances one frame afterwards, even when the command fails. Placed towers and items are
 * kept on stacks, so sell and drop undo the most recent one. Show prints the scene's state: open
 * popups, labels, counters, every unit and the sounds played since the last report. Units are
 * numbered in the order Describe first sees them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Gameplay;
using Gameplay.Spawners;
using Unit.Enemy;
using Unit.Explosion;
using Unit.Item;
using Unit.Status;
using Unit.Tower;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the host: loads the level, then carries out the player's actions read from standard input.
/// </summary>
public static class Program
{
    /// <summary>
    /// Gives each described object a fixed number the first time it is reported, so later reports
    /// refer to it by the same number.
    /// </summary>
    static readonly Dictionary<Object, int> numbers = new Dictionary<Object, int>();
    static readonly Stack<BaseTower> towers = new Stack<BaseTower>();
    static readonly Stack<BaseItem> items = new Stack<BaseItem>();

    public static void Main()
    {
        Level.Load();
        Engine.Run(Engine.FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Do's output already ends in newlines, and a command that prints nothing returns an
            // empty string.
            Console.Write(Do(line));
        }
    }

    /// <summary>
    /// Carries out one line of the player's, lets one frame pass and returns what it prints.
    /// </summary>
    public static string Do(string line)
    {
        var output = new StringWriter();
        // Runs of spaces count as one separator; a blank line leaves no words, so it reaches the
        // default case and is reported as unknown.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parses with the invariant culture, so "wait 1.5" always reads as one and a half.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click":
                    // Looks the object up by name. Objects without a Button, or names not found,
                    // are reported as unknown.
                    var button = GameObject.Find(words[1])?.GetComponent<Button>();
                    if (button == null)
                    {
                        throw new FormatException();
                    }
                    button.onClick.Invoke();
                    break;
                case "wait":
                    Engine.Run(Number(1));
                    break;
                case "enemy":
                    // Casting truncates, so "enemy 1.9" spawns enemy 1.
                    SingletonMonoBehaviour<EnemySpawner>.Instance.GetEnemy((int)Number(1)).Init();
                    break;
                case "blast":
                    var explosion = SingletonMonoBehaviour<ExplosionSpawner>.Instance.GetExplosion(0);
                    explosion.transform.position = new Vector3(Number(1), Number(2));
                    explosion.Init(Number(3), Number(4));
                    break;
                case "status":
                    Status((int)Number(1), output);
                    break;
                case "tower":
                    towers.Push(SingletonMonoBehaviour<TowerSpawner>.Instance.GetTower((int)Number(1), (int)Number(2), (int)Number(3)));
                    break;
                case "sell":
                    // The Unity bool check skips a popped tower that is null or destroyed.
                    if (towers.TryPop(out var tower) && tower)
                    {
                        SingletonMonoBehaviour<TowerSpawner>.Instance.PushTower(tower);
                    }
                    break;
                case "item":
                    items.Push(SingletonMonoBehaviour<ItemSpawner>.Instance.GetItem((int)Number(1)));
                    break;
                case "drop":
                    if (items.TryPop(out var item) && item)
                    {
                        SingletonMonoBehaviour<ItemSpawner>.Instance.PushItem(item);
                    }
                    break;
                case "show":
                    Show(output);
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            output.WriteLine("unknown: " + line);
        }
        Engine.Run(Engine.FrameTime);
        return output.ToString();
    }

    /// <summary>
    /// The status lands on the first walking enemy, or rewinds the one of that id it already has.
    /// </summary>
    static void Status(int id, TextWriter output)
    {
        // "First" follows the order in which FindObjectsOfType returns enemies.
        var host = Object.FindObjectsOfType<EnemyController>().FirstOrDefault(e => e.isMoving);
        if (host == null)
        {
            output.WriteLine("no walking enemy");
            return;
        }
        var given = host.status.FirstOrDefault(s => s.id == id);
        // Rewinding the existing one means an enemy never holds two statuses of the same id.
        if (given)
        {
            given.Rewind();
            return;
        }
        var status = SingletonMonoBehaviour<StatusSpawner>.Instance.GetStatus(id);
        // The host is set before Init, so Init already sees the enemy it applies to.
        status.myHost = host;
        status.Init();
    }

    static void Show(TextWriter output)
    {
        var data = Singleton<GameData>.Instance;
        var gameplay = SingletonMonoBehaviour<GameplayManager>.Instance;
        output.WriteLine("popups: " + string.Join(" ", Level.popups.Where(p => p.gameObject.activeInHierarchy).Select(p => p.name)));
        foreach (var text in Object.FindObjectsOfType<Text>())
        {
            output.WriteLine(text.name + ": " + text.text);
        }
        output.WriteLine("pause button: " + GameObject.Find("pause").GetComponent<Image>().sprite.name);
        output.WriteLine(FormattableString.Invariant($"gold: {data.Gold}, gems: {Singleton<UserData>.Instance.Gem}, life: {gameplay.life}, gems earned: {gameplay.gemEarned}, paused: {data.IsGamePaused}, time scale: {Time.timeScale}, active enemies: {data.NumberOfEnemyActive}"));
        foreach (var enemy in Object.FindObjectsOfType<EnemyController>())
        {
            output.WriteLine(Describe(enemy, "enemy") + FormattableString.Invariant($", health {enemy.currentHealthPoint}/{enemy.totalHealthPoint}, animation {enemy.animator.state}"));
        }
        var units = Object.FindObjectsOfType<BaseTower>().Select(t => Describe(t, "tower"))
            .Concat(Object.FindObjectsOfType<BaseItem>().Select(i => Describe(i, "item")))
            .Concat(Object.FindObjectsOfType<BaseStatus>().Select(s => Describe(s, "status")))
            .Concat(Object.FindObjectsOfType<BaseExplosion>().Select(e => Describe(e, "explosion")));
        foreach (var unit in units)
        {
            output.WriteLine(unit);
        }
        output.WriteLine("sounds: " + string.Join(" ", Engine.played));
        // Clearing the sounds after printing them means each report lists only the sounds played
        // since the previous one.
        Engine.played.Clear();
    }

    static string Describe(Component unit, string kind)
    {
        if (!numbers.TryGetValue(unit, out int number))
        {
            numbers[unit] = number = numbers.Count + 1;
        }
        var at = unit.transform.position;
        // "0.##" drops trailing zeros: a tower numbered 3 at (1.50, -2.00) prints as "tower #3
        // Cannon 3-1 at (1.5, -2)".
        return FormattableString.Invariant($"{kind} #{number} {unit.gameObject.name} at ({at.x:0.##}, {at.y:0.##})");
    }
}
