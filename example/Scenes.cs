// What each Unity scene and prefab of the game holds, as far as the scripts use it: objects,
// components, tags, layers and field links. Art is left out: textures, materials and sounds are
// blank placeholders.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Each AddScene pairs a scene name with the builder Engine calls when loading it, and a
    /// scene's index is its place in this order. One Airfield scene is added per data row of
    /// airfields.csv, named Airfield0 upward, and all are built the same way.
    /// </summary>
    public static void RegisterAll()
    {
        Engine.AddScene("Initialize", Initialize);
        Engine.AddScene("Mainmenu", () => { GameObject menu = new GameObject("Mainmenu"); menu.AddComponent<UpdateDialog>(); menu.AddComponent<mainmenu>(); });
        // The Lock GUITexture is a separate scene object; MainCamera hands it back through
        // lockObject so the chooser can link it as LockTexture.
        Engine.AddScene("SelectField", () => { GameObject lockObject; MainCamera(true, out lockObject).AddComponent<SelectField>().LockTexture = lockObject; });
        Engine.AddScene("SelectPlane", () => { GameObject lockObject; MainCamera(true, out lockObject).AddComponent<SelectPlane>().LockTexture = lockObject; });
        Engine.AddScene("SelectGameMode", () => new GameObject("SelectGameMode").AddComponent<SelectGameMode>());
        Engine.AddScene("Loading", () => new GameObject("Loading").AddComponent<Loading>());
        Engine.AddScene("Config", () => new GameObject("Config").AddComponent<Config>());
        Engine.AddScene("Controller", Controller);
        Engine.AddScene("Indicators", () => new GameObject("Indicators").AddComponent<IndicatorsSetting>());
        Engine.AddScene("Shop", () => new GameObject("Shop").AddComponent<Shop>());
        for (int i = 0; i < Rows("airfields"); i++) Engine.AddScene("Airfield" + i, Airfield);
        Engine.AddScene("LensFlareCheck", LensFlareCheck);
    }

    static int Rows(string table)
    {
        // Counts the non-empty lines of Resources/<table>.csv in the program's folder, minus one
        // for the header row, so a header plus three data lines gives 3. A missing file throws.
        return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", table + ".csv")).Count(line => line != "") - 1;
    }

    static T Blank<T>(string name) where T : UnityEngine.Object, new()
    {
        // An asset with a name and no content, used wherever the scripts expect a texture,
        // material or icon.
        return new T { name = name };
    }

    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // The parent is set first so that the given coordinates are an offset from it: Child(root,
        // "Rudder", 0, 0.2f, -0.5f) sits at (0, 0.2, -0.5) relative to root.
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static void Initialize()
    {
        GlobalVar gvar = new GameObject("GlobalVariables").AddComponent<GlobalVar>();
        // The three arrays follow the CSV row counts: one airplane prefab per row of
        // airplanes.csv, one skybox per row of airfields.csv and one icon per row of items.csv.
        gvar.AirplaneObjects = Enumerable.Range(0, Rows("airplanes")).Select(i => Airplane("Airplane" + i)).ToArray();
        gvar.EquirectangularSkyboxes = Enumerable.Range(0, Rows("airfields")).Select(i => Blank<Material>("Skybox" + i)).ToArray();
        gvar.ItemIcons = Enumerable.Range(0, Rows("items")).Select(i => Blank<Texture2D>("ItemIcon" + i)).ToArray();

        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<GameManaging>();
        manager.AddComponent<ControlItem>();
        // GameGenerate is given the balloon game prefab as Mode_BalloonGame, to be instantiated
        // later.
        manager.AddComponent<GameGenerate>().Mode_BalloonGame = BalloonGame();
        new GameObject("UnityGameObjectReceiver");
        new GameObject("Initialize").AddComponent<Initialize>();
    }

    // "Main Camera" with a Skybox for the choice scenes, or without for the lens flare tool.
    static GameObject MainCamera(bool withSkybox, out GameObject lockObject)
    {
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        lockObject = null;
        // The lens flare tool passes false, so its camera gets no Skybox and lockObject stays
        // null.
        if (!withSkybox) return cam;
        cam.AddComponent<Skybox>();
        lockObject = new GameObject("Lock");
        lockObject.AddComponent<GUITexture>().texture = Blank<Texture>("Lock");
        return cam;
    }

    static void Controller()
    {
        new GameObject("Controller").AddComponent<Controller>();
        // Makes eight GUITextures, mode1L to mode4L and mode1R to mode4R, each with a blank
        // texture that bears its own name.
        foreach (string side in new[] { "L", "R" })
            for (int mode = 1; mode <= 4; mode++)
                new GameObject("mode" + mode + side).AddComponent<GUITexture>().texture = Blank<Texture>("mode" + mode + side);
    }

    static void LensFlareCheck()
    {
        GameObject unused;
        MainCamera(false, out unused).AddComponent<CheckLensFlarePosition>().LensF = new GameObject("LensFlare");
    }

    static void Airfield()
    {
        GameObject ground = new GameObject("Ground");
        // The ground box is 100 tall and centred at y = -50, so it spans y -100 to 0.
        ground.transform.position = new Vector3(0, -50, 0);
        ground.AddComponent<Collider>().size = new Vector3(5000, 100, 5000);
        ground.AddComponent<BalloonDestroyer>();

        // The river is tagged Water and put on layer 12. Its box spans z 30 to 70 and y -0.8 to
        // 0.2.
        GameObject river = new GameObject("River") { tag = "Water", layer = 12 };
        river.transform.position = new Vector3(0, -0.3f, 50);
        river.AddComponent<Collider>().size = new Vector3(5000, 1, 40);

        new GameObject("WaterSurfaceSplash") { tag = "WaterSurfaceSplash" }.AddComponent<ParticleEmitter>();

        // All five links below are prefabs made through Engine.Prefab, so they stay out of the
        // scene until instantiated.
        GameController controller = new GameObject("GameControllers").AddComponent<GameController>();
        controller.CamerasObject = Cameras();
        controller.IndicatorsObject = Indicators();
        controller.JoysticksObject = Joysticks();
        controller.LenzflareObject = Engine.Prefab(() => new GameObject("LensFlare") { tag = "LensFlare" }.AddComponent<LensFlarePositioning>().gameObject);
        controller.SignalObject = Engine.Prefab(() =>
        {
            GameObject signal = new GameObject("Signal");
            signal.AddComponent<GUITexture>().texture = Blank<Texture>("Signal");
            signal.AddComponent<SignalControl>();
            return signal;
        });
    }

    static GameObject Airplane(string name)
    {
        // Each airplane is a prefab. The links set here between its parts are pointed at the
        // copies when Engine's Instantiate copies the hierarchy.
        return Engine.Prefab(() =>
        {
            // The root and the Mesh child are both tagged Plane, while the Body collider child is
            // tagged DestructiveCollider.
            GameObject root = new GameObject(name) { tag = "Plane" };
            root.AddComponent<Rigidbody>();
            root.AddComponent<AudioSource>();
            ControlAirplane plane = root.AddComponent<ControlAirplane>();
            GameObject body = Child(root, "Body");
            body.tag = "DestructiveCollider";
            body.AddComponent<Collider>().size = new Vector3(1.5f, 0.5f, 1.2f);
            Child(root, "Mesh").AddComponent<MeshRenderer>().gameObject.tag = "Plane";
            plane.Propeller = Child(root, "Propeller", 0, 0, 0.6f).transform;
            plane.AileronLeft = Child(root, "AileronLeft", -0.5f);
            plane.AileronRight = Child(root, "AileronRight", 0.5f);
            plane.Rudder = Child(root, "Rudder", 0, 0.2f, -0.5f);
            plane.Elevator = Child(root, "Elevator", 0, 0, -0.5f);
            // The legs close to different angles: the side legs by -90 and 90 about z, and the
            // rear leg by 90 about x.
            plane.GearLeft = Gear(root, "GearLeft", -0.3f, 0.2f, new Vector3(0, 0, -90));
            plane.GearRight = Gear(root, "GearRight", 0.3f, 0.2f, new Vector3(0, 0, 90));
            plane.GearRear = Gear(root, "GearRear", 0, -0.5f, new Vector3(90, 0, 0));
            Child(root, "Crashed").AddComponent<AudioSource>().gameObject.AddComponent<Crashed>();
            Child(root, "WaterSinked").AddComponent<AudioSource>().gameObject.AddComponent<WaterSinked>();
            plane.DefPonpon = Child(root, "Ponpon");
            plane.DefPonpon.AddComponent<AudioSource>();
            plane.DefSmoke = Child(root, "Smoke", 0, 0, 0.6f);
            plane.DefSmoke.AddComponent<ParticleEmitter>();
            plane.DefSmoke.AddComponent<ParticleRenderer>();
            Child(root, "Cockpit", 0, 0.2f, 0.1f).tag = "Cockpit";
            Child(root, "Shadow", 0, -0.5f).AddComponent<PutShadow>();
            return root;
        });
    }

    // A gear leg whose wheel reaches just below the plane's lowest point.
    static GameObject Gear(GameObject root, string name, float x, float z, Vector3 closedAngle)
    {
        // The leg sits at y -0.45 and its wheel box is 0.2 tall, so it reaches y -0.55. That is
        // below the 0.5-tall body box, whose bottom is at -0.25, and below the Shadow child at
        // -0.5.
        GameObject gear = Child(root, name, x, -0.45f, z);
        gear.AddComponent<ControlGear>().closedAngle = closedAngle;
        gear.AddComponent<WheelCollider>().size = new Vector3(0.1f, 0.2f, 0.2f);
        return gear;
    }

    static GameObject Cameras()
    {
        // Five view cameras share one root. The three CameraLookAt cameras differ only by Mode:
        // left at its default for LookAtZoomCamera, 1 for LookAtWideCamera and 2 for ZoomCamera.
        return Engine.Prefab(() =>
        {
            GameObject root = new GameObject("Cameras");
            ControlCamera control = root.AddComponent<ControlCamera>();
            control.LookAtZoomCamera = ViewCamera(root, "LookAtZoomCamera").AddComponent<CameraLookAt>().gameObject;
            control.LookAtWideCamera = ViewCamera(root, "LookAtWideCamera").AddComponent<CameraLookAt>().gameObject;
            control.LookAtWideCamera.GetComponent<CameraLookAt>().Mode = 1;
            control.CockpitCamera = ViewCamera(root, "CockpitCamera").AddComponent<CameraCockpit>().gameObject;
            control.ChaseCamera = ViewCamera(root, "ChaseCamera").AddComponent<CameraChase>().gameObject;
            control.ZoomCamera = ViewCamera(root, "ZoomCamera").AddComponent<CameraLookAt>().gameObject;
            control.ZoomCamera.GetComponent<CameraLookAt>().Mode = 2;
            return root;
        });
    }

    static GameObject ViewCamera(GameObject root, string name)
    {
        // Each view camera gets its own Camera, AudioListener and GUILayer.
        GameObject cam = Child(root, name);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        cam.AddComponent<GUILayer>();
        return cam;
    }

    static GameObject Indicators()
    {
        // There are four gauges: altimeter, speedometer, directional gyro and distance meter. Each
        // has an analog GUITexture dial with its arrow as a child and a digital child with no
        // texture, and both are linked into Indicators.
        return Engine.Prefab(() =>
        {
            GameObject root = new GameObject("Indicators");
            Indicators indicators = root.AddComponent<Indicators>();

            indicators.AltimeterA = Gauge(root, "AltimeterA");
            indicators.AltimeterA.AddComponent<AltimeterAnalog>();
            Gauge(indicators.AltimeterA, "AltimeterLongArrow").AddComponent<AltimeterLongArrow>();
            Gauge(indicators.AltimeterA, "AltimeterShortArrow").AddComponent<AltimeterShortArrow>();
            indicators.AltimeterD = Child(root, "AltimeterD");
            indicators.AltimeterD.AddComponent<AltimeterDigital>();

            indicators.SpeedometerA = Gauge(root, "SpeedometerA");
            SpeedometerAnalog speedometer = indicators.SpeedometerA.AddComponent<SpeedometerAnalog>();
            // The speedometer and the distance meter each get two blank panels, MeterPanel and
            // YardPanel.
            speedometer.MeterPanel = Blank<Texture>("SpeedometerMeterPanel");
            speedometer.YardPanel = Blank<Texture>("SpeedometerYardPanel");
            Gauge(indicators.SpeedometerA, "SpeedoArrow").AddComponent<SpeedoArrow>();
            indicators.SpeedometerD = Child(root, "SpeedometerD");
            indicators.SpeedometerD.AddComponent<SpeedometerDigital>();

            indicators.DirectionalGyroA = Gauge(root, "DGA");
            indicators.DirectionalGyroA.AddComponent<DGAnalog>();
            Gauge(indicators.DirectionalGyroA, "DGArrow").AddComponent<DGArrow>();
            indicators.DirectionalGyroD = Child(root, "DGD");
            indicators.DirectionalGyroD.AddComponent<DGDigital>();

            indicators.DistancemeterA = Gauge(root, "DistancemeterA");
            DistancemeterAnalog distancemeter = indicators.DistancemeterA.AddComponent<DistancemeterAnalog>();
            distancemeter.MeterPanel = Blank<Texture>("DistancemeterMeterPanel");
            distancemeter.YardPanel = Blank<Texture>("DistancemeterYardPanel");
            Gauge(indicators.DistancemeterA, "DistanceArrow").AddComponent<DistanceArrow>();
            indicators.DistancemeterD = Child(root, "DistancemeterD");
            indicators.DistancemeterD.AddComponent<DistancemeterDigital>();
            return root;
        });
    }

    static GameObject Gauge(GameObject parent, string name)
    {
        // The dial texture is blank and named after the child, so each gauge's texture can be told
        // apart by name.
        GameObject gauge = Child(parent, name);
        gauge.AddComponent<GUITexture>().texture = Blank<Texture>(name);
        return gauge;
    }

    static GameObject Joysticks()
    {
        return Engine.Prefab(() =>
        {
            GameObject root = new GameObject("Joysticks");
            JoystickIO joystick = root.AddComponent<JoystickIO>();
            joystick.RightStick = Child(root, "RightStick");
            joystick.LeftStick = Child(root, "LeftStick");
            return root;
        });
    }

    static GameObject BalloonGame()
    {
        // The balloon is its own prefab, made first so the generator can link it. That link points
        // outside the game's hierarchy, so instantiating the game keeps it aimed at this prefab.
        GameObject balloon = Engine.Prefab(() =>
        {
            GameObject b = new GameObject("Balloon") { tag = "Target" };
            b.AddComponent<Rigidbody>();
            b.AddComponent<Collider>().size = new Vector3(2, 2, 2);
            b.AddComponent<MeshRenderer>();
            b.AddComponent<AudioSource>();
            b.AddComponent<BalloonBehavior>();
            return b;
        });
        return Engine.Prefab(() =>
        {
            GameObject root = new GameObject("BalloonGame");
            GameObject generatorObject = Child(root, "BalloonGenerator", 0, 20, 0);
            GameObject timerObject = Child(root, "GameTimer");
            GameObject startAndEndObject = Child(root, "StartAndEnd");
            GameObject scoreObject = Child(root, "ScoreCalculator");
            // Makes a child of the root holding a UILabel and a DisplayText, one for each text the
            // game shows.
            Func<string, GameObject> label = name =>
            {
                GameObject l = Child(root, name);
                l.AddComponent<UILabel>();
                l.AddComponent<DisplayText>();
                return l;
            };

            // These links wire the message chain: the generator and StartAndEnd reach GameTimer,
            // GameTimer reaches StartAndEnd, and StartAndEnd reaches the score.
            BalloonGenerator generator = generatorObject.AddComponent<BalloonGenerator>();
            generator.BalloonPrefab = balloon;
            generator.GameTimer = timerObject;

            GameTimer timer = timerObject.AddComponent<GameTimer>();
            timer.GameTimerLabel = label("TimerLabel");
            timer.StartAndEnd = startAndEndObject;

            StartAndEnd startAndEnd = startAndEndObject.AddComponent<StartAndEnd>();
            // FinishByPlaneAccident shares StartAndEnd's object, so a message sent to that object
            // reaches both behaviours.
            startAndEndObject.AddComponent<FinishByPlaneAccident>();
            startAndEnd.GameTimer = timerObject;
            startAndEnd.BalloonGenerator = generatorObject;
            startAndEnd.CountDownLabel = label("CountDownLabel");
            startAndEnd.ScoreCalculator = scoreObject;

            ScoreCalculator score = scoreObject.AddComponent<ScoreCalculator>();
            score.ScoreLabel = label("ScoreLabel");
            score.ThisTimeScore = label("ThisTimeScore");
            // The five ranking labels are made in order, first to fifth, so RankingTexts[0] shows
            // the top place.
            score.RankingTexts = new[] { "Text_1st", "Text_2nd", "Text_3rd", "Text_4th", "Text_5th" }.Select(label).ToArray();
            return root;
        });
    }
}
