using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, as the game does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a board through the host, as a player types it.</summary>
static class Play
{
    public static StringWriter Output;

    /// <summary>A new run on "Match Gameplay", the coin set left as it is.</summary>
    public static void Begin(bool leaveCoinSet = true)
    {
        StandardTouchScript.strikeButtonDirection = 1;
        StrikeSelectionPanelScript.player1_StrikeDirection = StrikeSelectionPanelScript.player2_StrikeDirection = "default";
        Output = new StringWriter();
        Console.SetOut(Output);
        Host.Start();
        if (leaveCoinSet) Do("click Canvas noRotateCoinSetsButton");
    }

    /// <summary>Runs the commands; returns what the host printed for them.</summary>
    public static string Do(params string[] lines)
    {
        int mark = Output.ToString().Length;
        foreach (var line in lines)
        {
            Assert.True(Host.Run(line), line);
            Assert.Equal(0, Runtime.Errors);
        }
        return Output.ToString().Substring(mark);
    }

    public static GameObject Get(string name) => Runtime.Objects.First(o => o.name == name);
    public static bool Shown(string name) => Get(name).activeInHierarchy;
    public static T Get<T>(string name) where T : Component => Get(name).GetComponent<T>();

    /// <summary>The player on turn readies and shoots with the power bar; the coins named drop into a hole.</summary>
    public static string Shot(params string[] pocketed) =>
        Do(new[] { "click Canvas readyToStrike", "click Striker shoot" }.Concat(pocketed.Select(coin => $"enter {coin} Hole1")).ToArray());

    public static void Settled(params string[] pocketed)
    {
        Shot(pocketed);
        Do("settle");
    }
}
