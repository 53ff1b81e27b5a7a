/*
 * Pulses the widget colour between from and to each frame, using a squared cosine of time so the
 * blend stays within 0 to 1.
 */
using UnityEngine;

public class NGUILabelLamp : MonoBehaviour
{
    public Color from, to;
    public float velocity = 1f;
    private UIWidget wid;

    private void Start()
    {
        wid = GetComponent<UIWidget>();
    }

    private void Update()
    {
        wid.color = Color.Lerp(from, to, Mathf.Cos(Time.time * velocity) * Mathf.Cos(Time.time * velocity));
    }
}
