/*
 * Scores a hoop of a fly-path challenge when the aircraft's NoseTrigger passes through it. Points
 * fall with the cube of the miss distance and double when this hoop is the one expected next,
 * tracked in a static shared by all hoops.
 */
using UnityEngine;

public class FlyPathCollider : MonoBehaviour {

    //next hoop
    public FlyPathCollider next;

    private static FlyPathCollider nextAspected = null;

    #region events
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("NoseTrigger"))
        {
            float distance = Vector3.Distance(transform.position, other.transform.position);
            // Works out to 500 - 0.125 * d^3, clamped to 0..500, plus 10: a 10 m miss gives 500 -
            // 125 + 10 = 385, and about 16 m or more gives only 10.
            int point = (int)Mathf.Clamp(500 - (distance) * (distance*0.5f) * (distance*0.25f), 0, 500) + 10;
            // The first hoop passed (nothing expected yet) and the expected hoop both double the
            // points; hoops taken out of order do not.
            if (nextAspected == null)
            {
                point *= 2;
            }
            else if (nextAspected == this)
            {
                point *= 2;
            }
            nextAspected = next;
            ChallengerController_FlyPath.instance.addPoint(point);
            // While a path is being recorded, hoops stay in the scene; otherwise the hoop's
            // grandparent object is destroyed after scoring.
            if (!PathRecorder.recordActive)
            {
                Destroy(transform.parent.parent.gameObject);
            }
        }
    }
    #endregion
}
