using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new run of the game through example/'s scenes, with its log caught.
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Market.AnswersPaid = false;
        Scenes.SettingsAddress = "file:///nowhere";
        Scenes.MissionNum = 2;
        Scenes.Targets = 3;
        Scenes.MissionSeconds = 90;
        Scenes.Condition = ZombieGameData.GameOverCondition.Default;
    }

    public void Dispose() => Console.SetOut(console);

    // What the game has written since the last call.
    protected string Log()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }

    protected static GameObject Find(string name) => Scenes.Find(name);
    protected static T Find<T>(string name) => Scenes.Find(name).GetComponent<T>();
    protected static string Text(string name) => Find<UnityEngine.UI.Text>(name).text;
    protected static bool Shows(string name) => Scenes.Find(name) != null;
}
