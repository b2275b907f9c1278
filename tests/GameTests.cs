/*
 * Checks the built scene's behaviour through whole frames: each test rebuilds the scene, runs one
 * idle frame, then holds keys or moves objects and asserts on positions, points, label text,
 * colours and sound. Scripts are reached through GameObject.Find and their public fields. A press
 * needs a frame without that key before it, since GetKeyDown compares with the previous frame, so
 * tests put an empty frame between two Space frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the scene that the start builds, from its first frame on.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a freshly cleared and rebuilt
    /// scene, and this first frame has already run every Start.
    /// </summary>
    public GameTests()
    {
        Game.BuildScene();
        Run(1);
    }

    static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++) Scene.RunFrame(keys);
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Transform Player => GameObject.Find("tempChar").transform;
    static GameManager Manager => Get<GameManager>("GameManager");

    /// <summary>
    /// Compares by distance so that rounding in the quaternion maths passes; 1e-3 is the allowed
    /// gap.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 1e-3, $"{actual} is not {expected}");

    /// <summary>
    /// Scales v to length 1, e.g. (3, 0, 4) becomes (0.6, 0, 0.8).
    /// </summary>
    static Vector3 Direction(Vector3 v) => v * (1 / Vector3.Distance(v, new Vector3()));

    [Fact]
    public void AnyKeyRemovesTheStartScreen()
    {
        Assert.NotNull(GameObject.Find("Startscreen"));
        Run(1, KeyCode.D);
        // Destroy only marks the object, and RunFrame drops it at the end of that same frame, so
        // Find already returns null.
        Assert.Null(GameObject.Find("Startscreen"));
    }

    [Fact]
    public void ArrowsWalkAndTurnThePlayerExceptDuringAWave()
    {
        Run(10, KeyCode.UpArrow);
        Run(3, KeyCode.DownArrow);
        // At 20 units a second and 60 frames a second a frame walks 1/3 unit, so z 2 is six
        // frames' worth of net forward walking.
        Assert.Equal(6 * 20f / 60, Player.position.z, 3);
        Run(10, KeyCode.LeftArrow);
        // 80 degrees a second over 9 frames is 12 degrees, so forward.x should be -sin 12°, about
        // -0.208.
        Assert.Equal(-MathF.Sin(9 * 80f / 60 * MathF.PI / 180), Player.forward.x, 3);

        Run(1, KeyCode.Space);
        var at = Player.position;
        Run(39, KeyCode.UpArrow);
        Assert.Equal(at, Player.position);
        Run(2, KeyCode.UpArrow);
        Assert.NotEqual(at, Player.position);
    }

    [Fact]
    public void CameraAimsAboveThePlayerAfterAnArrowAndTurnsByHandWithWasd()
    {
        var camera = GameObject.Find("Camera").transform;
        Assert.Equal(MathF.Cos(4f / 60), camera.forward.z, 4);
        Run(1, KeyCode.UpArrow);
        Run(60);
        // After one Up frame and 60 idle ones the camera is expected to aim 7 above the player.
        Near(Direction(Player.position + Vector3.up * 7 - camera.position), camera.forward);

        float pitch = camera.rotation.eulerAngles.x;
        Run(1, KeyCode.W);
        Run(30);
        Assert.Equal(pitch - 1, camera.rotation.eulerAngles.x, 3);

        Run(30, KeyCode.A, KeyCode.W);
        float roll = camera.rotation.eulerAngles.z;
        // eulerAngles gives angles in [0, 360), so a roll just below zero reads near 360; the
        // smaller of roll and 360 - roll accepts both sides.
        Assert.True(Math.Min(roll, 360 - roll) < 1e-3, $"roll {roll}");
    }

    [Fact]
    public void ScoreShowsThePointsAtSixtyFramesASecondAndNeverStaysBelowZero()
    {
        Assert.Equal(60, Application.targetFrameRate);
        Manager.points = 7;
        Run(1);
        Assert.Equal("7", Get<Text>("Score").text);
        Manager.points = -1;
        Run(1);
        // BuildScene creates the manager before the score label, so its Update runs first and the
        // clamp to 0 and the "0" text land in the same frame.
        Assert.Equal(0, Manager.points);
        Assert.Equal("0", Get<Text>("Score").text);
    }

    [Fact]
    public void GoodWaveScoresAndStartsACooldownDuringWhichAWaveCosts()
    {
        var label = Get<Text>("CitizenValue");
        Run(1, KeyCode.Space);
        Assert.Equal(1, Manager.points);
        Run(1);
        Assert.Equal(Color.red, label.color);
        // The empty frame before this makes Space a new press; during the cooldown that wave costs
        // the point just won.
        Run(1, KeyCode.Space);
        Assert.Equal(0, Manager.points);
        Run(897);
        Assert.Equal(Color.red, label.color);
        Run(1);
        // Red lasts through 899 frames after the wave's frame and turns white 900 frames after it,
        // 15 seconds at 60.
        Assert.Equal(Color.white, label.color);
    }

    [Fact]
    public void WaveCostsAPointAcrossAGapAboveTenAndDoesNothingBeyondTenUnits()
    {
        Manager.points = 20;
        Run(1, KeyCode.Space);
        // Points 20 against the Citizen's value 5 is a gap of 15, so the wave costs one; the Snob
        // and the Mayor stand more than 10 away.
        Assert.Equal(19, Manager.points);
        GameObject.Find("Citizen").transform.position = new Vector3(0, 0, 10.5f);
        Run(1);
        Run(1, KeyCode.Space);
        Assert.Equal(19, Manager.points);
    }

    [Fact]
    public void WavedAtTownspersonStandsBusyForFortyFrames()
    {
        var citizen = Get<Wave>("Citizen");
        Run(1, KeyCode.Space);
        var at = citizen.transform.position;
        Run(38);
        Assert.True(citizen.busy);
        Assert.Equal(at, citizen.transform.position);
        Run(1);
        // Busy through the wave frame and 38 more, and free after the 40th frame.
        Assert.False(citizen.busy);
    }

    [Fact]
    public void TownsfolkWalkToWaypointsAtTheirHeightAndPickANewOneEvery600Frames()
    {
        var citizen = Get<Wave>("Citizen");
        var waypoint = citizen.waypoint;
        Assert.Equal(0, waypoint.y);
        citizen.transform.position = new Vector3(2000, 0, 0); // beyond every waypoint and body
        float distance = Vector3.Distance(citizen.transform.position, waypoint);
        Run(1);
        // One frame brings it 4/60 closer, 4 units a second.
        Assert.Equal(distance - 4f / 60, Vector3.Distance(citizen.transform.position, waypoint), 2e-3f);
        Run(597);
        Assert.Equal(waypoint, citizen.waypoint);
        Run(1);
        // With the constructor's frame, 599 frames keep the waypoint and the 600th replaces it.
        Assert.NotEqual(waypoint, citizen.waypoint);
    }

    [Fact]
    public void TownsfolkPickANewWaypointOnArrivalAndOnABump()
    {
        var citizen = Get<Wave>("Citizen");
        // 0.01 is less than one frame's step of 4/60, so the Citizen arrives at once.
        var waypoint = citizen.waypoint = citizen.transform.position + Vector3.right * 0.01f;
        Run(2);
        Assert.NotEqual(waypoint, citizen.waypoint);

        waypoint = citizen.waypoint;
        // At distance 0 the two radius-1 bodies touch, and since neither is a trigger each gets
        // OnCollisionEnter.
        GameObject.Find("Snob").transform.position = citizen.transform.position;
        Run(2);
        Assert.NotEqual(waypoint, citizen.waypoint);
    }

    [Fact]
    public void InvisibleWallPushesATownspersonRightAndSendsItTowardXNinety()
    {
        var citizen = Get<Wave>("Citizen");
        var start = citizen.transform.position = new Vector3(0, 0, -36);
        Run(1);
        // The wall at z -40 with radius 5 reaches the Citizen 4 away; it should end up 5 along its
        // own right from the start, give or take one frame's walk.
        Assert.True(Vector3.Distance(start, citizen.transform.position - citizen.transform.right * 5) <= 4f / 60 + 1e-4);
        Run(1);
        Assert.Equal(90, citizen.waypoint.x);
    }

    [Fact]
    public void GoodWaveAtTheMayorBringsUpOneWinScreen240FramesLater()
    {
        Player.position = new Vector3(0, 0, 26);
        Manager.points = 30;
        Run(1, KeyCode.Space);
        // At z 26 the player is 9 from the Mayor; 30 against the Mayor's 10 is a gap of 20, so the
        // wave costs one.
        Assert.Equal(29, Manager.points);

        Manager.points = 0;
        Run(1);
        Run(1, KeyCode.Space);
        Run(1);
        Run(1, KeyCode.Space);
        // With points 0 the gap is 10, not above ten, so each of the two waves adds one.
        Assert.Equal(2, Manager.points);
        Run(237);
        // Find sees only the clone, which Instantiate adds to the scene.
        Assert.Null(GameObject.Find("Winscreen(Clone)"));
        Run(2);
        Assert.Equal("You win", Get<Text>("Winscreen(Clone)").text);
        Run(1, KeyCode.Space);
        Assert.Equal(3, Manager.points);
        Run(60);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.text == "You win");
        Assert.Equal(new Vector3(0, 0, 35), GameObject.Find("Mayor").transform.position);
    }

    [Fact]
    public void BouncerRefusesThePlayerUnderFiftyPointsAndStepsAsideAtFifty()
    {
        GameObject.Find("Citizen").transform.position = new Vector3(0, 0, 14);
        Run(1);
        // The Citizen touches the Bouncer here, distance 1 below 2, yet the text stays empty.
        Assert.Equal("", Get<Text>("BouncerText").text);

        Player.position = new Vector3(0, 0, 14);
        Run(1);
        Assert.Equal("You must have a social value of 50 or above to get in", Get<Text>("BouncerText").text);
        Run(179);
        Assert.NotEqual("", Get<Text>("BouncerText").text);
        Run(1);
        // The refusal shows for the contact frame and 179 more, 180 frames in all.
        Assert.Equal("", Get<Text>("BouncerText").text);

        Player.position = new Vector3();
        // Contact calls fire only for a new contact, so a frame apart lets the pair leave the set
        // of touching colliders and re-entering counts again.
        Run(1);
        Manager.points = 50;
        Player.position = new Vector3(0, 0, 14);
        Run(1);
        Assert.Null(GameObject.Find("Bouncer"));
    }

    [Fact]
    public void EnteringTheMusicZoneSwapsTheTrackForThePlayerOnly()
    {
        var mainsong = Get<AudioSource>("mainsong");
        var remix = Get<AudioSource>("remix");
        GameObject.Find("Citizen").transform.position = new Vector3(0, 0, 25);
        // A townsperson in the zone leaves the main song playing.
        Run(1);
        Assert.True(mainsong.isPlaying);

        Player.position = new Vector3(0, 0, 25);
        Run(1);
        Assert.True(remix.isPlaying && !mainsong.isPlaying);
        Player.position = new Vector3();
        Run(1);
        Player.position = new Vector3(0, 0, 25);
        Run(1);
        Assert.True(mainsong.isPlaying && !remix.isPlaying);
    }

    [Fact]
    public void LabelsTurnTheirBackToTheCameraAboutTheVerticalAxis()
    {
        var label = GameObject.Find("CitizenValue").transform;
        var away = label.position - GameObject.Find("Camera").transform.position;
        away.y = 0;
        // The level direction from camera to label, so the label faces away from the camera
        // without tilting.
        Near(Direction(away), label.forward);
    }
}
