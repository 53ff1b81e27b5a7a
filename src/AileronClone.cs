using UnityEngine;

public class AileronClone : MonoBehaviour
{
    public GameObject leaderAileron;

    // Use this for initialization
    void Start()
    {
        this.transform.localRotation = leaderAileron.transform.localRotation;
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.localRotation = leaderAileron.transform.localRotation;
    }
}
