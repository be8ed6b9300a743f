/*
 * Runs the level scenes without a player: helpers build a fresh scene per test, add components
 * with their fields wired through setup lambdas, and advance simulated time with Run or single
 * frames with StandIn.Step. Each fact builds its own scene through New, Taxi or Tank. xUnit
 * creates a new class instance per fact, so the object fields here hold only that test's scene.
 * The components under test are then reached through static instances and PlayerPrefs-backed
 * playerPrefz. The facts cover the countdown timer and pass/fail panels, a taxi mission advanced
 * through trigger transitions, and the endless tank mode.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;
using Flow = levelTransFlyTaxi;

public class LevelTaxiTankTests
{
    /// <summary>
    /// Creates a named child under p and sets its active flag. Children made inactive, such as the
    /// result panels, stay hidden until the code under test shows them.
    /// </summary>
    internal static GameObject Kid(GameObject p, string n, bool on = true) { GameObject g = SceneKit.Make(n, p.transform); g.SetActive(on); return g; }
    internal static Text Txt(GameObject p, string n) => Kid(p, n).Add<Text>();
    internal static Collider Col(GameObject p, string n, string tag = "Untagged", int layer = 0) { GameObject g = Kid(p, n); g.tag = tag; g.layer = layer; return g.Add<BoxCollider>(); }
    /// <summary>
    /// Resets SceneKit before storing the level number, so earlier tests leave no objects or log
    /// lines behind. Only Play activates the returned root.
    /// </summary>
    internal static GameObject Scene(int level) { SceneKit.Reset(); playerPrefz.setCurrentLevel(1, level); return SceneKit.Make("scene"); }
    internal static timeController Tc(GameObject r) => r.Add<timeController>(t => t.timerText = Txt(r, "timer"));
    internal static gameController Gc(GameObject r) => r.Add<gameController>(g =>
    {
        // All three panels start inactive, so Passed, Failed and the video check read false until
        // gameController turns one on.
        g.levelCompletePanel = Kid(r, "pass", false); g.levelFailedPanel = Kid(r, "fail", false); g.watchVideoPanel = Kid(r, "video", false); g.failReasonText = Txt(r, "reason");
    });
    internal static void Run(float s) => StandIn.Run(s);
    internal static void Rcc(GameObject r, GameObject car)
    {
        GameObject cam = Kid(r, "vcam"); cam.Add<SmoothFollow>();
        // Points the RCC kit at the hidden car and the follow camera, which the taxi flow later
        // uses to switch the player into the car.
        r.Add<controller_kit_rcc>(k => { k.rccCam1 = Kid(r, "rccCam1"); k.rccCam = Kid(r, "rcc").Add<RCC_Camera>(); k.vehicleCamera = cam; k.vehicle = car; });
    }
    internal static Vector3 Pos(GameObject g) => g.transform.position;
    /// <summary>
    /// Passing true includes inactive children, so the label is found even under a hidden panel.
    /// </summary>
    internal static string Shown(GameObject ui) => ui.GetComponentInChildren<Text>(true).text;

    GameObject root, player, car, trigP, trigV, footUi, carUi, cutCam, tank;
    GameObject[] spots = new GameObject[3];
    gameController gc;
    tankt_controller ctl;
    tankt_env_move env;
    levelDesignerGeneric ld;

    GameObject Obj(string n, bool on = true) => Kid(root, n, on);
    bool Passed => gc.levelCompletePanel.activeSelf;
    bool Failed => gc.levelFailedPanel.activeSelf;
    string Timer => timeController.instance.timerText.text;
    /// <summary>
    /// Play(0) only activates root, which starts the components' lifecycle without advancing time.
    /// </summary>
    void Play(float s) { root.SetActive(true); Run(s); }
    void New(int level) { root = Scene(level); gc = Gc(root); Tc(root); }

    [Fact]
    public void TimerCountsDownPausesAndTimeOutFails()
    {
        // Worked case: 61 seconds reads "1:01". After 1.5 s it holds 59.5 s and reads "1:00", so
        // the display rounds up. The 3 paused seconds do not count, and adding 5 gives 64.5 s,
        // "1:05".
        New(3); Play(0); timeController tc = timeController.instance;
        tc.startTimerLevel(61); Equal("1:01", Timer);
        Run(1.5f); tc.pause(); Run(3); Equal("1:00", Timer);
        tc.resume(); tc.addTime(5); Equal("1:05", Timer);
        // After 64 s, 0.5 s is left, so the level has not failed yet. One more second expires the
        // timer, stops it, shows "0:00" and logs the level-3 failure.
        Run(64); False(Failed);
        Run(1); True(Failed && !tc.start && Timer == "0:00" && SceneKit.Logged("level-3-failed"));
    }

    [Fact]
    public void DelayedPassOpensNextLevelAndSavesCashOnce()
    {
        // Level 2 starts with 2 open levels and 5 cash. Passing it should open level 3 and save 5
        // + 30 = 35.
        root = Scene(2); gc = Gc(root); playerPrefz.setOpenLevels(2); playerPrefz.setCash(5);
        cashHandler cash = root.Add<cashHandler>(c => c.myCash = Txt(root, "cash"));
        // LevelPassed(0.5f) delays the panel, so it is still hidden at 0.4 s and shown by 0.6 s.
        Play(0); cash.addCash(30); gc.LevelPassed(0.5f);
        Run(0.4f); False(Passed);
        Run(0.2f); True(Passed && playerPrefz.getOpenLevels() == 3 && playerPrefz.getCash() == 35 && SceneKit.Logged("level-2-complete"));
        // Once the level has passed, later fail, video and pass calls show nothing new and do not
        // save the cash a second time.
        gc.LevelFailed(); gc.LevelFailed_watchVideo(); gc.LevelPassed();
        False(Failed || gc.watchVideoPanel.activeSelf || playerPrefz.getCash() != 35);
    }

    [Fact]
    public void FailShowsReasonAndVideoOfferKeepsLevelOpen()
    {
        New(1); Play(0); timeController tc = timeController.instance;
        // With start cleared before pause and resume, the countdown does not run, so 2 s later it
        // still reads "0:30".
        tc.startTimerLevel(30); tc.start = false; tc.pause(); tc.resume();
        Run(2); Equal("0:30", Timer);
        gc.LevelFailed_watchVideo(); True(gc.watchVideoPanel.activeSelf);
        // The delayed game over with reason "wrecked" has not failed the level at 0.9 s. By 1.1 s
        // the reason is on the fail panel's text.
        gc.StartCoroutine(gc.delayGameOver(1, "wrecked")); Run(0.9f); False(Failed);
        Run(0.2f); gc.LevelFailed(); True(Failed && gc.failReasonText.text == "wrecked");
    }

    /// <summary>
    /// Builds a one-level taxi mission: foot and car control sets, two hidden popups, a level1
    /// cutscene with an inactive cut0, a walking player, a hidden car with a door point, two hidden
    /// trigger colliders and three target spots. It returns the level flow with no start positions,
    /// and each test sets transitions before Play.
    /// </summary>
    Flow Taxi()
    {
        New(1); root.Add<InputManager>();
        GameObject ui = Obj("controls"), pops = Obj("pop"), cuts = Obj("cutscenes"), hc = Obj("humanCam"), ps = Obj("players"), vs = Obj("vehicles");
        footUi = Kid(ui, "foot"); carUi = Kid(ui, "car");
        root.Add<gameUIController>(u => { u.controlsPanel = ui; u.controls_UI = new[] { footUi, carUi }; });
        Kid(pops, "p0", false); Kid(pops, "p1", false); root.Add<popups_menu>(p => p.parentPanel = pops.transform);
        Kid(Kid(Kid(cuts, "level1"), "cut0", false), "pose"); cutCam = Obj("cutCam");
        root.Add<cutsceneController>(c => { c.cam = cutCam; c.levelsObjects = cuts.transform; });
        player = Kid(ps, "player"); player.Add<Character_Controller>(); player.Add<playerTriggersCar>();
        car = Kid(vs, "car", false); car.Add<RCC_CarControllerV3>(); car.Add<Rigidbody>(); car.Add<playerTriggersCar>();
        // The door point sits one unit right of the car at the origin. The door-trigger test
        // expects trigP there when a step uses the car trigger.
        Kid(car, "doorPS").transform.localPosition = Vector3.right; hc.Add<SmoothFollow>(); Rcc(root, car);
        (trigP = Col(root, "trigP", "trigger").gameObject).SetActive(false); (trigV = Col(root, "trigV", "trigger").gameObject).SetActive(false);
        GameObject fl = Obj("flow"), lv = Kid(fl, "level1"), ts = Kid(lv, "triggers"), etc = Kid(lv, "etc"), scenes = Kid(lv, "scenes");
        // Spots lie on the x axis at 10, 20 and 30.
        for (int i = 0; i < 3; i++) (spots[i] = Kid(ts, "t" + i)).transform.position = Vector3.right * 10 * (i + 1);
        fl.Add<taxi_game_flow>(f =>
        {
            f.human_camera = hc; f.triggerPlayer = trigP; f.triggerVehicle = trigV; f.players_ = ps.transform; f.vehicles_ = vs.transform;
            f.cams_ = new GameObject[0]; f.patientCountText = Txt(root, "count");
        });
        return lv.Add<Flow>(l => l.startPositions = new Flow.strPoses[0]);
    }

    static Flow.flowSh Step(Flow.gstate who, GameObject at, bool cut = false) => new Flow.flowSh { plyState = who, trigger_go = at, cutscenePlay = cut };
    /// <summary>
    /// The passenger counter text, read as "done/total".
    /// </summary>
    string Count => taxi_game_flow.instance.patientCountText.text;

    // Holds `who` inside the trigger each frame until the step moves or hides the trigger.
    static void Stay(GameObject who, GameObject trig, int frames = 140)
    {
        // The trigger's starting position is recorded so the loop stops as soon as the flow moves
        // the trigger to the next step.
        Vector3 at = Pos(trig);
        for (int i = 0; i < frames && trig.activeSelf && Pos(trig) == at; i++) { who.SendMessage("OnTriggerStay", trig.GetComponent<Collider>()); StandIn.Step(); }
        // One extra frame lets the flow finish reacting to the last stay before the caller
        // asserts.
        StandIn.Step();
    }

    [Fact]
    public void TaxiMissionWalksDrivesCountsAndPasses()
    {
        Flow lv = Taxi();
        // Walk to spot 0, drive to spot 1 with a cutscene, then drive to spot 2. The counter goes
        // from "0/1" to "1/1" across the cutscene step.
        lv.transitions = new[] { Step(Flow.gstate.player, spots[0]), Step(Flow.gstate.car, spots[1], true), Step(Flow.gstate.car, spots[2]) };
        Play(0.1f); True(Pos(trigP) == Pos(spots[0]) && Count == "0/1");
        // The foot controls are selected while their parent controls panel is still inactive, and
        // the first popup p0 is shown.
        True(footUi.activeSelf && !carUi.activeSelf && !footUi.transform.parent.gameObject.activeSelf && root.transform.Find("pop/p0").gameObject.activeSelf);
        Stay(player, trigP);
        // Reaching the walking trigger swaps the player for the car, starts the engine, switches
        // to the car controls and moves trigV to spot 1.
        True(!player.activeSelf && car.activeSelf && car.GetComponent<RCC_CarControllerV3>().engineRunning && carUi.activeSelf && !footUi.activeSelf);
        Equal(Pos(spots[1]), Pos(trigV));
        // A cutscene step turns on the cutscene camera and hides the car controls until it ends
        // about 5 s later.
        Stay(car, trigV); True(cutCam.activeSelf && !carUi.activeSelf);
        Run(5.1f); True(!cutCam.activeSelf && Count == "1/1" && Pos(trigV) == Pos(spots[2]));
        Stay(car, trigV); Run(0.2f); True(Passed);
    }

    [Fact]
    public void TaxiDoorTriggerFullStopAndSubPoints()
    {
        // With sub points on, the spot-1 step also visits spot 1's children in order: sub0 at
        // z=40, then sub1 at z=80.
        Flow lv = Taxi(); lv.use_subPoints = true;
        Kid(spots[1], "sub0").transform.position = Vector3.forward * 40; Kid(spots[1], "sub1").transform.position = Vector3.forward * 80;
        Flow.flowSh door = Step(Flow.gstate.player, spots[0]); door.ogetCarTrigger = true;
        lv.transitions = new[] { door, Step(Flow.gstate.car, spots[1]) };
        // The door step places trigP at the car's door point (1,0,0) instead of at spot 0.
        Play(0.1f); Equal(Vector3.right, Pos(trigP));
        // The car is in trigV for 100 frames, leaves, and stays another 100 frames. The trigger is
        // still at spot 1 afterwards, and only the next stay of up to 140 frames advances it.
        Stay(player, trigP); Stay(car, trigV, 100); car.SendMessage("OnTriggerExit", trigV.GetComponent<Collider>());
        Stay(car, trigV, 100); Equal(Pos(spots[1]), Pos(trigV));
        Stay(car, trigV); Equal(Vector3.forward * 40, Pos(trigV));
        Stay(car, trigV); Equal(Vector3.forward * 80, Pos(trigV));
        // Standing on sub1 alone does not pass the level. One more stay is needed before the pass
        // shows.
        Run(0.2f); False(Passed);
        Stay(car, trigV); Run(0.2f); True(Passed);
    }

    /// <summary>
    /// Builds the endless tank scene for the given saved item, with mode 2 set statically. It
    /// creates three road patches with triggers and end points, traffic at speed 10, a pool of two
    /// wrecks, destruction prefabs, mode UI, coin particles, cash, one level's coin and diamond
    /// goals, and the main controller wired to all of them.
    /// </summary>
    tankt_main_cont Tank(int item = 0)
    {
        New(1); playerPrefz.setCurrentITEM(item); statics_.MODE = 2;
        GameObject shot = Obj("missile"), e = Obj("env"), pool = Obj("wrecksA");
        tank = Obj("tank"); tank.Add<playerTriggersCar>(); tank.Add<magnetPower>(m => { m.radius = 5; m.duration = 1; }); shot.Add<Rigidbody>();
        ctl = tank.Add<tankt_controller>(c => { c.bar = Obj("hp").Add<Image>(); c.spawnPoint = tank.transform; c.missile = shot; c.offset = 2; });
        for (int i = 0; i < 3; i++)
        {
            GameObject p = Kid(e, "patch" + i);
            // Patches start at z = 0, 10 and 20, and each end child sits 10 further ahead.
            p.transform.position = Vector3.forward * 10 * i;
            Col(p, "trig", "trigger"); Kid(p, "end").transform.localPosition = Vector3.forward * 10;
        }
        env = e.Add<tankt_env_move>(m => { m.speed = 10; m.vect = Vector3.forward; m.nextOffsetPosChildNo = 1; });
        tankt_traffic traffic = Obj("traffic").Add<tankt_traffic>(t => { t.mainTank = tank.transform; t.speed = 10; t.totalDistance = 100; t.offset_ = 10; });
        // Wrecks start inactive and kinematic. The fire test expects w0 activated, made dynamic
        // and placed at the hit car.
        for (int i = 0; i < 2; i++) Kid(pool, "w" + i, false).Add<Rigidbody>(r => r.isKinematic = true);
        Obj("dest").Add<destuctions>(d => { d.typeA = pool; d.bus = Obj("bus"); d.oilTanker = Obj("oil"); });
        tankt_ui_cont ui = Obj("ui").Add<tankt_ui_cont>(u => { u.modeUI = new[] { Obj("ui1", false), Obj("ui2", false), Obj("ui3", false) }; u.nitroButton = Obj("nitro", false); });
        particlesController pc = Obj("parts").Add<particlesController>(p => { p.coins = Obj("fx").Add<ParticleSystem>(); p.rt = Obj("icon").Add<RectTransform>(); p.cam = Obj("uiCam").Add<Camera>(); });
        root.Add<cashHandler>(c => c.myCash = Txt(root, "cash"));
        ld = root.Add<levelDesignerGeneric>(l =>
        {
            Txt(l.CoinsUI = Obj("coins"), "n"); Txt(l.DiamondsUI = Obj("diamonds"), "n"); l.TimeUI = Obj("time");
            // Mode 1 shows progress against these goals, for example "1/3" coins and "1/1"
            // diamonds.
            l.levelData = new[] { new levelDesignerGeneric.ld_data { coins = 3, diamonds = 1 } };
        });
        return root.Add<tankt_main_cont>(m =>
        {
            m.c_envi = env; m.c_traffic = traffic; m.c_tank = ctl; m.c_ui = ui; m.c_particles = pc; m.mainTank = tank; m.bcPlayer = tank.Add<BoxCollider>();
            m.mainTankDestruct = Obj("tankWreck", false); m.item_medic = Obj("medic"); m.camera_ = Obj("cam").Add<Camera>().gameObject;
            m.nitroParts1 = Obj("nitroFx", false); m.healParts = Obj("healFx", false);
        });
    }

    /// <summary>
    /// Items go on layer 13 unless given another layer, which the deadzone test uses as its traffic
    /// layer. An item_t is added only when type is above zero.
    /// </summary>
    GameObject Item(string n, int type, float z, string tag = "Untagged", int layer = 13)
    {
        GameObject g = Col(root, n, tag, layer).gameObject;
        if (type > 0) g.Add<item_t>(i => i.item_type_number = type);
        g.transform.position = Vector3.forward * z; return g;
    }

    /// <summary>
    /// Coins use layer 0 and the "coin" tag, and their z doubles as their name.
    /// </summary>
    GameObject Coin(float z, int type = 0, string tag = "coin") => Item("c" + z, type, z, tag, 0);
    void Hit(GameObject other) => tank.SendMessage("OnCollisionEnter", new Collision { collider = other.GetComponent<Collider>() });
    static void Enter(GameObject on, GameObject other) => on.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());

    [Fact]
    public void TankSteersFiresCrashesAndRevives()
    {
        // Holding right for 5.1 s moves the tank to x of about 1 and raises the road and traffic
        // speeds from 10 to 11.
        tankt_main_cont m = Tank(); StandIn.SetButton("right", true); Play(5.1f); StandIn.SetButton("right", false);
        InRange(tank.transform.localPosition.x, 1f, 1.05f);
        True(env.speed == 11 && m.c_traffic.speed == 11 && !m.item_medic.activeSelf);
        StandIn.SetKey(KeyCode.U, true); StandIn.Step();
        // The U key fires a missile clone moving forward at 800.
        Equal(Vector3.forward * 800, GameObject.Find("missile(Clone)").GetComponent<Rigidbody>().velocity);
        GameObject car = Item("car", 0, 0), truck = Item("truck", 1, 30);
        // Two hits on the same car in one frame cost one point: health 10 becomes 9 and the bar
        // shows 0.9.
        Hit(car); Hit(car); True(ctl.health == 9 && ctl.bar.fillAmount == 0.9f);
        Run(1.1f); m.turboOn(); Hit(truck);
        // A turbo hit on a truck hides the tank, stops the road, spawns a bus at the truck's z of
        // 30 and moves the truck to z 150.
        True(!tank.activeSelf && env.speed == 0 && Pos(GameObject.Find("bus(Clone)")).z == 30 && Pos(truck).z == 150);
        Run(1.1f); Hit(car); m.turboOn();
        // After death, turbo does not show the nitro effect, and the video offer waits about 0.2
        // s.
        True(ctl.isDead && ctl.health == 0 && !m.nitroParts1.activeSelf && !gc.watchVideoPanel.activeSelf);
        // The video offer slows time to 0.02 while the road stays stopped.
        Run(0.2f); m.turboOff(); True(gc.watchVideoPanel.activeSelf && Time.timeScale == 0.02f && env.speed == 0);
        m.resumeFromVideo();
        // Reviving restores full health, speed 11 and normal time. The tank is briefly shielded:
        // its collider is off and the heal effect is shown.
        True(tank.activeSelf && ctl.health == 10 && env.speed == 11 && Time.timeScale == 1 && !m.bcPlayer.enabled && m.healParts.activeSelf);
        // About 4 s later the shield ends, and speed rises again to 12.
        Run(4.1f); True(m.bcPlayer.enabled && !m.healParts.activeSelf && env.speed == 12);
    }

    [Fact]
    public void RoadPatchesAndTrafficRecycleAhead()
    {
        // With speed 0 the road does not move, so patch positions change only through their
        // triggers.
        Tank(); env.speed = 0; Play(0.02f);
        Transform[] p = { env.transform.GetChild(0), env.transform.GetChild(1), env.transform.GetChild(2) };
        // Entering a patch trigger hides it so it cannot fire twice.
        Enter(tank, p[1].GetChild(0).gameObject); False(p[1].GetChild(0).gameObject.activeSelf);
        Enter(tank, p[2].GetChild(0).gameObject); Enter(tank, p[0].GetChild(0).gameObject);
        // After triggers 1, 2 and 0 the patches sit at 30, 40 and 50, and patch 1's trigger is
        // active again.
        True(p[0].position.z == 30 && p[1].position.z == 40 && p[2].position.z == 50 && p[1].GetChild(0).gameObject.activeSelf);
        // At speed 10 for 1 s the road moves back to z -10.
        env.speed = 10; Run(1); Equal(-10, env.transform.position.z, 3);
        GameObject dz = Obj("deadzone"), van = Item("van", 1, -5), fc = Item("fwdCar", 0, 50), fire = Item("shot", 0, 0, "Fire", 0);
        // The deadzone sends a traffic-layer van from z -5 to z 118.
        dz.Add<deadzone>(d => d.traffic_layer = 13); Enter(dz, van); Equal(118, Pos(van).z);
        // A forward car at speed 5 moves from z 50 to 55 in 1 s.
        fc.Add<carFwd>(c => c.speed = 5); Run(1); Equal(55, Pos(fc).z, 3);
        // A Fire-tagged hit hides the shot, drops wreck w0 at the car's z of 55 and moves the car
        // ahead to z 185.
        Enter(fc, fire); Transform wreck = root.transform.Find("wrecksA/w0");
        True(!fire.activeSelf && wreck.gameObject.activeSelf && !wreck.GetComponent<Rigidbody>().isKinematic && Mathf.Abs(wreck.position.z - 55) < 0.01f);
        Equal(185, Pos(fc).z, 3);
    }

    [Fact]
    public void PickupsCountMagnetPullsNitroAndTurbo()
    {
        // A plain coin at z 2 and a type-2 "item" diamond at z 3.
        tankt_main_cont m = Tank(); Play(0.02f); GameObject coin = Coin(2), diamond = Coin(3, 2, "item");
        Enter(tank, coin);
        True(!coin.activeSelf && m.c_particles.coins.isPlaying && Shown(ld.CoinsUI) == "1" && cashHandler.instance.myCash.text == "1");
        // Collecting the diamond by collision adds one and moves it to z 143.
        Hit(diamond); True(Shown(ld.DiamondsUI) == "1" && Pos(diamond).z == 143);
        // The type-1 coin starts the magnet (radius 5). Within 0.1 s the coin at z 4 is pulled
        // near the tank, and the one at z 20 stays put.
        GameObject near = Coin(4), far = Coin(20); Enter(tank, Coin(1, 1));
        Run(0.1f); True(Pos(near).z < 2.1f && Pos(far).z == 20);
        env.speed = 20; m.nitroOn(); Equal(2.35f, Time.timeScale);
        // Nitro runs time at 2.35 for about 4.3 s, then restores 1, keeps speed 20 and hides the
        // nitro button.
        Run(4.3f); True(Time.timeScale == 1 && env.speed == 20 && !m.c_ui.nitroButton.activeSelf);
        m.turboOn(); True(m.nitroParts1.activeSelf && Time.timeScale == 2.35f);
        // Turbo keeps the speed from its first turboOn, so turboOff brings back 20 even after
        // speed was set to 30 and turboOn was called again.
        env.speed = 30; m.turboOn(); m.turboOff();
        True(!m.nitroParts1.activeSelf && Time.timeScale == 1 && env.speed == 20);
    }

    [Fact]
    public void TimedModeTimerAndModeOneCoinGoals()
    {
        // Item 2 with mode 1 starts a 50 s timer and shows the third mode UI. Coins and diamonds
        // count toward the goals, and cash stays 0.
        tankt_main_cont m = Tank(2); statics_.MODE = 1; Play(0.02f);
        Enter(tank, Coin(2)); Enter(tank, Coin(2, 2));
        True(Timer == "0:50" && m.c_ui.modeUI[2].activeSelf && Shown(ld.CoinsUI) == "1/3" && Shown(ld.DiamondsUI) == "1/1" && cashHandler.instance.myCash.text == "0");
        // After resumeFromVideo the timer reads "0:40".
        m.resumeFromVideo(); Equal("0:40", Timer);
    }
}
