/*
 * Flies the plane through scripted menu clicks, screen touches and frame steps, then checks its
 * movement, sticks, cameras, gear, gauges, signal lamp, accidents, lens flare and the scene
 * loader. Flight takes a test to a field in Fly mode and exposes the plane, its ControlAirplane
 * and its Rigidbody through GameController, plus two touch commands and an angle helper. Most
 * classes call TakeOff first and then act only through Do commands. Positions and colors are often
 * compared by their printed strings. Some tests set PlayerPrefs or test purchases before taking
 * off, so they are in place when the field loads.
 */
using System.Linq;
using Obtanix.Purchasing;
using UnityEngine;
using Xunit;

public abstract class Flight : Play
{
    // From the main menu to the chosen field in Fly mode.
    protected static void TakeOff()
    {
        Do("click No", "click Start", "click Select", "frames 10", "click Take off", "click Fly", "frames 3");
        Assert.StartsWith("Airfield", Application.loadedLevelName);
    }

    protected static GameObject Plane { get { return GameController._ptrPlane; } }
    protected static ControlAirplane Airplane { get { return Plane.GetComponent<ControlAirplane>(); } }
    protected static Rigidbody Body { get { return Plane.GetComponent<Rigidbody>(); } }

    // Left stick up in MODE2: full throttle, which stays when the finger is lifted.
    // The size of the turn from one angle to another, in degrees.
    protected static float Turned(float from, float to)
    {
        // Repeat folds the difference into 0 up to 360, and the minimum takes the shorter way
        // round: from 350 to 10, Repeat(-340) is 20 and min(20, 340) is 20.
        float delta = Mathf.Repeat(to - from, 360f);
        return System.Math.Min(delta, 360f - delta);
    }

    /// <summary>
    /// A point on the left of the screen, the side where the stick tests see stick 0 move; NoseDown
    /// touches the right side, where stick 1 moves.
    /// </summary>
    protected const string FullThrottle = "touch 250 280 5";
    protected const string NoseDown = "touch 1024 280 10";
}

public class FlightTests : Flight
{
    [Fact]
    public void ThePlaneRollsOnThrottleMovesItsSurfacesLiftsOffAndTurns()
    {
        TakeOff();
        // This checks the start spot and heading after take-off. The modulo lets a heading that
        // reads 360 pass as 0.
        Assert.Equal(new Vector3(5, 0.5f, 5).ToString(), Plane.transform.position.ToString());
        Assert.Equal(0f, Plane.transform.eulerAngles.y % 360f, 3);
        Do("frames 1");
        Assert.True(Airplane.IsGrounded);
        Assert.Equal(9f, Airplane.Elevator.transform.localEulerAngles.x, 3);

        Do(FullThrottle);
        Assert.True(Airplane.IsGrounded && Body.velocity.z > 0.1f);
        Do("frames 150");
        Assert.False(Airplane.IsGrounded);
        Assert.True(Plane.transform.position.y > 2f && Body.velocity.z > 8f);

        Do("touch 1150 162 2");
        // Euler angles read from 0 up to 360, so 330.7 is -29.3: the two ailerons deflect equally
        // in opposite directions.
        Assert.Equal(330.7f, Airplane.AileronLeft.transform.localEulerAngles.x, 0);
        Assert.Equal(29.3f, Airplane.AileronRight.transform.localEulerAngles.x, 0);
        float roll = Plane.transform.eulerAngles.z;
        Do("touch 1150 162 50");
        Assert.True(Turned(roll, Plane.transform.eulerAngles.z) > 1f);

        Do("touch 380 287 2");
        Assert.Equal(331f, Airplane.Rudder.transform.localEulerAngles.y, 0);
        float heading = Plane.transform.eulerAngles.y;
        Do("touch 380 287 50");
        Assert.True(Turned(heading, Plane.transform.eulerAngles.y) > 5f);
        Do(NoseDown);
        Assert.True(Airplane.Elevator.transform.localEulerAngles.x < 345f);
    }
}

public class StickTests : Flight
{
    [Fact]
    public void EachControllerModePutsTheControlsOnItsSticks()
    {
        TakeOff();
        GameController controller = Find<GameController>("GameControllers");
        JoystickIO.StickPosition[0] = new Vector2(0.5f, -0.5f);
        JoystickIO.StickPosition[1] = new Vector2(-0.25f, 1f);
        // Stick 0 is (0.5, -0.5) and stick 1 is (-0.25, 1). Modes 0 and 2 take throttle from stick
        // 1's y and elevator from stick 0's y; modes 1 and 3 swap them. Modes 0 and 1 take rudder
        // from stick 0's x and aileron from stick 1's x; modes 2 and 3 swap these. Throttle maps y
        // from -1..1 to 0..1, so -0.5 gives 0.25. The aileron values fit sign(x)·|x|^1.5: -0.25
        // gives -0.125 and 0.5 gives 0.3536.
        float[,] expected = { { 1f, -0.5f, 0.5f, -0.125f }, { 0.25f, 1f, 0.5f, -0.125f }, { 1f, -0.5f, -0.25f, 0.353553f }, { 0.25f, 1f, -0.25f, 0.353553f } };
        for (int mode = 0; mode < 4; mode++)
        {
            while (Manager.GetControllerMode() != mode) Manager.NextControllerMode();
            Assert.Equal(expected[mode, 0], controller.Throttle(), 4);
            Assert.Equal(expected[mode, 1], controller.Elevator(), 4);
            Assert.Equal(expected[mode, 2], controller.Rudder(), 4);
            Assert.Equal(expected[mode, 3], controller.Aileron(), 4);
        }
    }

    [Fact]
    public void TouchesMoveTheSticksAndOnlyTheThrottleStickHoldsWhenReleased()
    {
        TakeOff();
        // At take-off the throttle stick sits at the bottom, at y = -1.
        Assert.Equal(new Vector2(0, -1).ToString(), JoystickIO.StickPosition[0].ToString());
        Do("touch 300 99");
        Assert.Equal(new Vector2(0.34375f, -0.5f).ToString(), JoystickIO.StickPosition[0].ToString());
        Do("touch 1100 250");
        Assert.Equal(0.59375f, JoystickIO.StickPosition[1].x, 4);
        Assert.Equal(0.69841f, JoystickIO.StickPosition[1].y, 4);
        // Touching the other side recentres stick 0's x but keeps its y, so the throttle set by y
        // = -0.5 holds at 0.25, as read below.
        Assert.Equal(new Vector2(0, -0.5f).ToString(), JoystickIO.StickPosition[0].ToString());
        Do("frames 1");
        Assert.Equal(new Vector2(0, 0).ToString(), JoystickIO.StickPosition[1].ToString());
        Assert.Equal(0.25f, Find<GameController>("GameControllers").Throttle(), 4);

        // In the next mode the throttle moves to stick 1, so stick 1 now keeps its y and stick 0
        // recentres.
        Manager.NextControllerMode();
        Do("touch 1100 250", "touch 300 99", "frames 1");
        Assert.Equal(new Vector2(0, 0).ToString(), JoystickIO.StickPosition[0].ToString());
        Assert.Equal(0.69841f, JoystickIO.StickPosition[1].y, 4);
    }
}

public class ViewTests : Flight
{
    static string[] SubCameras()
    {
        return Object.FindObjectsOfType<Camera>().Where(c => c.enabled && c != Camera.main).Select(c => c.name).ToArray();
    }

    [Fact]
    public void TheCameraButtonAndTheSubWindowCycleTheViewsAndEveryCameraFollowsThePlane()
    {
        TakeOff();
        Do("frames 1");
        Assert.Equal("LookAtZoomCamera", Camera.main.name);
        Assert.Equal(new[] { "LookAtWideCamera" }, SubCameras());
        string[] mains = { "LookAtWideCamera", "CockpitCamera", "ChaseCamera", "LookAtZoomCamera" };
        string[] names = { "LookAt(Wide)", "Cockpit", "Chase", "LookAt(Zoom)" };
        for (int i = 0; i < 4; i++)
        {
            // Each press of the camera button makes the next view the main camera and prints its
            // name at mid-height, y 360.
            Do("touch 30 690 2");
            Assert.Equal(mains[i], Camera.main.name);
            Assert.NotEqual(0, Camera.main.cullingMask & (1 << 9)); // the lens flare's layer, which sub windows drop
            Assert.Equal(names[i], Engine.Drawn.Single(d => d.Style == "cameraText" && d.Rect.Value.y == 360).Text);
        }
        Do("frames 150");
        Assert.DoesNotContain(Engine.Drawn, d => d.Style == "cameraText");

        string[] subs = { "CockpitCamera", "ChaseCamera", "ZoomCamera" };
        string[] subNames = { "Cockpit", "Chase", "Zoom" };
        for (int i = 0; i < 3; i++)
        {
            // Tapping the sub window cycles it through three views, then off (where a SubView
            // entry is still drawn), then back to the wide look-at view.
            Do("touch 640 50 2");
            Assert.Equal(new[] { subs[i] }, SubCameras());
            Assert.Equal(subNames[i], Engine.Drawn.Single(d => d.Style == "cameraText").Text);
        }
        Do("touch 640 50 2");
        Assert.Empty(SubCameras());
        Assert.Contains(Engine.Drawn, d => d.Style == "SubView");
        Do("touch 640 50 2");
        Assert.Equal(new[] { "LookAtWideCamera" }, SubCameras());

        Do(FullThrottle, "frames 150");
        Vector3 plane = Plane.transform.position;
        foreach (string name in new[] { "LookAtZoomCamera", "LookAtWideCamera", "ZoomCamera" })
        {
            Transform cam = GameObject.Find(name).transform;
            // A dot product above 0.9 keeps each look-at camera within about 26 degrees of
            // pointing at the plane.
            Assert.True(Vector3.Dot(cam.forward, (plane - cam.position).normalized) > 0.9f, name);
        }
        Transform chase = GameObject.Find("ChaseCamera").transform;
        // The chase camera trails 7 units away in the ground plane, on the lower-z side, since the
        // plane has flown towards +z.
        Assert.Equal(7f, Vector3.Distance(new Vector3(chase.position.x, 0, chase.position.z), new Vector3(plane.x, 0, plane.z)), 1);
        Assert.True(chase.position.z < plane.z);
        Assert.Equal(GameObject.FindWithTag("Cockpit").transform.position.ToString(), GameObject.Find("CockpitCamera").transform.position.ToString());
    }
}

public class GearTests : Flight
{
    [Fact]
    public void TheGearButtonRaisesAndLowersTheThreeGears()
    {
        TakeOff();
        Do("frames 1");
        Assert.Contains(Engine.Drawn, d => d.Style == "GearDown");
        // touch 30 600 presses the gear button, and the 300 frames give the gears time to swing.
        Do("touch 30 600 2", "frames 300");
        Assert.Contains(Engine.Drawn, d => d.Style == "GearUp");
        foreach (GameObject gear in new[] { Airplane.GearLeft, Airplane.GearRight, Airplane.GearRear })
        {
            Assert.Equal(-1, gear.GetComponent<ControlGear>().gearForce);
            Vector3 closed = Quaternion.Euler(gear.GetComponent<ControlGear>().closedAngle) * Vector3.up;
            // A dot product above 0.99 puts each gear's up axis within about 8 degrees of its
            // closed direction.
            Assert.True(Vector3.Dot(gear.transform.localRotation * Vector3.up, closed) > 0.99f);
        }
        Do("touch 30 600 2", "frames 300");
        Assert.Contains(Engine.Drawn, d => d.Style == "GearDown");
        Assert.True(Vector3.Dot(Airplane.GearLeft.transform.localRotation * Vector3.up, Vector3.up) > 0.99f);
    }
}

public class InstrumentTests : Flight
{
    // Holds the plane still at a known place, heading and speed.
    static void HoldPlane()
    {
        // Kinematic bodies skip the physics step's force and drag, so the set velocity of 20 along
        // z stays as the speed the gauges read.
        Body.isKinematic = true;
        Body.velocity = new Vector3(0, 0, 20);
        // 91.44 m and 30.48 m are 300 ft and 100 ft, which gives round readings in feet.
        Plane.transform.position = new Vector3(91.44f, 30.48f, 0);
        Plane.transform.rotation = Quaternion.Euler(0, 90, 0);
        Do("frames 1");
    }

    static float Rotation(string texture)
    {
        return Engine.Drawn.Single(d => d.Text == texture).Rotation;
    }

    [Fact]
    public void GaugesShowHeightSpeedHeadingAndDistanceInFeet()
    {
        PlayerPrefs.SetInt("isAltimeter", 1);
        PlayerPrefs.SetInt("isSpeedometer", 1);
        PlayerPrefs.SetInt("isDG", 2);
        PlayerPrefs.SetInt("isDistancemeter", 1);
        TakeOff();
        HoldPlane();
        Assert.Equal(new[] { "DIR.", "270" }, Shown("Label").Where(t => t != ""));
        // At 100 ft the short hand has turned 36 degrees and the long hand a full turn, which fits
        // 1000 ft and 100 ft per revolution.
        Assert.Equal(36f, Rotation("AltimeterShortArrow"), 3);
        Assert.Equal(360f, Rotation("AltimeterLongArrow"), 3);
        // 20 m/s is about 44.7 mph, which fits the reading of 45 on a dial whose full turn is 125.
        Assert.Equal(360f * 45 / 125, Rotation("SpeedoArrow"), 3);
        // 316 ft fits the straight distance from the world origin: √(91.44² + 30.48²) ≈ 96.4 m ≈
        // 316 ft. The metric test shows the same distance as 96.
        Assert.Equal(360f * 316 / 3500, Rotation("DistanceArrow"), 3);
        Assert.Equal("SpeedometerYardPanel", Find<GUITexture>("SpeedometerA").texture.name);
        Assert.Equal("DistancemeterYardPanel", Find<GUITexture>("DistancemeterA").texture.name);
        Assert.Null(GameObject.Find("AltimeterD"));
    }

    [Fact]
    public void GaugesShowHeightSpeedHeadingAndDistanceInMetres()
    {
        Purchaser.TestBought.Add("distancemeter_digital");
        PlayerPrefs.SetInt("isAltimeter", 2);
        PlayerPrefs.SetInt("isSpeedometer", 2);
        PlayerPrefs.SetInt("isDG", 1);
        PlayerPrefs.SetInt("isDistancemeter", 2);
        PlayerPrefs.SetInt("isUnit", 1);
        TakeOff();
        HoldPlane();
        // Metric readouts of the held plane: 30.48 m shows as 30, 20 m/s × 3.6 gives 72 km/h, and
        // the distance shows as 96 m.
        Assert.Equal(new[] { "ALT.", "30", "Meter", ".SPEED", "72", "Km/h", "DIST.", "96", "Meter" }, Shown("Label").Where(t => t != ""));
        Assert.Equal(-270f, Rotation("DGArrow"), 3);
        Assert.Null(GameObject.Find("DistancemeterA"));
    }

    [Fact]
    public void NothingIsShownByDefaultNorAnUnownedGaugeChosenInPrefs()
    {
        TakeOff();
        Assert.Empty(Object.FindObjectsOfType<Indicators>().SelectMany(i => i.GetComponentsInChildren<GUITexture>()));
        Restart("Initialize");
        PlayerPrefs.SetInt("isDistancemeter", 1);
        // Rewrites the product ID in row 10 of the item table, after which the analog distance
        // meter chosen in prefs does not appear.
        GlobalVar.DB_Items[10][(int)GlobalVar.F_Items.ProductID] = "distancemeter_analog";
        TakeOff();
        Assert.Null(GameObject.Find("DistancemeterA"));
        Assert.Null(GameObject.Find("DistancemeterD"));
    }
}

public class SignalTests : Flight
{
    /// <summary>
    /// Moves the plane, runs the frames and reads the signal lamp's color. Calls run on from one
    /// another, because nothing puts the plane back in between.
    /// </summary>
    static Color Lamp(Vector3 position, string frames = "frames 1")
    {
        Plane.transform.position = position;
        Do(frames);
        return Find<GUITexture>("Signal(Clone)").color;
    }

    [Fact]
    public void PastTheFarRangeThePlaneStopsFlyingAndOutOfRangePutsItBack()
    {
        TakeOff();
        Do(FullThrottle, "frames 20");
        Assert.Equal(new Color(0.2f, 0.2f, 1f).ToString(), Lamp(new Vector3(0, 50, 500)).ToString());
        Lamp(new Vector3(0, 50, 1800));
        Assert.False(SignalControl.isOnSignal());
        Assert.Contains("Out of range", Shown("Button"));
        Do("frames 2");
        float speed = Body.velocity.magnitude;
        Do("frames 20");
        Assert.True(Body.velocity.magnitude < speed);
        Do("click Out of range", "frames 2");
        Assert.True(SignalControl.isOnSignal());
        Assert.DoesNotContain("Out of range", Shown("Button"));
        Assert.Equal(new Vector3(5, 0.5f, 5).ToString(), Plane.transform.position.ToString());
        Do(FullThrottle, "frames 20");
        Assert.True(Body.velocity.magnitude > 1f);
    }

    [Fact]
    public void TheLampFadesToRedAndBlinksFasterFartherOut()
    {
        TakeOff();
        // Between the blue near range and z 1200 the red part rises: 0.33 at z 800, then 1 at z
        // 1200.
        Assert.Equal(new Color(0.33333f, 0.2f, 0.86667f, 1f).ToString(), Lamp(new Vector3(0, 0, 800)).ToString());
        // The three calls at z 1200 follow one another, so the alpha traces the blink: 0.8, then 1
        // a frame later, then 0 five frames after that, while the signal still holds.
        Assert.Equal(new Color(1f, 0.2f, 0.2f, 0.8f).ToString(), Lamp(new Vector3(0, 0, 1200)).ToString());
        Assert.Equal(1f, Lamp(new Vector3(0, 0, 1200)).a);
        Assert.Equal(0f, Lamp(new Vector3(0, 0, 1200), "frames 5").a);
        Assert.True(SignalControl.isOnSignal());
    }
}

public class AccidentTests : Flight
{
    [Fact]
    public void HittingTheGroundCrashesThePlaneAndRetryPutsItBack()
    {
        TakeOff();
        Do(FullThrottle, "frames 350");
        // Pushes the nose down one touch at a time until the crash switches off the left wheel's
        // collider, at most 60 times.
        for (int i = 0; i < 60 && Airplane.GearLeft.GetComponent<WheelCollider>().enabled; i++) Do(NoseDown);
        Assert.True(Plane.transform.position.z > 70f);
        AudioSource crash = Plane.GetComponentInChildren<Crashed>().GetComponent<AudioSource>();
        Assert.True(crash.isPlaying && crash.volume == 1f);
        Assert.All(Plane.GetComponentsInChildren<WheelCollider>(), w => Assert.False(w.enabled));
        // The crash flag comes on only after another 60 frames, by which time the engine sound is
        // silent.
        Do("frames 60");
        Assert.True(Airplane._Crashed);
        Assert.Equal(0f, Plane.GetComponent<AudioSource>().volume);
        Do("click CRASH", "frames 1");
        Assert.False(Airplane._Crashed);
        Assert.DoesNotContain("CRASH", Shown());
        Assert.Equal(new Vector3(5, 0.5f, 5).ToString(), Plane.transform.position.ToString());
        Assert.All(Plane.GetComponentsInChildren<WheelCollider>(), w => Assert.True(w.enabled));
    }

    [Fact]
    public void TouchingTheRiverSinksThePlaneWithASplash()
    {
        TakeOff();
        Do(FullThrottle, "frames 100");
        // Dives until the body turns kinematic, the sign that it touched the river, at most 30
        // times.
        for (int i = 0; i < 30 && !Body.isKinematic; i++) Do(NoseDown);
        Assert.True(Body.isKinematic);
        Assert.True(Plane.GetComponentInChildren<WaterSinked>().GetComponent<AudioSource>().isPlaying);
        ParticleEmitter splash = Find<ParticleEmitter>("WaterSurfaceSplash");
        Assert.Equal(1f, splash.maxEnergy);
        Assert.Equal(0.3f, splash.transform.position.y, 3);
        Assert.InRange(splash.transform.position.z, 30f, 70f);
        float y = Plane.transform.position.y;
        Do("frames 100");
        // Though kinematic, and so no longer moved by physics, the plane keeps going down as it
        // sinks, and the splash stops emitting.
        Assert.True(Plane.transform.position.y < y);
        Assert.Equal(0f, splash.maxEnergy);
        Do("click CRASH", "frames 1");
        Assert.False(Body.isKinematic);
        Assert.Equal(new Vector3(5, 0.5f, 5).ToString(), Plane.transform.position.ToString());
    }
}

public class LensFlareTests : Flight
{
    static Vector3 FromCamera()
    {
        return GameObject.FindWithTag("LensFlare").transform.position - Camera.main.transform.position;
    }

    [Fact]
    public void TheFlareStaysAHundredUnitsFromTheMainCameraAlongTheFieldsDirection()
    {
        TakeOff();
        Do(FullThrottle, "frames 100");
        // The flare sits 100 units from the main camera along this field's direction (-0.5, 0.4,
        // 0.8), and it still does after the switch to the wide camera.
        Assert.Equal((new Vector3(-0.5f, 0.4f, 0.8f).normalized * 100).ToString(), FromCamera().ToString());
        Do("touch 30 690 2", "frames 50");
        Assert.Equal("LookAtWideCamera", Camera.main.name);
        Assert.Equal((new Vector3(-0.5f, 0.4f, 0.8f).normalized * 100).ToString(), FromCamera().ToString());
    }

    [Fact]
    public void TheSeasideFieldHasItsOwnSunAndStartingHeading()
    {
        Purchaser.TestBought.Add("airfield_seaside");
        // >> picks the next field before Select. The seaside field needs its purchase added first,
        // and it starts facing 90 degrees with its flare along (0.6, 0.3, -0.7).
        Do("click No", "click Start", "click >>", "click Select", "frames 10", "click Take off", "click Fly", "frames 4");
        Assert.Equal("Airfield1", Application.loadedLevelName);
        Assert.Equal(90f, Plane.transform.eulerAngles.y, 3);
        Assert.Equal((new Vector3(0.6f, 0.3f, -0.7f).normalized * 100).ToString(), FromCamera().ToString());
    }
}

public class LoadLevelAsyncTests : Play
{
    [Fact]
    public void TheCoroutineLoadsTheSceneAndLogsItsProgress()
    {
        Do("click No");
        // Starting the coroutine writes log output but leaves the scene unchanged until a frame
        // runs.
        string log = Logged(() => Manager.StartCoroutine(Manager.LoadLevelAsync("Config")));
        Assert.Equal("Mainmenu", Application.loadedLevelName);
        log += Logged("frames 1");
        Assert.Equal("Config", Application.loadedLevelName);
        log += Logged("frames 2");
        // Progress is logged as 0% and then 90%, and the scene has already switched after the
        // first frame.
        Assert.Equal(new[] { "log: progress=0%", "log: progress=90%" }, log.Split('\n').Select(l => l.Trim()).Where(l => l.Contains("progress")));
    }
}
