using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state (scene, time, PlayerPrefs) is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine, loads "Main" as the start does and goes on through the game's buttons.</summary>
public class GameTests
{
    static readonly float[] lanes = { -1.87f, -0.78f, 0.3f, 1.38f };
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Host.Reset();
        Console.SetOut(output);
    }

    static T Find<T>() where T : class => UnityEngine.Object.FindObjectOfType(typeof(T)) as T;

    static void Type(params string[] lines)
    {
        foreach (var line in lines)
            Program.Type(line);
    }

    int Printed(string line) => Regex.Matches(output.ToString(), Regex.Escape(line)).Count;

    static GameObject Place(GameObject prefab, float x, float y) =>
        (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.Euler(0, 0, 180));

    static GameObject[] Traffic() => Host.scene.Where(g => g.tag == "Enemy Car").ToArray();

    static GameObject[] Oil() => Host.scene.Where(g => g.name == "iol(Clone)" || g.name == "jump(Clone)").ToArray();

    static carController Car() => Find<carController>();

    static string[] Labels() => Find<Menu>().cars.Select(c => c.text).ToArray();

    [Fact]
    public void FirstRunRacesWithCarOne()
    {
        Program.Start();
        Type("gamestart");
        Assert.Equal("car1", Car().GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new Vector3(0.8f, 0.6f, 1), Car().transform.localScale);
        Assert.DoesNotContain("Exception", output.ToString());
    }
}
