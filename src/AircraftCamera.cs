/*
 * Turns its object into a shaking camera mount. Init parents the level's main camera under it with
 * zero local offset and applies the field of view. Each frame, Update pins the mount to its
 * starting local position and eases its rotation toward the starting angles plus random jitter, at
 * a rate scaled by the active aircraft's speed.
 */
using UnityEngine;

public class AircraftCamera : MonoBehaviour
{
    protected Vector3 startPosition;

    protected Vector3 startAngle;


    protected float ax;

    protected float ay;

    protected float az;

    public float FieldOfView = 60f;

    public float range = 8f;

    public float velocity = 0.2f;

    public float ratio = 300f;

    /// <summary>
    /// Captured here so that Update and subclasses always work around the pose placed in the
    /// editor.
    /// </summary>
    private void Awake()
    {
        this.startPosition = base.transform.localPosition;
        this.startAngle = base.transform.localEulerAngles;
        this.ax = this.startAngle.x;
        this.ay = this.startAngle.y;
        this.az = this.startAngle.z;
    }

    public virtual void Init()
    {
        Level.ActiveLevel.MainCameraComponent.fieldOfView = this.FieldOfView;
        Level.ActiveLevel.MainCamera.transform.parent = base.transform;
        Level.ActiveLevel.MainCamera.transform.localPosition = Vector3.zero;
        Level.ActiveLevel.MainCamera.transform.localEulerAngles = Vector3.zero;
        if (Master.MultiCamera)
        {
            Level.ActiveLevel.MainDetailCamera.GetComponent<Camera>().fieldOfView = this.FieldOfView;
        }
    }

    public virtual void Update()
    {
        // Runs only while something is parented here, which Init ensures by attaching the main
        // camera.
        if (base.transform.childCount == 0)
        {
            return;
        }
        base.transform.localPosition = this.startPosition;
        // Overwritten every frame, so the inspector value is only a starting value. At 60 m/s with
        // ratio 300 it becomes 0.2, and with a 0.02 s frame each lerp covers 0.4% of the gap.
        this.velocity = Level.ActiveLevel.ActiveAircraft.GetComponent<Rigidbody>().velocity.magnitude / this.ratio;
        // Draws a fresh target within plus or minus range degrees for each axis on each frame.
        // LerpAngle takes the short way around 360 degrees.
        float x = Mathf.LerpAngle(base.transform.localEulerAngles.x, this.ax + UnityEngine.Random.Range(-this.range, this.range), this.velocity * Time.deltaTime);
        float y = Mathf.LerpAngle(base.transform.localEulerAngles.y, this.ay + UnityEngine.Random.Range(-this.range, this.range), this.velocity * Time.deltaTime);
        float z = Mathf.LerpAngle(base.transform.localEulerAngles.z, this.az + UnityEngine.Random.Range(-this.range, this.range), this.velocity * Time.deltaTime);
        base.transform.localEulerAngles = new Vector3(x, y, z);
    }
}
