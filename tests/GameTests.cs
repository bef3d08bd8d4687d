/*
 * Runs the game end to end through the console host's own entry points: each test starts from a
 * clean Host, calls Program.Start to build and load "Main", then drives it with Program.Type lines
 * and checks scene objects, PlayerPrefs and printed lines. Console output goes into a
 * StringWriter, so Printed can count ad, sound, vibrate and scene lines. Host, Time and
 * PlayerPrefs are static, so saved settings must be set after the constructor's Reset but before
 * Program.Start, whose first frame runs the menu's Start. "wait S" runs round(S × 60) frames, and
 * each button press adds one more frame.
 */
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
    /// <summary>
    /// The four lane x positions that spawned objects are matched against, with a 0.01 tolerance;
    /// the player car starts at 0.3, the third lane.
    /// </summary>
    static readonly float[] lanes = { -1.87f, -0.78f, 0.3f, 1.38f };
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // xUnit builds a new instance for every test, so this runs first each time.
        // PlayerPrefs.Reset also clears the file name, so Set writes nothing to disk.
        Host.Reset();
        Console.SetOut(output);
    }

    /// <summary>
    /// Only active objects still in Host.scene are searched. After a scene load this finds the new
    /// scene's objects, because LoadScene destroys the old ones, which removes them from the list.
    /// </summary>
    static T Find<T>() where T : class => UnityEngine.Object.FindObjectOfType(typeof(T)) as T;

    static void Type(params string[] lines)
    {
        foreach (var line in lines)
            Program.Type(line);
    }

    /// <summary>
    /// The count is cumulative over the whole test and case-sensitive. Escaping makes parentheses
    /// and dots match as plain characters.
    /// </summary>
    int Printed(string line) => Regex.Matches(output.ToString(), Regex.Escape(line)).Count;

    /// <summary>
    /// Uses the same 180° turn about z that BuildLevel1 gives both spawners, so a placed copy is
    /// oriented like a spawned one.
    /// </summary>
    static GameObject Place(GameObject prefab, float x, float y) =>
        (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.Euler(0, 0, 180));

    /// <summary>
    /// Prefabs are removed from Host.scene, so only clones carrying the "Enemy Car" tag are
    /// counted.
    /// </summary>
    static GameObject[] Traffic() => Host.scene.Where(g => g.tag == "Enemy Car").ToArray();

    /// <summary>
    /// Instantiate appends "(Clone)", so these names match only oil and ramp copies, never the
    /// prefabs.
    /// </summary>
    static GameObject[] Oil() => Host.scene.Where(g => g.name == "iol(Clone)" || g.name == "jump(Clone)").ToArray();

    static carController Car() => Find<carController>();

    static string[] Labels() => Find<Menu>().cars.Select(c => c.text).ToArray();

    [Fact]
    public void MenuStartSeedsSettingsAndShowsTheMainPanelAndAds()
    {
        // The score is saved before Start, so the menu reads it on its first frame; the text check
        // below expects "120".
        PlayerPrefs.SetFloat("score", 120);
        Program.Start();
        var menu = Find<Menu>();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("vib"));
        Assert.True(menu.soun.isOn && menu.vibrationToggle.isOn);
        Assert.Equal(new[] { "Selected", "250", "500", "1000", "2500", "5000" }, Labels());
        Assert.Equal("120", menu.scor.text);
        Assert.True(menu.main.enabled && !menu.setting.enabled && !menu.score.enabled);
        Assert.Equal(1, Printed("ad: banner defaultBanner"));
        Assert.Equal(1, Printed("ad: interstitial video-id shown"));
    }

    [Fact]
    public void TogglesSaveTheSettingsThatTheNextMenuStartReads()
    {
        Program.Start();
        var menu = Find<Menu>();
        // Each toggle line sets isOn, calls the wired handler, then runs one frame.
        Type("soun off", "vibrationToggle off");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0f, menu.menuAudio.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("vib"));
        // Coming back rebuilds Main with new toggles, and the Toggle class defaults isOn to true.
        // False here therefore means the new menu restored both settings from PlayerPrefs.
        Type("gamestart", "Menu");
        menu = Find<Menu>();
        Assert.False(menu.soun.isOn || menu.vibrationToggle.isOn);
        Assert.Equal(0f, menu.menuAudio.volume);
        Type("soun on", "vibrationToggle on");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1f, menu.menuAudio.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("vib"));
    }

    [Theory]
    [InlineData(2, 250)]
    [InlineData(3, 500)]
    [InlineData(4, 1000)]
    [InlineData(5, 2500)]
    [InlineData(6, 5000)]
    public void CarsUnlockAtTheirBestScore(int car, float unlock)
    {
        // For example, car 3 with unlock 500: at score 499 the press leaves setcar unset (GetInt
        // gives 0). At 500 it saves 3, and the labels become 0, 250, Selected, 1000, 2500, 5000.
        PlayerPrefs.SetFloat("score", unlock - 1);
        Program.Start();
        Type("SelectCar" + car);
        Assert.Equal(0, PlayerPrefs.GetInt("setcar"));
        Assert.Equal("Selected", Labels()[0]);
        PlayerPrefs.SetFloat("score", unlock);
        Type("SelectCar" + car);
        Assert.Equal(car, PlayerPrefs.GetInt("setcar"));
        var expected = new[] { "0", "250", "500", "1000", "2500", "5000" };
        expected[car - 1] = "Selected";
        Assert.Equal(expected, Labels());
        Type("SelectCar1");
        Assert.Equal(1, PlayerPrefs.GetInt("setcar"));
        Assert.Equal(new[] { "Selected", "250", "500", "1000", "2500", "5000" }, Labels());
    }

    [Fact]
    public void PanelButtonsSwitchTheCanvases()
    {
        Program.Start();
        var menu = Find<Menu>();
        // Each button should leave exactly one of the three canvases enabled.
        Type("openset");
        Assert.True(menu.setting.enabled && !menu.main.enabled && !menu.score.enabled);
        Type("openscore");
        Assert.True(menu.score.enabled && !menu.main.enabled && !menu.setting.enabled);
        Type("ShowMainPanel");
        Assert.True(menu.main.enabled && !menu.setting.enabled && !menu.score.enabled);
    }

    [Fact]
    public void FirstRunRacesWithCarOne()
    {
        Program.Start();
        Type("gamestart");
        Assert.Equal("car1", Car().GetComponent<SpriteRenderer>().sprite.name);
        // Assert.Equal uses Vector3.Equals, which treats points closer than 1e-5 as equal, so tiny
        // float drift still passes.
        Assert.Equal(new Vector3(0.8f, 0.6f, 1), Car().transform.localScale);
        // Host.Call and Step print a thrown exception's type name, so no "Exception" in the output
        // means no script threw.
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void StartingAGameTakesTheChosenCarAndResetsTheTrafficSpeeds()
    {
        PlayerPrefs.SetFloat("score", 1000);
        // Seeded with an odd value so the check below shows that gamestart rewrote it to 2.4.
        PlayerPrefs.SetFloat("speed1", 9);
        Program.Start();
        Type("SelectCar4", "gamestart");
        Assert.Equal("car4", Car().GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new Vector3(1.8f, 1.6f, 1), Car().transform.localScale);
        Assert.Equal(0.512543f, Car().GetComponent<BoxCollider2D>().size.x);
        Assert.Equal(2.4f, PlayerPrefs.GetFloat("speed1"));
        var destroyer = Find<Destroyer>();
        Type("Play");
        // The match is case-sensitive, so exactly one load used the lowercase name "level1".
        // Host.scenes ignores case, so that name still finds BuildLevel1.
        Assert.Equal(1, Printed("scene: level1 loaded"));
        Assert.NotSame(destroyer, Find<Destroyer>());
        Type("Menu");
        // The fourth label is still "Selected" after the menu is rebuilt, because setcar stayed
        // saved.
        Assert.Equal("Selected", Labels()[3]);
    }

    [Fact]
    public void ArrowsSteerTheCarInsideTheRoad()
    {
        Program.Start();
        // All before the first wave, 5 s in.
        Type("gamestart", "MoveLeft", "wait 0.8");
        Assert.Equal(-1.9f, Car().transform.position.x);
        Type("MoveRight", "wait 1.2");
        Assert.Equal(1.5f, Car().transform.position.x);
        Type("MoveDown", "wait 0.2");
        Assert.Equal(-2.3f, Car().transform.position.y);
        Type("MoveUp", "wait 2.3");
        Assert.Equal(4.3f, Car().transform.position.y);
        // After the stop, the whole position is unchanged, checked as one Vector3.
        Type("SetVelocityZero", "wait 0.2");
        Assert.Equal(new Vector3(1.5f, 4.3f, 0), Car().transform.position);
        // The waits add up to 4.7 s, and the presses add one frame each, so the total stays under
        // the 5 s delayTimer.
        Assert.Empty(Traffic());
    }

    [Fact]
    public void WavesOfThreeLeaveOneLaneFreeAndHoldBackTypesOneThreeAndSix()
    {
        Program.Start();
        Type("gamestart", "wait 4.9");
        Assert.Empty(Traffic());
        Type("wait 0.2");
        // Each car's x is mapped to a lane index, or to -1 if no lane lies within 0.01.
        var wave = Traffic().Select(g => Array.FindIndex(lanes, x => Math.Abs(x - g.transform.position.x) < 0.01f)).ToArray();
        Assert.Equal(3, wave.Length);
        // Three distinct indices, none of them -1, means three different lanes, leaving one lane
        // free.
        Assert.Equal(3, wave.Where(lane => lane >= 0).Distinct().Count());

        var spawner = Find<CarSpawner>();
        // The new delay applies from the wave after next.
        spawner.delayTimer = 0.05f;
        Type("wait 7");
        // Prefab indices 1, 3 and 6.
        string[] held = { "Car(Clone)", "Taxi(Clone)", "Truck(Clone)" };
        // With a 0.05 s delay, 7 s is enough for many waves of three.
        Assert.True(Traffic().Length > 60);
        Assert.DoesNotContain(Traffic(), g => held.Contains(g.name));
        // After changeyes, the held-back types should appear within the next second.
        spawner.changeyes();
        Type("wait 1");
        Assert.Contains(Traffic(), g => held.Contains(g.name));
    }

    [Fact]
    public void TrafficOilAndRoadMoveAtTheirSpeeds()
    {
        Program.Start();
        Type("gamestart");
        var prefabs = Find<CarSpawner>().cars.Concat(Find<OilSpawner>().objs).ToArray();
        // All ten copies start in lane one at y 6. Cars come first in prefab order, then oil, then
        // the ramp.
        var placed = prefabs.Select(p => Place(p, -1.87f, 6)).ToArray();
        float road = Find<trackMove>().GetComponent<Renderer>().material.mainTextureOffset.y;
        Type("wait 1");
        // Each value is the distance fallen in one second (60 frames). For example, the F1 car
        // should end near 6 − 5.1 = 0.9. Oil and ramp fall at the speed 2 set in Program.Oil.
        float[] speeds = { 2.4f, 2.7f, 3f, 3.1f, 5.1f, 4.4f, 3f, 2f, 2f, 2f };
        for (int i = 0; i < placed.Length; i++)
            Assert.Equal(6 - speeds[i], placed[i].transform.position.y, 1);
        // The road's texture offset should advance by its speed of 0.5 per second.
        Assert.Equal(road + 0.5f, Find<trackMove>().GetComponent<Renderer>().material.mainTextureOffset.y, 2);
    }

    [Fact]
    public void AnOilSpillOrRampComesEverySevenSecondsInALane()
    {
        Program.Start();
        Type("gamestart", "wait 6.9");
        Assert.Empty(Oil());
        Type("wait 0.2");
        Assert.Single(Oil());
        Assert.Contains(lanes, x => Math.Abs(x - Oil()[0].transform.position.x) < 0.01f);
        Type("wait 6.8");
        // By 13.9 s the first spill has fallen below y 5, and the second has not yet appeared.
        Assert.DoesNotContain(Oil(), g => g.transform.position.y > 5);
        Type("wait 0.2");
        Assert.Single(Oil(), g => g.transform.position.y > 5);
    }

    [Fact]
    public void ObjectsReachingTheDestroyerAreRemovedAndCountedAndEveryFifthEarnsAJump()
    {
        Program.Start();
        Type("gamestart");
        var destroyer = Find<Destroyer>();
        var cars = Find<CarSpawner>().cars;
        // Each car lands in the Destroyer's 5 × 1 box. For lane −1.87, the x gap of 1.87 is under
        // (5 + 0.8) / 2 = 2.9, and the y gap of 0 is under (1 + 1.6) / 2.
        var passed = Enumerable.Range(0, 4).Select(i => Place(cars[i], lanes[i], -7)).ToArray();
        Type("wait 0.1");
        Assert.Equal("4", destroyer.score.text);
        Assert.Equal("1", destroyer.jumps.text);
        Assert.DoesNotContain(Host.scene, passed.Contains);
        Place(Find<OilSpawner>().objs[0], 0, -7);
        Type("wait 0.1");
        Assert.Equal("5", destroyer.score.text);
        // The fifth object, an oil spill, raises the jump count from 1 to 2.
        Assert.Equal("2", destroyer.jumps.text);
        Assert.Empty(Oil());
    }

    [Fact]
    public void AtFiftyAndAHundredCarsTheTrafficGetsFaster()
    {
        Program.Start();
        Type("gamestart");
        var destroyer = Find<Destroyer>();
        var spawner = Find<CarSpawner>();
        destroyer.cars = 50;
        Type("wait 0.1");
        Assert.Equal(0.6f, Find<trackMove>().speed);
        Assert.Equal(4.8f, spawner.delayTimer);
        // At fifty cars, speed5 rises from the 5.1 seen in the movement test to 5.2.
        Assert.Equal(5.2f, PlayerPrefs.GetFloat("speed5"));
        Assert.True(spawner.yess);
        destroyer.cars = 100;
        Type("wait 0.1");
        Assert.Equal(0.7f, Find<trackMove>().speed);
        Assert.Equal(4.7f, spawner.delayTimer);
        // At a hundred cars, speed1 rises from 2.4 to 2.7.
        Assert.Equal(2.7f, PlayerPrefs.GetFloat("speed1"));
        Assert.False(spawner.yess);
        destroyer.cars = 501;
        Type("wait 0.1");
        Assert.Equal(1f, Find<trackMove>().speed, 4);
    }

    [Fact]
    public void AJumpSpendsOneLiftsTheCarAndLandsItWhileARampJumpsForFree()
    {
        Program.Start();
        Type("gamestart", "jump2");
        var box = Car().GetComponent<BoxCollider2D>();
        Assert.Equal("0", Find<Destroyer>().jumps.text);
        Assert.False(box.enabled);
        Assert.Equal(new Vector3(0.85f, 0.65f, 1), Car().transform.localScale);
        Type("wait 0.3");
        Assert.True(Car().transform.localScale.x > 1);
        Type("wait 0.5");
        Assert.Equal(new Vector3(0.8f, 0.6f, 1), Car().transform.localScale);
        // The jump carries the car forward from y −2 to 0.4.
        Assert.Equal(0.4f, Car().transform.position.y, 3);
        Assert.True(box.enabled);

        // No jumps are left, so this second press changes neither the box nor the scale.
        Type("jump2");
        Assert.True(box.enabled);
        Assert.Equal(new Vector3(0.8f, 0.6f, 1), Car().transform.localScale);

        var ramp = Place(Find<OilSpawner>().objs[1], 0.3f, 0.4f);
        Type("wait 0.1");
        Assert.False(box.enabled);
        Assert.DoesNotContain(ramp, Host.scene);
        Assert.Equal("0", Find<Destroyer>().jumps.text);
        // Mid-jump, traffic on the car is no crash.
        Place(Find<CarSpawner>().cars[0], 0.3f, Car().transform.position.y);
        // Host.Physics skips disabled boxes, so traffic over the car mid-jump starts no collision.
        Type("wait 0.1");
        Assert.Equal("car1", Car().GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0, Printed("vibrate"));
    }

    [Fact]
    public void OilSpinsTheCarAndStraightensIt()
    {
        Program.Start();
        Type("gamestart");
        var body = Car().GetComponent<Rigidbody2D>();
        Place(Find<OilSpawner>().objs[0], 0.3f, -2);
        Type("wait 0.1");
        Assert.Equal(45f, Car().transform.rotation.eulerAngles.z);
        Assert.Empty(Oil());
        Type("wait 0.8");
        // body.rotation reads the transform's z angle, so this checks the same turn that is
        // checked above as eulerAngles.
        Assert.Equal(-45f, body.rotation);
        Type("wait 0.8");
        Assert.Equal(0f, body.rotation);
        Assert.True(body.freezeRotation);
    }

    [Theory]
    [InlineData(0f, 1)]
    [InlineData(50f, 0)]
    public void ACrashEndsTheGameAndTheNextObjectAtTheDestroyerShowsTheScores(float earlierBest, int vib)
    {
        PlayerPrefs.SetFloat("score", earlierBest);
        Program.Start();
        Type("vibrationToggle " + (vib == 1 ? "on" : "off"), "gamestart");
        var destroyer = Find<Destroyer>();
        var car = Car();
        // Sets this run's count to 30, so the saved best becomes 30 when the earlier best is 0 and
        // stays 50 when it is 50.
        destroyer.cars = 30;
        Place(Find<CarSpawner>().cars[0], 0.3f, -2);
        Type("wait 0.1");
        Assert.StartsWith("crash", car.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(vib, Printed("vibrate"));
        Assert.Equal(1, Printed("sound: CrashSound plays"));
        Assert.True(car.gameObject.activeSelf);
        Type("wait 0.3");
        Assert.False(car.gameObject.activeSelf);
        Assert.False(destroyer.GameObj[3].activeSelf);

        // The car is inactive by now, so this copy reaches only the Destroyer.
        Place(Find<CarSpawner>().cars[0], 0, -7);
        Type("wait 0.1");
        Assert.False(destroyer.GameObj[0].activeSelf);
        Assert.All(destroyer.GameObj.Skip(1), part => Assert.True(part.activeSelf));
        Assert.Equal(Math.Max(30, earlierBest), PlayerPrefs.GetFloat("score"));
        Assert.Equal("30", destroyer.cursc.text);
        // Both 0 and 50 format the same in any culture.
        Assert.Equal(earlierBest.ToString(), destroyer.best.text);
    }

    [Fact]
    public void PauseStopsGameTimeUntilPressedAgain()
    {
        Program.Start();
        Type("gamestart", "Pause");
        var destroyer = Find<Destroyer>();
        float time = Time.time;
        Assert.Equal(0f, Time.timeScale);
        Assert.All(destroyer.GameObj.Take(3), part => Assert.True(part.activeSelf));
        // At timeScale 0, each frame adds 0 to Host.clock and skips Physics, so waits never end
        // and nothing spawns or moves.
        Type("wait 10");
        Assert.Equal(time, Time.time);
        Assert.Empty(Traffic());
        Type("Pause");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain(destroyer.GameObj, part => part.activeSelf);
        Type("wait 5");
        // Three objects means only the first wave, arriving 5 s after the resume.
        Assert.Equal(3, Traffic().Length);
    }

    [Fact]
    public void EachSceneShowsABannerAndAnInterstitialOnlyWhileOneIsReady()
    {
        Program.Start();
        Type("openset", "openscore");
        // The menu buttons show no further interstitial while none is loaded, because showing one
        // uses it up.
        Assert.Equal(1, Printed("ad: interstitial video-id shown"));
        Type("gamestart");
        Assert.Equal(3, Printed("ad: banner defaultBanner"));
        Type("Menu");
        Assert.Equal(2, Printed("ad: interstitial video-id shown"));
        Assert.Equal(4, Printed("ad: banner defaultBanner"));
    }

    [Fact]
    public void ExitButtonsQuit()
    {
        Program.Start();
        Type("gameexit");
        Assert.True(Host.quit);
        // Cleared by hand, so the second assertion can only pass if Exit sets it again.
        Host.quit = false;
        Type("gamestart", "Exit");
        Assert.True(Host.quit);
    }
}
