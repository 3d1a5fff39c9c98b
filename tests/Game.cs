using System;
using System.Collections.Generic;
using System.IO;
using ConsolePlayer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the player with its own save file, driven by the player's typed commands.
/// </summary>
public class Game : IDisposable
{
    public StringWriter console = new StringWriter();
    TextWriter stdout = Console.Out;

    public Game()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "sniper-test-prefs.txt");
        PlayerPrefs.DeleteAll();
        GameRoot.teamEnemyNum = 16;
        GameRoot.teamTime = 120;
        GameManager.rewardedAdReady = false;
        UnityEngine.Random.InitState(7);
        Console.SetOut(console);
        Commands.Boot();
    }

    /// <summary>
    /// Starts the player again on the same save, as a new run would.
    /// </summary>
    public void Restart()
    {
        Commands.Boot();
    }

    public List<string> Do(params string[] commands)
    {
        List<string> output = new List<string>();
        foreach (string command in commands)
            output.AddRange(Commands.Run(command));
        return output;
    }

    /// <summary>
    /// The title's Play, then the main menu with the sign-in closed.
    /// </summary>
    public Game Menu()
    {
        Do("wait 1.2", "click StartPanel/btnPlay", "click sign/btnClose");
        return this;
    }

    /// <summary>
    /// From the main menu into a match of the mode button pressed.
    /// </summary>
    public Game Match(int mode)
    {
        Do("click MenuPanel/btnPlay", "click btnSceneNext", "click btnMode" + mode, "click LevelPanel/btnPlay", "wait 0.3");
        return this;
    }

    public string Text(string name)
    {
        foreach (string line in Do("show"))
        {
            if (line.StartsWith(name + ": "))
                return line.Substring(name.Length + 2);
        }
        return null;
    }

    public bool Active(string button)
    {
        return Commands.FindButton(button) != null;
    }

    public GameControll Mode
    {
        get { return GameMgr.Instance.gameControll; }
    }

    public Transform Player
    {
        get { return GameMgr.Instance.playerCol.transform; }
    }

    public List<GameObject> Roots(string name)
    {
        return new List<GameObject>(UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()).FindAll(go => go.name == name);
    }

    public string Scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    public List<Soldier> Enemies()
    {
        return Soldier.soldiers.FindAll(s => s.team == 2 && s.hp > 0);
    }

    /// <summary>
    /// Kills the living enemies, as the player would, until the match ends or count are dead.
    /// </summary>
    public void KillEnemies(int count = int.MaxValue)
    {
        for (int i = 0; i < count && !Mode.gameover; i++)
        {
            Enemies()[0].ApplyDamage(1000, Vector3.forward, Vector3.zero, null, true, false);
            Do("wait 0.05");
        }
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Assert.Equal(0, Engine.exceptions);
    }
}
