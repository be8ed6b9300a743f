/*
 * Plays the mini-games on scenes built through LevelTaxiTankTests: bike chases on spline paths,
 * dustbin pickup and drop with a truck, a fire extinguisher with spray and refill buttons, a
 * vehicle swap with fuel, a flying mode, and coin and diamond goal levels. Each builder calls New
 * for a fresh scene of a given level and keeps the scene root in a field. It then adds components
 * and sets their fields, and Play activates the root and runs for a set time so they start
 * together. The shared fields hand bikes, bins, checkpoints and vehicles to the tests and to
 * helpers such as Enter, Hit and PathOf. Many checks bracket an event between two run lengths.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static LevelTaxiTankTests;
using static Xunit.Assert;

public class MiniGameTests
{
    /// <summary>
    /// Each builder overwrites the fields it uses. A test that calls a builder twice reads only the
    /// second scene afterwards.
    /// </summary>
    GameObject root, v0, v1, cp1, cp2, truck, body, wings, cols;
    GameObject[] bikes = new GameObject[2], bins = new GameObject[3];
    /// <summary>
    /// Set by Bins and Switch; Enter passes it as the collider that entered the trigger.
    /// </summary>
    Collider player;
    gameController gc;
    timeController tc;
    lookAtTargetZ arrow;

    GameObject Obj(string n, bool on = true) => Kid(root, n, on);
    /// <summary>
    /// A level counts as passed once its level-complete panel is active.
    /// </summary>
    bool Passed => gc.levelCompletePanel.activeSelf;
    void Play(float s) { root.SetActive(true); Run(s); }
    void New(int level) { root = Scene(level); gc = Gc(root); tc = Tc(root); }
    /// <summary>
    /// Calls the checkpoint's OnTriggerEnter directly with the player collider, as if the player
    /// had driven in.
    /// </summary>
    void Enter(GameObject cp) => cp.SendMessage("OnTriggerEnter", player);
    /// <summary>
    /// Wraps a method in a UnityEvent so anyTrigger can invoke it.
    /// </summary>
    static UnityEvent Call(UnityAction a) { UnityEvent e = new UnityEvent(); e.AddListener(a); return e; }

    /// <summary>
    /// Makes eight paths, path i running from (i*10,0,0) to (i*10,0,50), and puts the player at
    /// x=75, nearer paths 4 to 7 than 0 to 3. Two bikes start inactive, each with an HP bar, spline
    /// mover, health and a rotate tween. Ten level entries give entry i a time of 60+i and a speed
    /// of 5+i.
    /// </summary>
    controllerBikes Bikes(int level)
    {
        New(level); GameObject ps = Obj("paths"), holder = Obj("bikes");
        for (int i = 0; i < 8; i++)
        {
            GameObject p = Kid(ps, "path" + i); p.Add<SWS.PathManager>();
            Kid(p, "a").transform.position = Vector3.right * i * 10; Kid(p, "b").transform.position = new Vector3(i * 10, 0, 50);
        }
        Obj("player").transform.position = Vector3.right * 75; arrow = Obj("arrow").Add<lookAtTargetZ>();
        for (int i = 0; i < 2; i++)
        {
            GameObject b = bikes[i] = Kid(holder, "bike" + i, false);
            Image bar = Kid(Kid(Kid(b, "hud"), "frame"), "bar").Add<Image>();
            b.Add<SWS.splineMove>(); b.Add<healthScript>(h => { h.bc = new healthScript.bikeCustomize(); h.hp_bar = bar; });
            b.Add<iTweenGeneric>(t => { t.mode = iTweenGeneric.select.rotate; t.rot = Vector3.forward * 90; t.enabled = false; });
        }
        levelDesignBikes ld = Obj("design").Add<levelDesignBikes>(l =>
            l.levelData = Enumerable.Range(0, 10).Select(i => new levelDesignBikes.ld_data { useTime = true, time = 60 + i, health = 1, speed = 5 + i }).ToArray());
        ld.tc = tc;
        return holder.Add<controllerBikes>(c =>
        {
            c.activeBikes = new[] { bikes[0].transform, bikes[1].transform }; c.Player = root.transform.Find("player");
            c.lookScr = arrow; c.parentWayps = ps.transform; c.lDesigner = ld; c.veh = Txt(root, "veh");
        });
    }

    /// <summary>
    /// Sends a collision with a rock on the given layer. Layer 9 hits cost health; the layer-0 hit
    /// in LateBikeLevelsNeedBothBikesDown costs none.
    /// </summary>
    void Hit(GameObject bike, int layer = 9) => bike.SendMessage("OnCollisionEnter", new Collision { collider = Col(root, "rock", "Untagged", layer) });

    /// <summary>
    /// Three hits 1.1 s apart, which take a full-health bike down in these tests.
    /// </summary>
    void Kill(GameObject bike) { for (int i = 0; i < 3; i++) { Hit(bike); Run(1.1f); } }
    /// <summary>
    /// Index of the bike's current path among the eight under paths.
    /// </summary>
    int PathOf(int bike) => bikes[bike].GetComponent<SWS.splineMove>().pathContainer.transform.GetSiblingIndex();

    [Fact]
    public void BikeLevelOneBikeHitsStopItAndPass()
    {
        // Level 2 uses entry 1: speed 5+1=6 and time 61, which reads 1:00 after the first second.
        // Only bike 0 runs, on path 1, and the arrow points at it.
        controllerBikes c = Bikes(2); Play(1);
        True(bikes[0].activeSelf && !bikes[1].activeSelf && PathOf(0) == 1 && bikes[0].GetComponent<SWS.splineMove>().speed == 6);
        True(c.veh.text == "0/1" && tc.timerText.text == "1:00" && arrow.target == bikes[0].transform);
        // Once down, the bike stays where it stopped: its position is unchanged after another 0.5
        // s.
        Kill(bikes[0]); Vector3 stop = Pos(bikes[0]); Run(0.5f); Equal(stop, Pos(bikes[0]));
        True(!bikes[0].transform.Find("hud").gameObject.activeSelf && c.veh.text == "1/1" && Passed);
    }

    [Fact]
    public void LateBikeLevelsNeedBothBikesDown()
    {
        // Level 9 runs both bikes, bike 0 on one of paths 0 to 3 and bike 1 on one of paths 4 to
        // 7. The arrow picks bike 1, the one nearer the player at x=75.
        controllerBikes c = Bikes(9); Play(0.5f);
        True(bikes[0].activeSelf && bikes[1].activeSelf && c.veh.text == "0/2" && arrow.target == bikes[1].transform);
        InRange(PathOf(0), 0, 3); InRange(PathOf(1), 4, 7);
        // Moving the player to x=-50 swings the arrow to bike 0, and moving back to x=75 returns
        // it to bike 1. The target is re-chosen by distance during play.
        Transform you = root.transform.Find("player"); you.position = Vector3.left * 50; Run(0.1f); True(arrow.target == bikes[0].transform);
        you.position = Vector3.right * 75; Run(0.1f); True(arrow.target == bikes[1].transform);
        healthScript h = bikes[1].GetComponent<healthScript>();
        // The layer-0 hit leaves health at 1. The next two layer-9 hits come with no time between
        // them and take off only one third, leaving 2/3.
        Hit(bikes[1], 0); Equal(1f, h.currentHealth); Hit(bikes[1]); Hit(bikes[1]); Equal(2 / 3f, h.currentHealth, 4);
        // An extra hit on the downed bike and 2 s more do not finish the level: the count stays
        // 1/2 and the arrow moves to the bike still running.
        Kill(bikes[1]); Hit(bikes[1]); Run(2);
        True(c.veh.text == "1/2" && !Passed && arrow.target == bikes[0].transform);
        Kill(bikes[0]); Run(0.5f); True(c.veh.text == "2/2" && Passed);
    }

    checkpoints_game Bins(int level)
    {
        // Cash starts at 10 and three bins tagged dustbin stand at x 0, 20 and 40. Both
        // checkpoints call inTrigger, and the arrow pointer starts aimed at cp1.
        New(level); playerPrefz.setCash(10); truck = Obj("truck"); truck.Add<Rigidbody>(); truck.Add<RCC_CarControllerV3>();
        root.Add<controller_kit_rcc>(k => k.vehicle = truck);
        for (int i = 0; i < 3; i++) { bins[i] = Obj("bin" + i); bins[i].tag = "dustbin"; bins[i].transform.position = Vector3.right * i * 20; }
        cp1 = Obj("cp1"); cp2 = Obj("cp2"); GameObject arrowGo = Obj("arrow");
        arrow = Kid(arrowGo, "pointer").Add<lookAtTargetZ>(l => l.target = cp1.transform);
        player = Col(root, "player", "Player");
        checkpoints_game g = root.Add<checkpoints_game>(c =>
        {
            c.checkPoint1 = cp1.transform; c.checkPoint2 = cp2.transform; c.scoreText = Txt(root, "score"); c.cashText = Txt(root, "cash");
            c.ExtraTimeText = Obj("extra", false); c.Arrow = arrowGo; c.animTruck = Obj("animTruck", false);
        });
        foreach (GameObject cp in new[] { cp1, cp2 }) cp.Add<anyTrigger>(a => a.trigFunction = Call(g.inTrigger));
        return g;
    }

    /// <summary>
    /// Turns the m:ss timer text into seconds, for example 3:40 → 3*60+40 = 220.
    /// </summary>
    int Secs() { string[] p = tc.timerText.text.Split(':'); return int.Parse(p[0]) * 60 + int.Parse(p[1]); }
    /// <summary>
    /// The truck counts as frozen while its Rigidbody is kinematic.
    /// </summary>
    bool Frozen => truck.GetComponent<Rigidbody>().isKinematic;

    [Fact]
    public void BinPickupThenDropPaysAndAddsTime()
    {
        checkpoints_game g = Bins(2); Play(0.4f);
        // The level 2 timer shows 3:40 after 0.4 s, and the drop point cp2 starts hidden.
        True(g.cashText.text == "10$" && tc.timerText.text == "3:40" && !cp2.activeSelf);
        // Exactly one bin is active, and cp1 sits 5 along x and 1.2 along z from it.
        GameObject bin = bins.Single(b => b.activeSelf); Equal(Pos(bin) + new Vector3(5, 0, 1.2f), Pos(cp1));
        // Pickup freezes the truck, plays the truck animation and hides the bin, cp1 and the
        // arrow.
        Enter(cp1); True(Frozen && g.animTruck.activeSelf && !bin.activeSelf && !cp1.activeSelf && !g.Arrow.activeSelf);
        // The animation ends between 3.9 s and 4.1 s after pickup. Then cp2 and the arrow come on,
        // the arrow points at cp2, and the truck is free to move.
        Run(3.9f); True(g.animTruck.activeSelf);
        Run(0.2f); True(!g.animTruck.activeSelf && cp2.activeSelf && g.Arrow.activeSelf && !Frozen && arrow.target == cp2.transform);
        // After the drop at cp2 and 2.6 s more, the timer reads 6 to 11 seconds more than it did
        // just before the drop.
        Enter(cp2); int before = Secs(); Run(2.6f);
        InRange(Secs() - before, 9 - 3, 13 - 2);
        True(cp1.activeSelf && !cp2.activeSelf && g.ExtraTimeText.activeSelf && g.scoreText.text == "1" && arrow.target == cp1.transform);
        // Starting from 10, cash ends between 30 and 109, so the payout is checked only as a
        // range.
        InRange(playerPrefz.getCash(), 30, 109);
        Run(2.5f); False(g.ExtraTimeText.activeSelf);
    }

    [Fact]
    public void BinModeOnePaysPickupTimerPerLevel()
    {
        // The mode 1 level has a 3:00 timer and no drop step. After pickup and 4.1 s, cp1 is back,
        // cp2 is still hidden, the score is 1 and one bin is active.
        checkpoints_game g = Bins(1); Play(0.4f); Equal("3:00", tc.timerText.text);
        Enter(cp1); Run(4.1f);
        True(cp1.activeSelf && !cp2.activeSelf && g.scoreText.text == "1" && bins.Count(b => b.activeSelf) == 1);
        // The pay here is 20 to 49 on top of the starting 10.
        InRange(playerPrefz.getCash(), 30, 59);
        // A second pickup starts the truck animation again.
        Enter(cp1); True(g.animTruck.activeSelf);
        // Level 3 leaves the timer stopped while cp1 is shown.
        Bins(3); Play(0.4f); True(!tc.start && cp1.activeSelf);
    }

    [Fact]
    public void BinTargetsDoNotRepeatUntilEveryBinIsUsed()
    {
        // Repeated four times because the chosen bin varies. In each run the first three targets
        // must all differ, so every bin is used once.
        for (int run = 0; run < 4; run++)
        {
            Bins(1); Play(0.4f); GameObject[] seen = new GameObject[4];
            for (int i = 0; i < 4; i++) { seen[i] = bins.Single(b => b.activeSelf); if (i < 3) { Enter(cp1); Run(4.1f); } }
            Equal(3, seen.Take(3).Distinct().Count());
        }
    }

    /// <summary>
    /// The current ITEM chooses the tank; the tests compare item 0 with item 3. Each spray and
    /// refill button has an Image, a first child and a hidden hand child at index 1, which Hint
    /// reads.
    /// </summary>
    fireExtgCanvas Fire(int item)
    {
        New(1); playerPrefz.setCurrentITEM(item); GameObject[] sp = new GameObject[2], rf = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            (sp[i] = Obj("spray" + i)).Add<Image>(); Txt(sp[i], "pct"); Kid(sp[i], "hand", false);
            (rf[i] = Obj("refill" + i)).Add<Image>(); Kid(rf[i], "icon"); Kid(rf[i], "hand", false);
        }
        return root.Add<fireExtgCanvas>(f =>
        {
            f.sprayButtons = sp; f.refillButtons = rf; f.totalBar = Obj("topBar"); f.fireBar = Kid(f.totalBar, "fire").Add<Image>();
            f.sprayGParts = new[] { Obj("jet0", false), Obj("jet1", false) }; f.soundSpl = root.Add<AudioSource>(a => a.clip = new AudioClip { length = 60 });
            f.constRate = 0.0001f; f.fBar_reduceRate = 1; f.sprEmpty = new Sprite();
        });
    }

    /// <summary>
    /// Percentage text of spray button i.
    /// </summary>
    static Text Pct(fireExtgCanvas f, int i) => f.sprayButtons[i].GetComponentInChildren<Text>();
    /// <summary>
    /// Whether button i shows its hand hint.
    /// </summary>
    static bool Hint(GameObject[] buttons, int i) => buttons[i].transform.GetChild(1).gameObject.activeSelf;

    [Fact]
    public void SprayEmptiesTankRefillsAndPasses()
    {
        // At start spray button 0 shows its hint. Holding it runs the jet and the sound and hides
        // spray 1's hint.
        fireExtgCanvas f = Fire(0); Play(0.02f); True(Hint(f.sprayButtons, 0));
        f.sprayFuncDown(0); Run(5); True(f.sprayGParts[0].activeSelf && f.soundSpl.isPlaying && !Hint(f.sprayButtons, 1));
        // After 5 s of spraying, the fire bar reads 0.37 to 0.38.
        InRange(f.fireBar.fillAmount, 0.37f, 0.38f);
        // Item 0's tank runs dry between 5 s and 10.1 s: the jet stops, the percentage reads 0%
        // and refill 0 shows its hint.
        Run(5.1f); False(f.sprayGParts[0].activeSelf);
        True(Pct(f, 0).enabled && Pct(f, 0).text == "0%" && Hint(f.refillButtons, 0));
        // Each refill tap adds 2%, so 1 + 49 taps reach 100%, and one more tap on a full tank
        // hides the percentage text.
        f.sprayFuncUp(0); f.refillFunc(0); True(Pct(f, 0).text == "2%" && !Hint(f.refillButtons, 0));
        for (int i = 0; i < 49; i++) f.refillFunc(0);
        Equal("100%", Pct(f, 0).text);
        f.refillFunc(0); False(Pct(f, 0).enabled);
        // With both sprays pressed and spray 1 released after 0.1 s, the level passes between 9.5
        // s and 9.8 s and hides the top bar.
        f.sprayFuncDown(0); f.sprayFuncDown(1); Run(0.1f); f.sprayFuncUp(1); Run(9.4f); True(!Passed && f.soundSpl.isPlaying);
        Run(0.3f); True(Passed && !f.totalBar.activeSelf);
        // After passing, the fire bar stays where it is even with spray 0 released.
        f.sprayFuncUp(0); float bar = f.fireBar.fillAmount; Run(1); Equal(bar, f.fireBar.fillAmount);
    }

    [Fact]
    public void BigTankHoldsMoreSprayAndFullBarFails()
    {
        // Item 3 with a smaller constRate keeps the jet going past 16.4 s and stops by 16.6 s.
        // Pressing again on the empty tank shows no jet.
        fireExtgCanvas f = Fire(3); f.constRate = 0.00001f; Play(0.02f);
        f.sprayFuncDown(0); Run(16.4f); True(f.sprayGParts[0].activeSelf);
        Run(0.2f); False(f.sprayGParts[0].activeSelf);
        f.sprayFuncDown(0); Run(0.02f); False(f.sprayGParts[0].activeSelf);
        // Item 0 with fBar_reduceRate 100 fails the level within the first second instead of
        // passing.
        f = Fire(0); f.fBar_reduceRate = 100; Play(1); True(gc.levelFailedPanel.activeSelf && !Passed);
    }

    /// <summary>
    /// Both cars start kinematic with playerTriggersCar, and v0 is passed to Rcc. cp1 is a trigger
    /// calling stoppedAtLocation, cp2 is a collider tagged trigger2, and the player collider is a
    /// child of v0. Four point groups at x 0, 100, 200 and 300 each hold two points at z 0 and 10
    /// with yaw 30.
    /// </summary>
    vehicleSwitchGame Switch()
    {
        New(2); root.Add<cashHandler>(c => c.myCash = Txt(root, "cash"));
        root.Add<gameUIController>(u => u.controlsPanel = Obj("controls"));
        root.Add<fuelHandling>(f => f.fuelBar = Obj("fuel").Add<Image>()); v0 = Obj("car1"); v1 = Obj("car2");
        foreach (GameObject v in new[] { v0, v1 }) { v.Add<RCC_CarControllerV3>(); v.Add<Rigidbody>(r => r.isKinematic = true); v.Add<playerTriggersCar>(); }
        Rcc(root, v0); cp1 = Obj("cyl1"); cp2 = Col(root, "cyl2", "trigger2").gameObject; player = Col(v0, "body", "Player");
        vehicleSwitchGame g = root.Add<vehicleSwitchGame>(s =>
        {
            s.vehicles_ = new[] { v0, v1 }; s.cutscene_go = Obj("cutscene", false); s.checkCyl1 = cp1.transform; s.checkCyl2 = cp2.transform;
            s.TransformsLevelStart = Points(0); s.TransformsA = Points(100); s.TransformsB = Points(200); s.TransformsLevelThings = Points(300);
        });
        cp1.Add<anyTrigger>(a => a.trigFunction = Call(g.stoppedAtLocation));
        return g;
    }

    Transform Points(float x)
    {
        GameObject h = Obj("points" + x);
        for (int i = 0; i < 2; i++) { Transform t = Kid(h, "p" + i).transform; t.position = new Vector3(x, 0, i * 10); t.eulerAngles = Vector3.up * 30; }
        return h.transform;
    }

    [Fact]
    public void VehicleSwitchStopCutsceneSwapAndPass()
    {
        // The test starts the timer itself so the stop checks can see it halt.
        vehicleSwitchGame g = Switch(); Play(0.02f); tc.startTimerLevel(100);
        // At start v0 sits on the second level-start point and cp1 on the second A point.
        True(Pos(v0) == new Vector3(0, 0, 10) && Pos(cp1) == new Vector3(100, 0, 10));
        // Stopping at cp1 hides it and the controls, stops the timer and starts the cutscene with
        // fuel paused.
        Enter(cp1); False(cp1.activeSelf || gameUIController.instance.controlsPanel.activeSelf || tc.start);
        True(g.cutscene_go.activeSelf && fuelHandling.instance.pause);
        // After 1.2 s, v0 and the first RCC camera are off and fuel has not dropped.
        Run(1.2f); False(v0.activeSelf || controller_kit_rcc.instance.rccCam1.activeSelf || fuelHandling.instance.currentfuel < 1);
        // next_2 resumes the timer, fuel and controls. It moves v1 to the second A point raised by
        // 1.3, moves cp2 to the second B point and shows 100 cash.
        g.next_2(); True(tc.start && !fuelHandling.instance.pause && gameUIController.instance.controlsPanel.activeSelf);
        True(Pos(v1) == new Vector3(100, 1.3f, 10) && Pos(cp2) == new Vector3(200, 0, 10) && cashHandler.instance.myCash.text == "100");
        // v1's engine is running and its yaw is 210, the point's 30 plus 180.
        True(v1.GetComponent<RCC_CarControllerV3>().engineRunning && Mathf.Abs(v1.transform.eulerAngles.y - 210) < 0.01f);
        v1.SendMessage("OnTriggerEnter", cp2.GetComponent<Collider>());
        // Once v1 reaches cp2, the level passes within 1.1 s, with 200 cash and the brakes
        // applied.
        Run(1.1f); True(Passed && playerPrefz.getCash() == 200 && v1.GetComponent<RCC_CarControllerV3>().brakeInput > 0);
    }

    [Fact]
    public void FuelDrainsRefillsAndOffersVideo()
    {
        // With rateToDecrease 100, one second takes fuel from 1 to about 0.5, and the bar shows
        // the same value.
        Switch(); fuelHandling fuel = root.GetComponent<fuelHandling>(); fuel.rateToDecrease = 100; Play(1);
        True(fuel.currentfuel < 0.51f && fuel.currentfuel > 0.49f && fuel.fuelBar.fillAmount == fuel.currentfuel);
        // A collider tagged fuel is used up on contact and refills fuel to 1.
        Collider can = Col(root, "can", "fuel"); v0.SendMessage("OnTriggerEnter", can);
        True(!can.gameObject.activeSelf && fuel.currentfuel == 1);
        // While paused, fuel holds at 1.
        fuel.pause = true; Run(1); Equal(1, fuel.currentfuel);
        // Unpaused from full, fuel drains about 0.5 per second, and the watch-video panel appears
        // between 1.9 s and 2.1 s. After refill the panel appears again within 2.1 s.
        fuel.pause = false; Run(1.9f); False(gc.watchVideoPanel.activeSelf);
        Run(0.2f); True(gc.watchVideoPanel.activeSelf);
        gc.watchVideoPanel.SetActive(false); fuel.refill(); Run(2.1f); True(gc.watchVideoPanel.activeSelf);
    }

    /// <summary>
    /// One press: the button is held for one step, then released.
    /// </summary>
    static void Fly() { StandIn.SetButton("fly", true); StandIn.Step(); StandIn.SetButton("fly", false); }

    [Fact]
    public void FlyTogglesDrainsLandsAndRefills()
    {
        New(1); body = Obj("body"); wings = Obj("wings"); cols = Obj("wingColliders", false);
        airMode a = root.Add<airMode>(m =>
        {
            m.flyBar = Obj("flyBar").Add<Image>(); m.maxTime = 0.5f; m.flyModPower = 0.5f; m.flyBar_decreaseRate = 0.005f; m.flyBar_increaseRate = 0.001f;
            m.toCarryOut_GO = body; m.locUp = Vector3.up * 3; m.toScale_GO = wings; m.sclDown = Vector3.one; m.sclUp = Vector3.one * 2; m.wingColliders = cols;
        });
        // A press 0.2 s in leaves the wing colliders off. At 0.6 s, two presses leave them on,
        // with layers 9 and 16 ignoring each other.
        Play(0.2f); Fly(); False(cols.activeSelf);
        Run(0.4f); Fly(); Fly(); True(cols.activeSelf && Physics.GetIgnoreLayerCollision(9, 16));
        // After 1 s in the air the body sits 3 up, the wings are at double scale and the bar reads
        // 0.27 to 0.29.
        Run(1); True(body.transform.localPosition == Vector3.up * 3 && wings.transform.localScale == Vector3.one * 2);
        InRange(a.flyBar.fillAmount, 0.27f, 0.29f);
        // One second later flight ends without a press: the colliders are off and 9/16 collisions
        // are back.
        Run(1); False(cols.activeSelf || Physics.GetIgnoreLayerCollision(9, 16));
        // A press 0.2 s later leaves the colliders off. After 1 s the body and wings are back at
        // rest and the bar reads 0.095 to 0.12; then a press turns the colliders on again.
        Run(0.2f); Fly(); False(cols.activeSelf);
        Run(1); True(body.transform.localPosition == Vector3.zero && wings.transform.localScale == Vector3.one);
        InRange(a.flyBar.fillAmount, 0.095f, 0.12f);
        Fly(); True(cols.activeSelf);
    }

    /// <summary>
    /// New gets data.Length as the level, so the last entry is in play: with two entries the timer
    /// follows the second one. The coin, diamond and time UIs start hidden.
    /// </summary>
    levelDesignerGeneric Goals(int mode, params levelDesignerGeneric.ld_data[] data)
    {
        New(data.Length); statics_.MODE = mode;
        return root.Add<levelDesignerGeneric>(l =>
        {
            Txt(l.CoinsUI = Obj("coins", false), "n"); Txt(l.DiamondsUI = Obj("diamonds", false), "n"); l.TimeUI = Obj("time", false);
            l.levelData = data; l.increaseExtraTime = 15;
        });
    }

    [Fact]
    public void GoalsTimerAndPassWhenBothMet()
    {
        // The timer shows 1:15, the entry's 60 plus increaseExtraTime 15.
        levelDesignerGeneric l = Goals(1, new levelDesignerGeneric.ld_data(), new levelDesignerGeneric.ld_data { useTime = true, time = 60, coins = 2, diamonds = 1 });
        Play(0.02f);
        True(tc.timerText.text == "1:15" && l.CoinsUI.activeSelf && l.DiamondsUI.activeSelf && l.TimeUI.activeSelf);
        // Goals show as count/target.
        True(Shown(l.CoinsUI) == "0/2" && Shown(l.DiamondsUI) == "0/1");
        l.increaseCoins(); l.increaseCoins(); Equal("2/2", Shown(l.CoinsUI));
        // Meeting the coin goal alone does not pass.
        Run(1.2f); False(Passed);
        l.increaseDiamonds(); Equal("1/1", Shown(l.DiamondsUI));
        // The pass lands between 1 s and 1.2 s after the last goal is met.
        Run(1); False(Passed);
        Run(0.2f); True(Passed);
    }

    [Fact]
    public void OtherModesCountEmptyGoalsNeverPass()
    {
        // In mode 2 the timer does not start and the UIs stay hidden. The "2" methods show plain
        // counts with no target.
        levelDesignerGeneric l = Goals(2, new levelDesignerGeneric.ld_data { useTime = true, time = 60, coins = 1 });
        Play(0.02f); False(tc.start || l.CoinsUI.activeSelf || l.TimeUI.activeSelf);
        l.increaseCoins2(); l.increaseDiamonds2(); True(Shown(l.CoinsUI) == "1" && Shown(l.DiamondsUI) == "1");
        // In mode 1 with an empty entry, a coin and 1.2 s do not pass, so an entry without goals
        // never completes.
        l = Goals(1, new levelDesignerGeneric.ld_data()); Play(0.02f); l.increaseCoins(); Run(1.2f); False(Passed);
    }
}
