/*
 * Mission tile that, each time it is enabled, is shown unlocked and clickable and displays the
 * time stored under time_<MissionID>, or nothing when that time is zero or missing.
 */
using UnityEngine;

public class MissionBox : MonoBehaviour
{
    public UILabel LblTime;
    public UISprite SprLocked;
    public string MissionID;

    void OnEnable()
    {
        SprLocked.enabled = false;

        GetComponentInChildren<UIButton>().isEnabled = true;

        float time = PlayerPrefs.GetFloat(string.Format("time_{0}", MissionID), 0);
        if (time > 0)
        {
            LblTime.text = string.Format("TIME: {0}", Master.FormatTime(time));
        }
        else
        {
            LblTime.text = string.Empty;
        }
    }
}
