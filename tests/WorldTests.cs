/*
 * Exercises the world scripts: wandering citizens on waypoint groups and the level failure when
 * one is hit, a door the player swings open, paired portals and drowning, the follow camera and
 * aim scripts with IK, a scripted cutscene, a level cutscene that holds the timer, and tween,
 * scale and scroll effects. Objects are made inactive with SceneKit.Make, given components and
 * fields through Add, then switched on with On, so every script starts with its fields set. At
 * places points as children, and Near compares positions or angles within a tolerance. Most timing
 * checks bracket an event between two run lengths.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static SceneKit;

public class WorldTests
{
    /// <summary>
    /// Creates a child of parent at the given local position, or a root object when parent is null.
    /// </summary>
    internal static Transform At(Transform parent, float x, float y, float z, string name = "p")
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        t.localPosition = new Vector3(x, y, z);
        return t;
    }

    internal static void On(params GameObject[] gs) { foreach (GameObject g in gs) g.SetActive(true); }
    /// <summary>
    /// The default tolerance is 0.05, in distance for vectors and in the value's own unit (degrees
    /// for angles) for floats.
    /// </summary>
    internal static void Near(Vector3 e, Vector3 a, float tol = 0.05f) { Assert.True(Vector3.Distance(e, a) < tol, e + " vs " + a); }
    internal static void Near(float e, float a, float tol = 0.05f) { Assert.True(Math.Abs(e - a) < tol, e + " vs " + a); }

    /// <summary>
    /// A gameController with a fail panel and a reason text, the two things the failure checks
    /// read.
    /// </summary>
    static gameController Game()
    {
        GameObject g = Make("game");
        gameController c = g.Add<gameController>(x => { x.levelFailedPanel = Make("failed"); x.failReasonText = Make("reason").Add<Text>(); });
        g.SetActive(true);
        return c;
    }

    /// <summary>
    /// Adds the Animator, NavMeshAgent and BoxCollider the citizen uses; wayNum picks the waypoint
    /// group. set runs after the defaults, so a test can override them.
    /// </summary>
    static citizenWanders Citizen(int way, Action<citizenWanders> set = null)
    {
        GameObject g = Make("citizen");
        g.tag = "citizen";
        g.Add<Animator>(); g.Add<NavMeshAgent>(); g.Add<BoxCollider>();
        citizenWanders c = g.Add<citizenWanders>(x => { x.wayNum = way; x.Speed = 1; x.radDist = 0.2f; if (set != null) set(x); });
        g.SetActive(true);
        return c;
    }

    /// <summary>
    /// Two groups, g0 and g1, under a waypointsC, both at the origin. Tests add points as their
    /// children before activating ways.
    /// </summary>
    static GameObject Ways(out Transform g0, out Transform g1)
    {
        GameObject ways = Make("ways");
        ways.Add<waypointsC>();
        g0 = At(ways.transform, 0, 0, 0); g1 = At(ways.transform, 0, 0, 0);
        return ways;
    }

    static Vector3 Dest(citizenWanders c) { return c.GetComponent<NavMeshAgent>().destination; }

    static void Saver(params citizenWanders[] cs) { On(Make("saver").Add<updateSaving>(u => u.arrayCitizens = cs).gameObject); }

    [Fact]
    public void CitizenWalksWaypointsAndCarHitEndsTheGame()
    {
        SceneKit.Reset();
        gameController game = Game();
        GameObject ways = Ways(out Transform g0, out _);
        // Group 0 gets points at (0,0,0), (4,0,0) and (4,0,4).
        At(g0, 0, 0, 0); At(g0, 4, 0, 0);
        Transform last = At(g0, 4, 0, 4);
        ways.SetActive(true);
        citizenWanders cw = Citizen(0);
        Saver(cw);
        // After 6 s the citizen heads for the last point and has moved past z=1.
        StandIn.Run(6f);
        Assert.Equal(last.position, Dest(cw));
        Assert.True(cw.transform.position.z > 1);

        GameObject car = Make("car");
        car.Add<playerTriggersCar>();
        car.SetActive(true);
        float y = cw.transform.position.y;
        // A car collision plays the hit state, disables navigation and lifts the citizen by 1.
        car.SendMessage("OnCollisionEnter", new Collision { collider = cw.GetComponent<BoxCollider>() });
        Assert.True(cw.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("hit"));
        Assert.False(cw.GetComponent<NavMeshAgent>().enabled);
        Near(y + 1, cw.transform.position.y);
        // The fail panel opens between 1.4 s and 1.6 s after the hit, with the citizen message.
        StandIn.Run(1.4f);
        Assert.False(game.levelFailedPanel.activeSelf);
        StandIn.Run(0.2f);
        Assert.True(game.levelFailedPanel.activeSelf);
        Assert.Equal("You killed a citizen!", game.failReasonText.text);
    }

    [Fact]
    public void CitizensSpawnAtTheirPointWrapAfterTheLastAndTakeOneHit()
    {
        SceneKit.Reset();
        Game();
        GameObject ways = Ways(out Transform g0, out Transform g1);
        // Group 0 gets p0 (0,0,0) and p1 (2,0,0); group 1 gets a (0,0,10), b (4,0,10) and c
        // (5,0,10).
        Transform p0 = At(g0, 0, 0, 0), p1 = At(g0, 2, 0, 0);
        Transform a = At(g1, 0, 0, 10), b = At(g1, 4, 0, 10), c = At(g1, 5, 0, 10);
        ways.SetActive(true);
        // rnd starts on group 0 with no assigned number. asg asks for number 2 on group 1, and bad
        // asks for 5, beyond group 1's three points.
        citizenWanders rnd = Citizen(0, x => x.directFromPoint = true);
        citizenWanders asg = Citizen(1, x => { x.directFromPoint = x.assignWayNum = true; x.assignNum = 2; });
        citizenWanders bad = Citizen(1, x => { x.directFromPoint = x.assignWayNum = true; x.assignNum = 5; });
        Saver(rnd, asg, bad);
        StandIn.Step();
        // rnd starts at p0 heading for p1, and asg starts at b heading for c. bad falls back to a
        // and aims at a.
        Near(p0.position, rnd.transform.position);
        Assert.Equal(p1.position, Dest(rnd));
        Near(b.position, asg.transform.position);
        Assert.Equal(c.position, Dest(asg));
        Near(a.position, bad.transform.position);
        Assert.Equal(a.position, Dest(bad));
        // After 2 s asg has reached c, the last point, and wraps back to a.
        StandIn.Run(2f);
        Assert.Equal(a.position, Dest(asg));

        float y = asg.transform.position.y;
        // Two takar messages raise the citizen by only 1, so a citizen takes a single hit.
        asg.SendMessage("takar"); asg.SendMessage("takar");
        Near(y + 1, asg.transform.position.y);
    }

    [Fact]
    public void PlayerSwingsTheDoorAheadOpenAndOnlyThatOne()
    {
        SceneKit.Reset();
        GameObject door = Make("door"), other = Make("other"), player = Make("player");
        // The door is on layer 10, which layerD matches. other is on layer 11 and nearer the
        // player, so it must be ignored.
        door.layer = 10; other.layer = 11;
        door.Add<BoxCollider>(); other.Add<BoxCollider>();
        door.transform.position = new Vector3(0, 0, 2f);
        other.transform.position = new Vector3(0, 0, 0.2f);
        player.Add<VEPlayerTriggerHandler>(h => h.layerD = 1 << 10);
        On(door, other, player);
        // With the door 2 away, nothing swings in 0.2 s; at 0.5 away it does.
        StandIn.Run(0.2f);
        Assert.False(Logged("DoorSwitch"));
        door.transform.position = new Vector3(0, 0, 0.5f);
        StandIn.Run(0.78f);
        // After 0.78 s the yaw is 80 × 0.013 × 38 ≈ 39.52 degrees, within 0.1.
        Near(80 * 0.013f * 38, door.transform.localEulerAngles.y, 0.1f);
        StandIn.Run(2f);
        float yaw = door.transform.localEulerAngles.y;
        // The door then settles just under 80 degrees, other stays at 0, and DoorSwitch is logged.
        Assert.True(yaw > 79 && yaw < 80.01f);
        Near(0, other.transform.localEulerAngles.y);
        Assert.True(Logged("DoorSwitch"));
    }

    [Fact]
    public void PortalSendsPlayerToItsPairAndWaterFailsTheLevel()
    {
        SceneKit.Reset();
        gameController game = Game();
        GameObject portals = Make("portals"), player = Make("player");
        portals.Add<portalScript>();
        // Portal a is at the origin and portal b at x=20, turned 90 in yaw so it faces +x.
        Transform a = At(portals.transform, 0, 0, 0), b = At(portals.transform, 20, 0, 0);
        b.rotation = Quaternion.Euler(0, 90, 0);
        player.Add<portalsPlayer>(p => p.frontDist = 2);
        On(portals, player);
        StandIn.Step();
        // Entering a sends the player to b plus frontDist 2 along b's forward: (20,0,0) + (2,0,0)
        // = (22,0,0).
        player.SendMessage("OnTriggerEnter", a.gameObject.AddComponent<BoxCollider>());
        Near(new Vector3(22, 0, 0), player.transform.position);

        GameObject water = new GameObject("water");
        water.tag = "water";
        player.SendMessage("OnTriggerEnter", water.AddComponent<BoxCollider>());
        // Water fails the level between 0.1 s and 0.14 s after entry, with the reason drowned.
        StandIn.Run(0.1f);
        Assert.False(game.levelFailedPanel.activeSelf);
        StandIn.Run(0.04f);
        Assert.True(game.levelFailedPanel.activeSelf);
        Assert.Equal("drowned", game.failReasonText.text);
    }

    [Fact]
    public void PortalsPairInTwosAndWaitBeforeSendingBack()
    {
        SceneKit.Reset();
        GameObject portals = Make("portals"), player = Make("player");
        portals.Add<portalScript>();
        // Children pair in order: first with second, and third (c) with fourth (d).
        At(portals.transform, 0, 0, 0); At(portals.transform, 10, 0, 0);
        Transform c = At(portals.transform, 0, 0, 30), d = At(portals.transform, 10, 0, 30);
        player.Add<portalsPlayer>(p => p.frontDist = 0);
        On(portals, player);
        StandIn.Step();
        // A collider that is not a portal moves nothing.
        player.SendMessage("OnTriggerEnter", new GameObject("stray").AddComponent<BoxCollider>());
        Near(Vector3.zero, player.transform.position);
        // With frontDist 0 the player lands exactly on the paired portal.
        player.SendMessage("OnTriggerEnter", d.gameObject.AddComponent<BoxCollider>());
        Near(c.position, player.transform.position);
        Collider cc = c.gameObject.AddComponent<BoxCollider>();
        // Entering c straight after arriving there does nothing. After 3.1 s, entering it sends
        // the player back to d.
        player.SendMessage("OnTriggerEnter", cc);
        Near(c.position, player.transform.position);
        StandIn.Run(3.1f);
        player.SendMessage("OnTriggerEnter", cc);
        Near(d.position, player.transform.position);
    }

    [Fact]
    public void CameraFollowsBehindPlayerWhileAimsAndIkTrackTargets()
    {
        SceneKit.Reset();
        gameController game = Game();
        GameObject player = Make("player"), cam = Make("cam"), eyes = Make("eyes"), gun = Make("gun");
        // The player stands at (0,0,10) facing +x.
        player.transform.position = new Vector3(0, 0, 10);
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Animator anim = player.Add<Animator>();
        Transform head = At(player.transform, 0, 2, 0, "Head"), hand = At(null, 1, 1, 1);
        player.Add<GenericIks>(g => { g.animator = anim; g.leftHandIK = hand; });
        game.currentPlayer = player;
        cam.Add<SmoothFollow>(s => s.target = player.transform);
        eyes.Add<transform_l>();
        gun.transform.position = new Vector3(5, 0, 0);
        gun.Add<lookAtTargetZ>(l => l.target = head);
        On(player, cam, eyes, gun);
        StandIn.Run(5f);
        // After 5 s the camera sits at (-10,5,10), 10 behind along -x and 5 up, facing the player.
        Near(new Vector3(-10, 5, 10), cam.transform.position);
        Near((player.transform.position - cam.transform.position).normalized, cam.transform.forward);
        // The eyes and the gun both face the Head child at (0,2,10), and the left-hand IK goal
        // sits on hand.
        Near((head.position - eyes.transform.position).normalized, eyes.transform.forward);
        Near((head.position - gun.transform.position).normalized, gun.transform.forward);
        Near(hand.position, anim.GetIKPosition(AvatarIKGoal.LeftHand));
    }

    [Fact]
    public void AimBlendsBySpeedCameraTurnsShortWayAndIkSkipsUnsetGoals()
    {
        SceneKit.Reset();
        GameObject gun = Make("gun"), car = Make("car"), cam = Make("cam"), body = Make("body");
        Transform target = At(null, 10, 0, 0), foot = At(null, 1, 0, 0);
        // The target lies on +x, 90 degrees from the gun's starting forward of +z.
        gun.Add<lookAtTargetZ>(l => { l.type = lookAtTargetZ.t.t1; l.speed = 10; l.target = target; });
        car.transform.rotation = Quaternion.Euler(0, 350, 0);
        cam.transform.rotation = Quaternion.Euler(0, 10, 0);
        cam.Add<SmoothFollow>(s => s.target = car.transform);
        Animator anim = body.Add<Animator>();
        GenericIks ik = body.Add<GenericIks>(g => { g.animator = anim; g.leftFootIK = foot; g.doNow = false; });
        On(gun, car, cam, body);
        StandIn.Step();
        float turned = Quaternion.Angle(Quaternion.identity, gun.transform.rotation);
        // One step of the t1 aim with speed 10 turns the gun 5 to 12 degrees; after 2 s it reaches
        // 90.
        Assert.True(turned > 5 && turned < 12);
        // With the car at yaw 350 and the camera at 10, the short way is down through 0. One step
        // takes the camera to 8.8, not upward toward 350.
        Near(8.8f, cam.transform.eulerAngles.y);
        // With doNow false the left-foot goal is not applied and reads zero. Once doNow is true
        // the goal follows foot, while the unset left hand keeps weight 0.
        Near(Vector3.zero, anim.GetIKPosition(AvatarIKGoal.LeftFoot));
        ik.doNow = true;
        StandIn.Run(2f);
        Near(90, Quaternion.Angle(Quaternion.identity, gun.transform.rotation), 0.5f);
        Near(foot.position, anim.GetIKPosition(AvatarIKGoal.LeftFoot));
        Assert.Equal(0f, anim.GetIKPositionWeight(AvatarIKGoal.LeftHand));
    }

    [Fact]
    public void CutsceneRunsItsSequenceThenAfterCutscene()
    {
        SceneKit.Reset();
        // cam0 and snow start off; cam1 and box start on.
        GameObject cam0 = Make("cam0"), cam1 = Make("cam1"), snow = Make("snow"), box = Make("box"), cut = Make("cut");
        On(cam1, box);
        bool done = false;
        cut.Add<cutscene_1>(c =>
        {
            c.cams = new[] { cam0, cam1 };
            c.exa_snow = snow;
            c.afterCutscene = new UnityEvent();
            c.afterCutscene.AddListener(() => done = true);
            c.transes = new[]
            {
                new cutscene_1.transition { go = box, mode = cutscene_1.select.move, rot = new Vector3(0, 0, 5), time = 1, eType = iTween.EaseType.linear },
                new cutscene_1.transition { go = box, mode = cutscene_1.select.rotate, rot = new Vector3(0, 90, 0), time = 1, eType = iTween.EaseType.linear },
            };
        });
        cut.SetActive(true);
        // At 0.5 s cam0 is on and cam1 off, and box is partway through its 1 s move toward z=5.
        StandIn.Run(0.5f);
        Assert.True(cam0.activeSelf);
        Assert.False(cam1.activeSelf || snow.activeSelf);
        Assert.True(box.transform.position.z > 1 && box.transform.position.z < 4);
        // By 2 s snow is on and box has reached (0,0,5). By 3 s the rotate step has turned it to
        // yaw 90.
        StandIn.Run(1.5f);
        Assert.True(snow.activeSelf);
        Near(new Vector3(0, 0, 5), box.transform.position);
        StandIn.Run(1f);
        Near(90, box.transform.eulerAngles.y);
        // afterCutscene has not fired at 3 s but has by 4.2 s, and "end" is logged.
        Assert.False(done);
        StandIn.Run(1.2f);
        Assert.True(done);
        Assert.Contains("end", Log);
    }

    [Fact]
    public void LevelCutsceneShowsFromItsPoseWithTheTimerHeld()
    {
        SceneKit.Reset();
        // With current level 2 under key 1, the scene that gets shown is the one under the second
        // child of levels, with a pose at (3,4,5).
        playerPrefz.setCurrentLevel(1, 2);
        GameObject levels = Make("levels"), cam = Make("cutCam"), ctl = Make("cuts"), timer = Make("timer");
        At(levels.transform, 0, 0, 0);
        Transform scene = At(At(levels.transform, 0, 0, 0), 0, 0, 0), pose = At(scene, 3, 4, 5);
        scene.gameObject.SetActive(false);
        cutsceneController cc = ctl.Add<cutsceneController>(c => { c.cam = cam; c.levelsObjects = levels.transform; });
        timeController tc = timer.Add<timeController>(t => t.timerText = Make("t").Add<Text>());
        On(cam, levels, ctl);
        Assert.False(cam.activeSelf);
        Assert.True(cc.cutsceneAvailable());
        bool done = false;
        // playCutscene shows that scene and puts the camera on the pose at once, but the camera
        // stays off for the first second.
        cc.playCutscene(() => done = true);
        Assert.True(scene.gameObject.activeSelf);
        Near(pose.position, cam.transform.position);
        StandIn.Run(1f);
        Assert.False(cam.activeSelf);
        timer.SetActive(true);
        tc.startTimerLevel(60);
        // Between 1 s and 3 s the camera is on, and the timer started at 60 still reads 1:00.
        StandIn.Run(2f);
        Assert.True(cam.activeSelf);
        Assert.Equal("1:00", tc.timerText.text);
        // By 6.1 s the callback has run, the camera and scene are off and no cutscene remains for
        // this level. The timer then reaches 0:59 within a second.
        StandIn.Run(3.1f);
        Assert.True(done);
        Assert.False(cam.activeSelf || scene.gameObject.activeSelf);
        Assert.False(cc.cutsceneAvailable());
        StandIn.Run(1f);
        Assert.Equal("0:59", tc.timerText.text);
    }

    [Fact]
    public void TweensMoveToPosAndScaleAndScrollKeepTheirLimits()
    {
        SceneKit.Reset();
        GameObject sign = Make("sign"), btn = Make("btn"), panel = Make("panel"), scroller = Make("scroller");
        // A 0.5 s linear tween to (9,9,9) has finished within 1 s.
        sign.Add<iTweenGeneric>(t => { t.pos = new Vector3(9, 9, 9); t.rot = new Vector3(0, 3, 0); t.time = 0.5f; t.easeT = iTween.EaseType.linear; });
        scaleEffect fx = btn.Add<scaleEffect>();
        RectTransform rt = panel.Add<RectTransform>();
        scrollsMoveCont sc = scroller.Add<scrollsMoveCont>(s => { s.toMove = rt; s.offset = 100; });
        On(sign, btn, panel, scroller);
        StandIn.Run(1f);
        Near(new Vector3(9, 9, 9), sign.transform.position);

        // pause holds the scale, resume changes it again, and pauseStop returns it to one.
        fx.pause();
        Vector3 s = btn.transform.localScale;
        StandIn.Run(0.2f);
        Near(s, btn.transform.localScale, 1e-5f);
        fx.resume();
        StandIn.Run(0.1f);
        Assert.True(Vector3.Distance(s, btn.transform.localScale) > 0.01f);
        fx.pauseStop();
        StandIn.Run(0.1f);
        Near(Vector3.one, btn.transform.localScale, 1e-5f);

        // With offset 100, two rights stop at 100 and two lefts return to 0, so each end is a
        // limit.
        sc.right(); StandIn.Run(1.1f);
        sc.right(); StandIn.Run(1.1f);
        Near(100, rt.localPosition.x);
        sc.left(); StandIn.Run(1.1f);
        sc.left(); StandIn.Run(1.1f);
        Near(0, rt.localPosition.x);
    }
}
