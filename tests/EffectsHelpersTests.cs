using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static SceneKit;
using static WorldTests;

public class EffectsHelpersTests
{
    /// <summary>
    /// An active object with a car controller and a Rigidbody; the kit tests check the controller's
    /// engine and control flags and the body's isKinematic flag.
    /// </summary>
    static GameObject Car(string name)
    {
        GameObject g = Make(name);
        g.Add<RCC_CarControllerV3>(); g.Add<Rigidbody>();
        g.SetActive(true);
        return g;
    }

    /// <summary>
    /// zCont and startFromCar both take fromCar. Only the kit object is activated here, so each
    /// caller decides whether the two camera objects start active.
    /// </summary>
    static controller_kit_rcc Kit(GameObject car, GameObject rcc, GameObject follow, bool fromCar)
    {
        RCC_Camera rc = rcc.Add<RCC_Camera>();
        follow.Add<SmoothFollow>();
        GameObject kit = Make("kit");
        controller_kit_rcc k = kit.Add<controller_kit_rcc>(x => { x.rccCam = rc; x.rccCam1 = rcc; x.vehicleCamera = follow; x.vehicle = car; x.zCont = x.startFromCar = fromCar; });
        kit.SetActive(true);
        return k;
    }

    [Fact]
    public void GunPaintTextureAndTrafficColoursAndPathsApply()
    {
        SceneKit.Reset();
        // Gun 1 is chosen so the two-colour paintChange ends on colors[1], green, as asserted
        // below.
        playerPrefz.setCurrentGun(1);
        Material gunMat = new Material(), ground = new Material(), paint = new Material();
        Texture tex = new Texture();
        GameObject gun = Make("gun");
        gun.Add<paintChange>(p => { p.useColor = true; p.colors = new[] { Color.red, Color.green }; p.mats = new[] { gunMat }; });
        gun.Add<randomTexture>(r => { r.mat = ground; r.texs = new[] { tex }; });
        GameObject paths = Make("paths");
        // Builds two paths with two points each: path 0 at (0,0,0) and (0,0,5), path 1 at (10,0,0)
        // and (10,0,5).
        for (int i = 0; i < 2; i++)
        {
            Transform p = At(paths.transform, 0, 0, 0);
            p.gameObject.AddComponent<SWS.PathManager>();
            At(p, i * 10, 0, 0); At(p, i * 10, 0, 5);
        }
        GameObject traffic = Make("traffic");
        MeshRenderer[] bodies = new MeshRenderer[4];
        // Each traffic car has a grandchild named body whose renderer holds two fresh materials,
        // so rMatIndex 1 targets the second slot.
        for (int i = 0; i < 4; i++)
        {
            Transform car = At(traffic.transform, 0, 0, 0);
            car.gameObject.AddComponent<SWS.splineMove>();
            bodies[i] = At(At(car, 0, 0, 0), 0, 0, 0, "body").gameObject.AddComponent<MeshRenderer>();
            bodies[i].sharedMaterials = new[] { new Material(), new Material() };
        }
        traffic.Add<randomColorsAndAssign>(r =>
        {
            r.arraySize = 1; r.arrayColors = new[] { Color.blue }; r.matToSearch = paint;
            r.rNames = new[] { "body" }; r.rMatIndex = new[] { 1 };
            r.waypointsParent = paths; r.threshHH = 2; r.startingPointAsd2 = 1;
        });
        On(gun, paths, traffic);
        StandIn.Step();
        Assert.Equal(Color.green, gunMat.color);
        Assert.Same(tex, ground.mainTexture);
        // Only slot 1 of each body turns blue; slot 0 stays white, and the matToSearch material
        // itself is left white.
        Assert.All(bodies, b => Assert.Equal(Color.blue, b.sharedMaterials[1].color));
        Assert.Equal(Color.white, bodies[0].sharedMaterials[0].color);
        Assert.Equal(Color.white, paint.color);
        // Car 1 ends on the first point of path 1 and car 2 on the second point of path 0, each
        // within 0.15.
        Near(new Vector3(10, 0, 0), traffic.transform.GetChild(1).position, 0.15f);
        Near(new Vector3(0, 0, 5), traffic.transform.GetChild(2).position, 0.15f);
    }

    [Fact]
    public void BikePartsShareOneColourOnOwnCopiesAndMasksAreCopies()
    {
        SceneKit.Reset();
        Material shared = new Material();
        GameObject bike = Make("bike");
        Renderer body = At(bike.transform, 0, 0, 0).gameObject.AddComponent<MeshRenderer>();
        Renderer w1 = At(bike.transform, 0, 0, 1).gameObject.AddComponent<MeshRenderer>();
        Renderer w2 = At(bike.transform, 0, 0, -1).gameObject.AddComponent<MeshRenderer>();
        // The body and both wheels start on one shared material, so the asserts below can tell
        // whether colouring wrote into it or onto copies.
        body.sharedMaterials = new[] { shared };
        w1.sharedMaterials = w2.sharedMaterials = new[] { shared, shared, shared };
        bike.Add<healthScript>(h => h.bc = new healthScript.bikeCustomize { body = body.transform, wheel1 = w1.transform, wheel2 = w2.transform });
        bike.SetActive(true);
        StandIn.Step();
        // The body's new colour is opaque and not white. Slot 2 of each wheel gets the same
        // colour, slot 0 keeps white, and the shared material stays white, so the colour lands on
        // per-renderer copies.
        Color c = body.sharedMaterials[0].color;
        Assert.NotEqual(Color.white, c);
        Assert.Equal(1f, c.a);
        Assert.Equal(c, w1.sharedMaterials[2].color);
        Assert.Equal(c, w2.sharedMaterials[2].color);
        Assert.Equal(Color.white, w1.sharedMaterials[0].color);
        Assert.Equal(Color.white, shared.color);

        GameObject masks = Make("masks");
        At(masks.transform, 0, 0, 0, "mask");
        masks.Add<mask_placement>();
        masks.SetActive(true);
        // getAMask returns a clone named mask(Clone) with no parent, while the template stays the
        // only child of masks.
        GameObject mk = mask_placement.getAMask();
        Assert.Equal("mask(Clone)", mk.name);
        Assert.Null(mk.transform.parent);
        Assert.Equal(1, masks.transform.childCount);
    }

    [Fact]
    public void SpinnersTurnTheirPartsEachFrame()
    {
        SceneKit.Reset();
        GameObject fan = Make("fan");
        fan.Add<rotate_script>(r => { r.speed = 2; r.rotationChange = 0.04f; });
        GameObject ring = Make("ring");
        Transform seat = At(ring.transform, 1, 0, 0);
        ring.Add<rotateAllChilds>(r => r.speed = 3);
        GameObject car = Make("car");
        Transform tire = At(car.transform, 0, 0, 0);
        car.Add<wheelGhumao>(w => { w.tires = new[] { tire }; w.speed = 1; });
        Material belt = new Material();
        GameObject exc = Make("exc");
        // axis_ (1, 0) confines the belt's texture scroll to x, which is why the asserted offset
        // has y and z at 0.
        exc.Add<shaderOffsetExcavator>(s => { s.mat = belt; s.spdX = 0.2f; s.offset = 2; s.axis_ = new Vector2(1, 0); });
        On(fan, ring, car, exc);
        StandIn.Run(0.06f);
        Near(6, fan.transform.eulerAngles.y);
        Near(3, seat.localEulerAngles.y);
        Near(3, tire.localEulerAngles.x);
        Near(new Vector3(0.3f, 0, 0), belt.mainTextureOffset, 1e-4f);
        StandIn.Step();
        Near(4, fan.transform.eulerAngles.y);
    }

    [Fact]
    public void TaskEffectsPlayAndCrashSoundIsFollowedUp()
    {
        SceneKit.Reset();
        GameObject audio = Make("audio");
        AudioSource task = audio.Add<AudioSource>();
        AudioSource[] etc = new AudioSource[7];
        // Seven one-second clips fill etcSounds, so a sound started by playCrashSound can be
        // checked as still playing a frame or two later.
        for (int i = 0; i < 7; i++) etc[i] = audio.Add<AudioSource>(a => a.clip = new AudioClip { length = 1 });
        soundManager sm = audio.Add<soundManager>(s => { s.taskClips = new[] { new AudioClip { length = 0.5f } }; s.taskCompAS = task; s.etcSounds = etc; });
        ParticleSystem burst = Make("burst").Add<ParticleSystem>();
        GameObject fx = Make("fx");
        fx.Add<moduleAfterEffects>(m => { m.SM = sm; m.taskParticles = new[] { burst.gameObject }; });
        RectTransform coinsUi = Make("coinsUi").Add<RectTransform>();
        coinsUi.position = new Vector3(100, 50, 3);
        ParticleSystem coins = Make("coins").Add<ParticleSystem>();
        GameObject pc = Make("pc");
        particlesController pcc = pc.Add<particlesController>(p => { p.coins = coins; p.rt = coinsUi; });
        On(audio, fx, pc);
        // One frame is enough for particlesController to move the coins system onto the UI
        // element's position (100, 50, 3).
        StandIn.Step();
        Near(coinsUi.position, coins.transform.position);
        pcc.coinsPlay();
        Assert.True(coins.isPlaying);

        moduleAfterEffects.instance.playTaskComplete(new Vector3(1, 2, 3));
        Near(new Vector3(1, 2, 3), burst.transform.position);
        Assert.True(burst.isPlaying && task.isPlaying);
        // The crash sound starts etc[4] and etc[6] at once but etc[3] only later: not yet after
        // 0.4 seconds, yet playing by 0.6, when the 0.5-second task clip has already stopped.
        soundManager.playCrashSound();
        Assert.True(etc[4].isPlaying && etc[6].isPlaying);
        StandIn.Run(0.4f);
        Assert.False(etc[3].isPlaying);
        StandIn.Run(0.2f);
        Assert.True(etc[3].isPlaying && !task.isPlaying);
        moduleAfterEffects.instance.playTaskComplete(Vector3.zero);
        Assert.True(task.isPlaying);
    }

    [Fact]
    public void GizmosDrawAndDefaultPassMakesTriggersWithoutBodies()
    {
        SceneKit.Reset();
        GameObject marker = Make("marker"), post = Make("post"), wreck = Make("wreck");
        marker.transform.position = new Vector3(1, 2, 3);
        marker.Add<gizmoZ>(g => g.size_y = 2);
        post.Add<gizmoZ>(g => { g.type_ = gizmoZ.type.line; g.size_y = 3; });
        GameObject part = At(wreck.transform, 0, 0, 0).gameObject;
        Collider col = part.AddComponent<BoxCollider>();
        part.AddComponent<Joint>(); part.AddComponent<Rigidbody>();
        wreck.Add<traverseALL>();
        On(marker, post, wreck);
        // OnDrawGizmos is sent by hand; the stub Gizmos write their calls to the log, with vectors
        // at two decimals. The cube uses size_y on all three axes, and the line runs from the
        // post's origin up by size_y.
        marker.SendMessage("OnDrawGizmos"); post.SendMessage("OnDrawGizmos");
        Assert.Contains("Gizmos.DrawCube (1.00, 2.00, 3.00) (2.00, 2.00, 2.00)", Log);
        Assert.Contains("Gizmos.DrawLine (0.00, 0.00, 0.00) (0.00, 3.00, 0.00)", Log);
        // The default traverseALL pass makes the child's collider a trigger and removes both its
        // Joint and its Rigidbody.
        StandIn.Step();
        Assert.True(col.isTrigger);
        Assert.False(part.GetComponent<Joint>() || part.GetComponent<Rigidbody>());
    }

    [Fact]
    public void SetCollidersPassAddsMeshCollidersOnlyWhereItCan()
    {
        SceneKit.Reset();
        GameObject city = Make("city");
        Transform ziddi = At(city.transform, 0, 0, 0, "ziddi");
        GameObject solid = At(city.transform, 0, 0, 0).gameObject, empty = At(city.transform, 0, 0, 0).gameObject;
        GameObject bare = At(city.transform, 0, 0, 0).gameObject, boxed = At(city.transform, 0, 0, 0).gameObject;
        // Four renderers cover the cases: solid has a mesh and gains a MeshCollider, empty has a
        // filter without a mesh and gets no collider, bare has no filter and ends up under ziddi,
        // and boxed keeps its BoxCollider without a MeshCollider.
        foreach (GameObject g in new[] { solid, empty, bare, boxed }) g.AddComponent<MeshRenderer>();
        solid.AddComponent<MeshFilter>().mesh = new Mesh();
        empty.AddComponent<MeshFilter>();
        boxed.AddComponent<BoxCollider>();
        city.Add<traverseALL>(t => t.whatDoYouWantToDo = traverseALL.types_.setColliders);
        city.SetActive(true);
        StandIn.Step();
        Assert.True(solid.GetComponent<MeshCollider>());
        Assert.False(empty.GetComponent<Collider>());
        Assert.Equal(ziddi, bare.transform.parent);
        Assert.False(boxed.GetComponent<MeshCollider>());
        Assert.Contains("3", Log);
    }

    [Fact]
    public void KitSwitchesToTheNewCarAndAStopZoneBrakesIt()
    {
        SceneKit.Reset();
        playerPrefz.setCurrentGun(2);
        GameObject car1 = Car("car1"), car2 = Car("car2"), rcc = Make("rccCam"), follow = Make("vehCam"), zone = Make("stop");
        controller_kit_rcc k = Kit(car1, rcc, follow, false);
        // The zone's UnityEvent calls stopThisCar(car2), so entering it should brake car2
        // regardless of which car is being driven.
        zone.Add<anyTrigger>(a => { a.trigFunction = new UnityEvent(); a.trigFunction.AddListener(() => k.stopThisCar(car2)); });
        On(rcc, follow, zone);
        StandIn.Step();
        RCC_CarControllerV3 c1 = car1.GetComponent<RCC_CarControllerV3>(), c2 = car2.GetComponent<RCC_CarControllerV3>();
        Assert.Equal(29f, c1.maxspeed);
        // Switching to car1 and then car2 leaves car1 with its engine off, no control and a
        // kinematic body, while car2 runs, takes input and becomes the SmoothFollow target.
        k.changeVehicle(car1);
        k.changeVehicle(car2);
        Assert.False(c1.engineRunning || c1.canControl);
        Assert.True(car1.GetComponent<Rigidbody>().isKinematic);
        Assert.True(c2.engineRunning && c2.canControl);
        Assert.False(car2.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(car2.transform, follow.GetComponent<SmoothFollow>().target);

        // An untagged collider leaves brakeInput at 0; only a collider on an object tagged Player
        // sets brake input and torque to at least 1e8.
        zone.SendMessage("OnTriggerEnter", new GameObject("stranger").AddComponent<BoxCollider>());
        Assert.Equal(0f, c2.brakeInput);
        GameObject player = new GameObject("player");
        player.tag = "Player";
        zone.SendMessage("OnTriggerEnter", player.AddComponent<BoxCollider>());
        Assert.True(c2.brakeInput >= 1e8f && c2.brakeTorque >= 1e8f);
    }

    [Fact]
    public void KitStartingFromCarDrivesItWithControlsForThePlatform()
    {
        SceneKit.Reset();
        // On Android the kit selects Mobile controls; a second kit built on WindowsPlayer selects
        // Keyboard, so the choice is made each time a kit starts.
        Application.platform = RuntimePlatform.Android;
        GameObject car = Car("car"), rcc = Make("rccCam"), follow = Make("vehCam");
        Kit(car, rcc, follow, true);
        StandIn.Step();
        Assert.True(rcc.activeSelf && follow.activeSelf);
        Assert.True(car.GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.Equal(RCC_Settings.ControllerType.Mobile, RCC_Settings.instance.controllerType);
        Application.platform = RuntimePlatform.WindowsPlayer;
        Kit(car, Make("rcc2"), Make("cam2"), true);
        StandIn.Step();
        Assert.Equal(RCC_Settings.ControllerType.Keyboard, RCC_Settings.instance.controllerType);
        Application.platform = RuntimePlatform.WindowsEditor;
    }

    [Fact]
    public void UiHelpersSwitchPanelsKeepSessionCashAndReadInput()
    {
        SceneKit.Reset();
        GameObject a = Make("a"), b = Make("b"), ui = Make("ui"), canvas = Make("newGame"), ads = Make("ads");
        GUI_EXAMPLE gui = ui.Add<GUI_EXAMPLE>(g => { g.DRAG_O = a; g.DRAG_O2 = b; });
        Text cash = Make("cash").Add<Text>(t => t.text = "x");
        ui.Add<cashHandler>(c => c.myCash = cash);
        ui.Add<InputManager>();
        ads.Add<adsController>(x => x.newGameCanvas = canvas);
        On(ui, canvas, ads);
        // After OnGui1(2) and OnGui1(3) only b is active; OnGui1(1) switches to a alone, and
        // OnGui1(0) hides both.
        gui.OnGui1(2); gui.OnGui1(3);
        Assert.True(b.activeSelf && !a.activeSelf);
        gui.OnGui1(1);
        Assert.True(a.activeSelf && !b.activeSelf);
        gui.OnGui1(0);
        Assert.False(a.activeSelf || b.activeSelf);

        // The cash label starts at 0. addCash(20) shows 20 without touching stored cash of 100;
        // addAllCash() then banks the 20 and addAllCash(5) adds 5, giving 100 + 20 + 5 = 125.
        Assert.Equal("0", cash.text);
        playerPrefz.setCash(100);
        cashHandler.instance.addCash(20);
        Assert.Equal("20", cash.text);
        Assert.Equal(100, playerPrefz.getCash());
        cashHandler.instance.addAllCash();
        cashHandler.instance.addAllCash(5);
        Assert.Equal(125, playerPrefz.getCash());

        // The new-game canvas is inactive after start; newGames(true) shows it and
        // commonInEveryAwake hides it again.
        Assert.False(canvas.activeSelf);
        adszManager.newGames(true);
        Assert.True(canvas.activeSelf);
        adszManager.commonInEveryAwake();
        Assert.False(canvas.activeSelf);

        // StandIn input is read in the same frame it is set: a newly held button is also in the
        // down set until the frame ends, and the stub's GetAxisRaw turns -0.4 into its sign, -1.
        StandIn.SetAxis("Horizontal", -0.4f);
        StandIn.SetButton("Jump", true);
        InputManager im = InputManager.instance;
        Assert.Equal(-0.4f, im.GetAxis(im.MoveHorizontal));
        Assert.Equal(-1f, im.GetAxisRaw(im.MoveHorizontal));
        Assert.True(im.GetButton(im.Jump) && im.GetButtonDown(im.Jump));
    }
}
