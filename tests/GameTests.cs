using System;
using UnityEngine;
using Xunit;

// The engine's state (scene, time, PlayerPrefs) is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Host.Reset();
    }

    [Fact]
    public void TrafficMoverCoversItsSpeedSettingEachSecond()
    {
        PlayerPrefs.SetFloat("speed2", 2.7f);
        var car = new GameObject("car");
        car.transform.rotation = Quaternion.Euler(0, 0, 180);
        car.AddComponent<CarMover>();
        Host.Run(2);
        Assert.Equal(-5.4f, car.transform.position.y, 2);
        Assert.Equal(0f, car.transform.position.x, 3);
    }
}
