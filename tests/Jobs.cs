using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts the game at the Tittle scene and clicks into the stage, as a player does; the
// engine prints each sound it plays.
public class Stage
{
    protected readonly StringWriter output = new StringWriter();

    public Stage()
    {
        Console.SetOut(output);
        Input.axes.Clear();
        Scenes.Start();
        Scenes.Click();
        Scenes.Wait(Scenes.step);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;
    protected static Controller controller => Get<Controller>("Main");
    protected int Played(string clip) => output.ToString().Split("sound " + clip + " ").Length - 1;

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance)
    {
        Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");
    }
}

public class Jobs : Stage
{
    [Fact]
    public void Title_starts_the_trial_and_a_click_or_Fire1_loads_stage_a()
    {
        Scenes.Start();
        Scenes.Wait(0.5f);
        Assert.Equal("Tittle", Engine.sceneName);
        Assert.True(Global.taikenban);
        Assert.Equal((1, 4), (Global.stage, Global.life));
        Assert.Equal("体験版", Get<Text>("Taikenban").text);
        Scenes.Click();
        Scenes.Wait(Scenes.step);
        Assert.Equal("a", Engine.sceneName);
        Assert.Equal("LIFE 5     STAGE 1", Get<Text>("Stage_text").text);
        Scenes.Start();
        Scenes.Press("Fire1");
        Assert.Equal("a", Engine.sceneName);
    }
}
