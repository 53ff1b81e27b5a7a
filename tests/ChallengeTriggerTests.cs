using UnityEngine;
using Xunit;

/// <summary>
/// Job 3: hoops, slalom gates, stop zones and the path recorder, with the nose trigger entering
/// them as the engine calls OnTriggerEnter, measured by the challenge controllers.
/// </summary>
public class ChallengeTriggerTests : GameTest
{
    readonly Level level;
    readonly GUI_Challenger gui;
    readonly Collider nose;

    public ChallengeTriggerTests()
    {
        Master.ensureInit();
        PathRecorder.recordActive = false;
        GameObject levelObject = new GameObject("Level");
        levelObject.SetActive(false);
        level = Level.ActiveLevel = levelObject.AddComponent<Level>();
        GameObject manager = new GameObject("Manager");
        manager.SetActive(false);
        Manager.instance = manager.AddComponent<Manager>();
        gui = Manager.instance.guiChallenger = FrameLoop.CreateSceneObject("guiChallenger", typeof(GUI_Challenger)).GetComponent<GUI_Challenger>();
        nose = new GameObject("NoseTrigger").AddComponent<BoxCollider>();
    }

    public override void Dispose()
    {
        base.Dispose();
        Level.ActiveLevel = null;
        Manager.instance = null;
    }

    // A path prefab's trigger: <name>/Lod1/3dRect.
    static T Trigger<T>(string name, Vector3 position) where T : Component
    {
        GameObject path = new GameObject(name);
        GameObject lod = new GameObject("Lod1");
        lod.transform.parent = path.transform;
        GameObject rect = new GameObject("3dRect");
        rect.transform.parent = lod.transform;
        rect.transform.position = position;
        rect.AddComponent<BoxCollider>();
        return rect.AddComponent<T>();
    }

    void Enter(Component trigger, Vector3 nosePosition)
    {
        nose.transform.position = nosePosition;
        trigger.SendMessage("OnTriggerEnter", nose);
    }

    SlalomPathCollider Gate(int index, int total)
    {
        SlalomPathCollider gate = Trigger<SlalomPathCollider>("Gate" + index, new Vector3(0, 0, 100 * index));
        gate.gameObject.AddComponent<MeshRenderer>();
        gate.passMaterial = new Material(Shader.Find("Diffuse"));
        gate.index = index;
        gate.total = total;
        return gate;
    }

    [Fact]
    public void TheNoseScoresHoopsPassesGatesAndEntersTheStopZone()
    {
        new ChallengerController_FlyPath().Init(ChallengerBase.getChallenger(0, 10));
        FlyPathCollider first = Trigger<FlyPathCollider>("Hoop1", new Vector3(0, 100, 0));
        FlyPathCollider second = Trigger<FlyPathCollider>("Hoop2", new Vector3(0, 100, 500));
        first.next = second;
        Enter(first, new Vector3(0, 100, 0));      // centre, first hoop: (500 + 10) * 2
        Enter(second, new Vector3(0, 104, 500));   // 4 off, the next one: (500 - 8 + 10) * 2
        Assert.Equal("2,024 pt", gui.currentValue.text);
        Assert.Equal("+1004", gui.addValue.text);
        FrameLoop.Step();
        Assert.True(first == null && second == null);

        ChallengerController_Slalom slalom = new ChallengerController_Slalom();
        slalom.Init(ChallengerBase.getChallenger(7, 1));
        SlalomPathCollider gate1 = Gate(1, 2), gate2 = Gate(2, 2);
        Enter(gate1, gate1.transform.position);
        Assert.Equal(2, slalom.nextRectIndex);
        Assert.Same(gate1.passMaterial, gate1.GetComponent<Renderer>().material);
        Assert.False(gate1.enabled);
        Enter(gate2, gate2.transform.position);
        Assert.True(slalom.isAccomplished());

        StopZoneDetector zone = FrameLoop.CreateSceneObject("StopHere", typeof(BoxCollider), typeof(StopZoneDetector)).GetComponent<StopZoneDetector>();
        Enter(zone, zone.transform.position);
        Assert.True(StopZoneDetector.aircraftIsInside);
        Assert.Same(zone, StopZoneDetector.zoneDetector);
        zone.SendMessage("OnTriggerExit", nose);
        Assert.False(StopZoneDetector.aircraftIsInside);
        Assert.Equal("StopZone", StopZoneDetector.currentZoneTag);
    }

    [Fact]
    public void HoopPointsFallWithDistanceAndDoubleOnlyInOrder()
    {
        new ChallengerController_FlyPath().Init(ChallengerBase.getChallenger(0, 10));
        FlyPathCollider a = Trigger<FlyPathCollider>("A", Vector3.zero);
        FlyPathCollider b = Trigger<FlyPathCollider>("B", new Vector3(0, 0, 500));
        FlyPathCollider c = Trigger<FlyPathCollider>("C", new Vector3(0, 0, 1000));
        a.next = b;
        b.next = c;
        nose.name = "Wing";
        Enter(a, Vector3.zero);
        Assert.Equal("0 pt", gui.currentValue.text);
        nose.name = "NoseTrigger";
        Enter(a, new Vector3(20, 0, 0));       // 20 off: the 10 points left, doubled as the first
        Enter(c, new Vector3(0, 0, 1000));     // b was skipped: 510, not doubled
        Assert.Equal("530 pt", gui.currentValue.text);
        Assert.Equal("+510", gui.addValue.text);
    }

    [Fact]
    public void AGateReportsOnceAndOnlyOutsideARecording()
    {
        ChallengerController_Slalom slalom = new ChallengerController_Slalom();
        slalom.Init(ChallengerBase.getChallenger(7, 1));
        SlalomPathCollider gate1 = Gate(1, 3), gate2 = Gate(2, 3);
        Enter(gate1, gate1.transform.position);
        Enter(gate1, gate1.transform.position);
        Assert.Equal(2, slalom.nextRectIndex);

        PathRecorder.recordActive = true;
        Enter(gate2, gate2.transform.position);
        Assert.Equal(2, slalom.nextRectIndex);
        Assert.True(gate2.enabled);
        Assert.False(slalom.isAccomplished());
    }

    [Fact]
    public void PathRecorderLaysALinkedCopyEvery500UnitsFlown()
    {
        GameObject aircraftObject = new GameObject("Aircraft");
        aircraftObject.SetActive(false);
        Aircraft aircraft = level.ActiveAircraft = aircraftObject.AddComponent<Aircraft>();
        FlyPathCollider reference = Trigger<FlyPathCollider>("Reference", Vector3.zero);
        GameObject referenceRoot = reference.transform.parent.parent.gameObject;
        referenceRoot.SetActive(false);
        PathRecorder recorder = FrameLoop.CreateSceneObject("PathRecorder", typeof(PathRecorder)).GetComponent<PathRecorder>();
        recorder.Reference = referenceRoot;
        GameObject path = recorder.targetParent;

        FrameLoop.Step();
        Assert.Equal(0.5f, aircraft.SpeedFactorH);
        aircraft.transform.position = new Vector3(0, 300, 400);
        FrameLoop.Step();
        Assert.Equal(0, path.transform.childCount);
        aircraft.transform.position = new Vector3(0, 300, 600);
        FrameLoop.Step();
        aircraft.transform.position = new Vector3(0, 300, 1200);
        FrameLoop.Step();

        Assert.Equal(2, path.transform.childCount);
        Transform first = path.transform.Find("00"), second = path.transform.Find("01");
        Assert.Equal(new Vector3(0, 300, 600), first.position);
        Assert.True(second.gameObject.activeSelf);
        FlyPathCollider firstHoop = first.Find("Lod1").Find("3dRect").GetComponent<FlyPathCollider>();
        Assert.Same(second.Find("Lod1").Find("3dRect").GetComponent<FlyPathCollider>(), firstHoop.next);

        // While recording, a hoop flown through stays to be flown again.
        new ChallengerController_FlyPath().Init(ChallengerBase.getChallenger(0, 10));
        Enter(firstHoop, first.position);
        FrameLoop.Step();
        Assert.True(firstHoop != null);
    }
}
