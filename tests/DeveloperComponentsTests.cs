/*
 * Checks small developer MonoBehaviours by building bare GameObjects, advancing game time with
 * FrameLoop and reading the effects. These are a message sent once, logged real-time durations, a
 * velocity pushed onto nested rigidbodies, and a car driven on wheel colliders.
 */
using UnityEngine;
using Xunit;

public class DeveloperComponentsTests : GameTest
{
    /// <summary>
    /// Receives the Evidence message that TestEvidence sends, counting calls and keeping the last
    /// argument.
    /// </summary>
    class EvidenceReceiver : MonoBehaviour
    {
        public int calls;
        public string argument;
        void Evidence(string direction) { calls++; argument = direction; }
    }

    [Fact]
    public void TestEvidenceSendsEvidenceOnceAfterTwoSecondsOfGameTime()
    {
        GameObject go = new GameObject("panel", typeof(TestEvidence), typeof(EvidenceReceiver));
        EvidenceReceiver receiver = go.GetComponent<EvidenceReceiver>();

        // 1.9 s is before the two-second mark. Four more seconds show the message goes out only
        // once, with "down", and that the component then disables itself.
        FrameLoop.RunSeconds(1.9f);
        Assert.Equal(0, receiver.calls);
        FrameLoop.RunSeconds(1f);
        FrameLoop.RunSeconds(3f);
        Assert.Equal(1, receiver.calls);
        Assert.Equal("down", receiver.argument);
        Assert.False(go.GetComponent<TestEvidence>().enabled);
    }

    [Fact]
    public void TestInvokeTimeShowsInvokeFollowingScaledTime()
    {
        new GameObject("invoke", typeof(TestInvokeTime));

        FrameLoop.RunSeconds(16f);

        // Substring(19) skips the 19-character prefix "Real time taken N: ". The invariant culture
        // keeps the parse from depending on the machine's decimal separator. The two logs are
        // expected near 5 s and 10 s.
        string first = FrameLoop.Logs.Find(l => l.StartsWith("Real time taken 1: "));
        string second = FrameLoop.Logs.Find(l => l.StartsWith("Real time taken 2: "));
        Assert.InRange(float.Parse(first.Substring(19), System.Globalization.CultureInfo.InvariantCulture), 4.9f, 5.1f);
        Assert.InRange(float.Parse(second.Substring(19), System.Globalization.CultureInfo.InvariantCulture), 9.9f, 10.1f);
    }

    [Fact]
    public void TestVelocityGivesThisBodyAndItsChildrenTheSameVelocity()
    {
        GameObject parent = new GameObject("parent", typeof(Rigidbody));
        GameObject child = new GameObject("child", typeof(Rigidbody));
        child.transform.parent = parent.transform;
        TestVelocity test = parent.AddComponent<TestVelocity>();
        test.velocity = new Vector3(0, 0, 10);

        // One step is enough for TestVelocity to give both bodies 10 m/s along z.
        FrameLoop.Step();

        Assert.Equal(10f, parent.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.Equal(10f, child.GetComponent<Rigidbody>().velocity.z, 3);
    }

    [Fact]
    public void WheelTestDrivesACarForwardOnItsWheels()
    {
        // A 1000 × 1000 box with its top at y = 0 serves as the ground.
        GameObject ground = new GameObject("ground", typeof(BoxCollider));
        ground.GetComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
        ground.transform.position = new Vector3(0, -0.5f, 0);

        GameObject car = new GameObject("car", typeof(Rigidbody));
        car.transform.position = new Vector3(0, 0.6f, 0);
        car.GetComponent<Rigidbody>().mass = 1000;
        GameObject centre = new GameObject("centre");
        centre.transform.parent = car.transform;
        WheelCollider[] wheels = new WheelCollider[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject w = new GameObject("wheel" + i, typeof(WheelCollider));
            w.transform.parent = car.transform;
            // The wheels sit at x ±1 and z ±1.5: two at the front, two at the back.
            w.transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1.5f : -1.5f);
            wheels[i] = w.GetComponent<WheelCollider>();
            wheels[i].radius = 0.4f;
            wheels[i].suspensionDistance = 0.3f;
        }
        WheelTest test = car.AddComponent<WheelTest>();
        test.centerOfMass = centre.transform;
        test.wcs = wheels;

        // After 3 s the car has moved forward more than 1 m without sinking or leaving the ground,
        // and WheelTest has set a motor torque of 10000.
        FrameLoop.RunSeconds(3f);

        Assert.True(car.transform.position.z > 1f);
        Assert.InRange(car.transform.position.y, 0.2f, 1f);
        Assert.Equal(10000f, wheels[0].motorTorque);
    }
}
