/*
 * Records the local position and rotation of each direct child when the object wakes, so a model
 * that has broken apart can be put back together later. OffRigidBody freezes every Rigidbody found
 * under the object. Reset restores the recorded poses, clears and stops particle systems on each
 * child or on its "emitter" child, then hands the bodies back to physics.
 */
using UnityEngine;

public class AircraftBrokeManager : MonoBehaviour
{
    Vector3[] positions;
    Vector3[] rotations;
    Rigidbody[] rigids;
    /// <summary>
    /// Set in Awake. Reset does nothing before then, because the saved arrays do not exist yet.
    /// </summary>
    bool awaked;

	void Awake ()
	{
        awaked = true;
		//保存模型数据
        positions = new Vector3[transform.childCount];
        rotations = new Vector3[transform.childCount];
        // Includes Rigidbodies on this object and on all its descendants, not only on the direct
        // children whose poses are saved.
        rigids = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            positions[i] = child.localPosition;
            rotations[i] = child.localEulerAngles;
        }
  
	}
    public void OffRigidBody()
    {
        if (rigids == null) return;
        foreach (Rigidbody rigid in rigids)
        {
            rigid.isKinematic = true;
            rigid.detectCollisions = false;
        }
    }
    public void Reset()
    {
        if (!awaked) return;
        // Indexes the arrays filled in Awake, so the child count must still match the count seen
        // there.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.localPosition = positions[i];
            child.localEulerAngles = rotations[i];
            Transform emitter = child.Find("emitter");
            if (emitter != null)
            {
                emitter.GetComponent<ParticleSystem>().Clear(true);
                emitter.GetComponent<ParticleSystem>().Stop();
            }
            if (child.GetComponent<ParticleSystem>())
            {
                child.GetComponent<ParticleSystem>().Clear(true);
                child.GetComponent<ParticleSystem>().Stop();
            }

        }
        foreach (Rigidbody rigid in rigids)
        {
            rigid.isKinematic = false;
            rigid.detectCollisions = true;
        }
    }

}
