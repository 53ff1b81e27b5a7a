/*
 * Drives one slalom gate: passing the aircraft's NoseTrigger through it plays its sound, reports
 * the gate index to the slalom controller and swaps in the pass material. While the gate is the
 * controller's next expected index, its color pulses between red and orange each frame.
 */
using UnityEngine;

public class SlalomPathCollider : MonoBehaviour {

    public Material passMaterial;
    public int index;
    public int total;
    private Color orange = new Color(1f, 0.75f, 0f, 1f);

    #region events
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("NoseTrigger"))
        {
            // While a path is being recorded, passing a gate has no effect.
            if (!PathRecorder.recordActive)
            {
                if (GetComponent<AudioSource>())
                    GetComponent<AudioSource>().Play();
                ChallengerController_Slalom.instance.notifyPass(index, total);
                GetComponent<Renderer>().material = passMaterial;
                // Disabling the component stops Update, so a passed gate stops pulsing.
                enabled = false;
            }
        }
    }
    #endregion

    void Update()
    {
        if (ChallengerController_Slalom.instance.nextRectIndex == index)
        {
            // |cos(5t)| repeats every pi/5 s, about 0.63 s, swinging from orange at the peaks to
            // red at the zeros.
            GetComponent<Renderer>().material.color = Color.Lerp(Color.red, orange, Mathf.Abs(Mathf.Cos(Time.time * 5)));
        }
    }
}
