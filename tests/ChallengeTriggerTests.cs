using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The challenges flown through the objects they add at their airport (the start's
/// ChallengePrefabs: target cylinder, hoops, slalom gates, stop zone), chosen as the campaign menu
/// does and measured by their controllers; the engine's trigger messages between the aircraft's
/// nose and those objects score them.
/// </summary>
public class ChallengeTriggerTests : LevelTest
{
    public ChallengeTriggerTests()
    {
        Master.ensureInit();
        PathRecorder.recordActive = false;
    }

    static LevelScene Boot(int scenario, int index)
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(scenario, index));
        level.StartMission();
        return level;
    }

    /// <summary>On the wheels: the device tilted to roll along the runway axis (tilted left, it turns left).</summary>
    static bool HoldTheAxis(LevelScene level)
    {
        Transform runway = level.Level.MissionReferencePoint;
        Vector3 p = runway.InverseTransformPoint(level.Aircraft.transform.position);
        float axis = runway.eulerAngles.y + Mathf.Atan2(-p.x, -300f) * Mathf.Rad2Deg;
        LevelScene.Tilt(0f, Mathf.Clamp(0.05f * Mathf.DeltaAngle(axis, level.Aircraft.transform.eulerAngles.y), -1f, 1f));
        return false;
    }

    /// <summary>Settles on the wheels, then stops on the reversers; the challenge then ends.</summary>
    static void StopAndEnd(LevelScene level)
    {
        InputManager im = InputManager.ActiveInputManager;
        im.setAutoPilot_SPD_On(false);
        im.Potenza = 0f;
        level.RunUntil(() => HoldTheAxis(level), 2f);
        im.Inversori = 1f;
        im.Potenza = 1f;
        Assert.True(level.RunUntil(() => HoldTheAxis(level) || level.Aircraft.Stato == eAereoState.ATTERRATOBASE, 60f));
        im.Potenza = 0f;
        Assert.True(level.RunUntil(() => Master.GameState != eGameState.PLAYING, 10f));
        Assert.Equal(eGameState.WIN, Master.GameState);
    }

    static void AssertSaved(ChallengerBase challenge, float result, int stars)
    {
        Assert.Equal(result, challenge.targets.lastPlay);
        Assert.Equal(result, PlayerPrefs.GetFloat(RecordKey(challenge)));
        Assert.Equal(stars, challenge.startsAcquiredForLastPlay);
    }

    [Fact]
    public void AHitPointChallengeMeasuresTheFirstTouchdownFromTheTarget()
    {
        LevelScene level = Boot(0, 1);
        Transform target = GameObject.Find("TargetCylinder(Clone)").transform;
        Assert.True(level.LandStraightIn());
        Vector3 touchdown = level.Aircraft.transform.position - target.position;
        StopAndEnd(level);

        ChallengerBase challenge = Master.currentPlayBox.challenge;
        float result = challenge.targets.lastPlay;
        Assert.Equal(new Vector2(touchdown.x, touchdown.z).magnitude, result, 2);
        Assert.True(result < challenge.targets.gold);
        AssertSaved(challenge, result, 3);
    }

    /// <summary>
    /// Flies through the middle of the path's first count hoops, 25 m over the one numbered over,
    /// flaps out at 80 m/s: the heading hold banks for a pure pursuit of a point 250 m ahead on the
    /// arc into the next hoop along its facing (curved as from the previous hoop, or the start), the
    /// vertical speed aims at the hoop's line 300 m ahead; both trimmed by their errors summed.
    /// </summary>
    static void FlyThroughTheHoops(LevelScene level, int count, int over)
    {
        Aircraft a = level.Aircraft;
        InputManager im = InputManager.ActiveInputManager;
        Transform nose = a.transform.Find("NoseTrigger");
        Rigidbody body = a.GetComponent<Rigidbody>();
        Transform[] hoops = Object.FindObjectsOfType<FlyPathCollider>().OrderBy(h => h.transform.parent.parent.name).Select(h => h.transform).ToArray();
        Vector3 lastFacing = body.velocity, last = nose.position;
        float side = 0f, height = 0f;
        im.Flaps = 40f;
        im.setAutoPilot_VS_On(true);
        for (int i = 0; i < count; i++)
        {
            Vector3 n = hoops[i].forward, centre = hoops[i].position + (i == over ? Vector3.up * 25f : Vector3.zero);
            Vector3 along = new Vector3(n.x, 0f, n.z).normalized, right = new Vector3(along.z, 0f, -along.x);
            float climb = n.y / new Vector2(n.x, n.z).magnitude;
            float curve = Mathf.DeltaAngle(Heading(lastFacing), Heading(n)) * Mathf.Deg2Rad / Vector3.Distance(last, centre);
            lastFacing = n;
            last = centre;
            Assert.True(level.RunUntil(() =>
            {
                Vector3 to = centre - nose.position, v = body.velocity;
                float ahead = Vector3.Dot(to, along), b = ahead - 250f, vh = new Vector2(v.x, v.z).magnitude;
                Vector3 c = to - along * b + right * (curve * b * b / 2f);
                side = Mathf.Clamp(side + (Vector3.Dot(to, right) + curve * ahead * ahead / 2f) * Time.fixedDeltaTime, -600f, 600f);
                height = Mathf.Clamp(height + (to.y - climb * ahead) * Time.fixedDeltaTime, -200f, 200f);
                float bank = Mathf.Atan(vh * vh * 2f * Mathf.Sin(Mathf.DeltaAngle(Heading(v), Heading(c)) * Mathf.Deg2Rad) / (new Vector2(c.x, c.z).magnitude * 9.81f));
                a.AutoPilot.hdgTarget = a.transform.eulerAngles.y + bank * Mathf.Rad2Deg + 0.05f * side;
                a.AutoPilot.vsTarget = Mathf.Clamp(vh * (to.y - climb * (ahead - 300f)) / 300f + 0.02f * height, -60f, 30f);
                im.setAutoPilot_HDG_On(true);
                im.Potenza = Mathf.Clamp01(0.3f + 0.05f * (80f - a.Velocita));
                im.Airbrake = Mathf.Clamp01((a.Velocita - 80f) / 10f);
                return Vector3.Dot(to, n) < 0f;
            }, 60f));
        }
        im.Airbrake = 0f;
    }

    static float Heading(Vector3 v)
    {
        return Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg;
    }

    [Theory]
    [InlineData(0, 10, 16)] // subType 1 at LXGB: heading out across the axis, turned back onto it
    [InlineData(4, 27, -1)] // subType 2 at HKJK: from 5 km above the glide path, heading away
    public void AFlyPathFlownThroughItsHoopsReachesGoldAndAHoopFlownOverIsNotCounted(int scenario, int index, int over)
    {
        LevelScene level = Boot(scenario, index);
        FlyPathCollider[] hoops = Object.FindObjectsOfType<FlyPathCollider>().OrderBy(h => h.transform.parent.parent.name).ToArray();
        Vector3 end = level.Level.MissionReferencePoint.InverseTransformPoint(hoops[hoops.Length - 1].transform.position);
        Assert.InRange(end.y - end.z * Mathf.Tan(RW_ReferencePoint.GlidePath * Mathf.Deg2Rad), -5f, 5f); // on the glide path
        FlyThroughTheHoops(level, hoops.Length, over);
        Assert.Equal(hoops.Where((h, i) => i == over).ToArray(), hoops.Where(h => h != null).ToArray());
        Assert.True(level.LandStraightIn());
        StopAndEnd(level);

        ChallengerBase challenge = Master.currentPlayBox.challenge;
        float result = challenge.targets.lastPlay;
        Assert.InRange(result, challenge.targets.gold, (hoops.Length - (over < 0 ? 0 : 1)) * 1020f);
        AssertSaved(challenge, result, 3);
    }

    [Fact]
    public void AHoopFlownThroughItsMiddleScoresCloseToTheBest()
    {
        // Fly path at ENBO: the second hoop, the one expected after the first, 510 points doubled at its centre.
        LevelScene level = Boot(1, 3);
        FlyThroughTheHoops(level, 2, -1);
        Assert.InRange(int.Parse(Manager.instance.guiChallenger.addValue.text), 960, 1020);
    }

    [Fact]
    public void AStopHereChallengeTimesTheStopInTheZoneAtTheRunwayEnd()
    {
        // Stop here at LXGB: land fast, roll on 0.4 of the power and stop on the reversers where
        // the stopping distance reaches the zone.
        LevelScene level = Boot(6, 0);
        Aircraft a = level.Aircraft;
        Transform zone = GameObject.Find("StopHere0(Clone)").transform;
        Assert.True(level.LandStraightIn(1.5f));
        InputManager im = InputManager.ActiveInputManager;
        im.setAutoPilot_SPD_On(false);
        im.Potenza = 0.4f;
        Assert.False(StopZoneDetector.aircraftIsInside);
        level.RunUntil(() => HoldTheAxis(level) || Vector3.Distance(zone.position, a.transform.position) < a.Velocity.sqrMagnitude / 20f, 60f);
        im.Inversori = 1f;
        im.Potenza = 1f;
        Assert.True(level.RunUntil(() => HoldTheAxis(level) || Master.GameState != eGameState.PLAYING, 30f));

        Assert.Equal(eGameState.WIN, Master.GameState);
        Assert.True(StopZoneDetector.aircraftIsInside);
        ChallengerBase challenge = Master.currentPlayBox.challenge;
        float result = challenge.targets.lastPlay;
        Assert.InRange(result, challenge.targets.silver, challenge.targets.bronze);
        AssertSaved(challenge, result, 1);
    }

    [Fact]
    public void ASlalomGatePassedTurnsAndOneSkippedFailsTheChallenge()
    {
        // Slalom at RJBB: the start lies 1 km beside the threshold, heading out along the approach;
        // held straight and level it passes gates 1 and 3 on its line, beside gate 2.
        LevelScene level = Boot(7, 1);
        Aircraft a = level.Aircraft;
        InputManager im = InputManager.ActiveInputManager;
        SlalomPathCollider[] gates = Object.FindObjectsOfType<SlalomPathCollider>().OrderBy(g => g.index).ToArray();
        a.AutoPilot.hdgTarget = a.transform.eulerAngles.y;
        a.AutoPilot.vsTarget = 0f;
        im.setAutoPilot_HDG_On(true);
        im.setAutoPilot_VS_On(true);
        Assert.True(level.RunUntil(() => Master.GameState != eGameState.PLAYING, 30f));

        Assert.Same(gates[0].passMaterial, gates[0].GetComponent<Renderer>().material);
        Assert.False(gates[0].enabled);
        Assert.True(gates[1].enabled);
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        Assert.Equal("challenge_fail_slalom", level.Level.EndMessage);
        Assert.Equal(-1f, Master.currentPlayBox.challenge.targets.userRecord);
    }

    [Fact]
    public void PathRecorderLaysALinkedCopyOfItsHoopEvery500MetresFlown()
    {
        // The developer's recorder put into a flight, with a hoop of the path as its reference.
        LevelScene level = Boot(1, 3);
        GameObject reference = GameObject.Find("FlyPath0(Clone)").transform.Find("00").gameObject;
        reference.SetActive(false);
        float speedFactor = level.Aircraft.SpeedFactorH;
        PathRecorder recorder = FrameLoop.CreateSceneObject("PathRecorder", typeof(PathRecorder)).GetComponent<PathRecorder>();
        recorder.Reference = reference;
        Transform path = recorder.targetParent.transform;
        Assert.True(level.RunUntil(() => path.childCount == 2, 20f));

        Assert.Equal(speedFactor * 0.5f, level.Aircraft.SpeedFactorH);
        Transform first = path.Find("00"), second = path.Find("01");
        Assert.InRange(Vector3.Distance(first.position, second.position), 500f, 505f);
        Assert.True(second.gameObject.activeSelf);
        FlyPathCollider firstHoop = first.Find("Lod1").Find("3dRect").GetComponent<FlyPathCollider>();
        Assert.Same(second.Find("Lod1").Find("3dRect").GetComponent<FlyPathCollider>(), firstHoop.next);
    }
}
