/*
 * On each enable, shows COMPLETED if a best time above zero is stored for MissionID, otherwise
 * clears the label.
 */
using UnityEngine;

public class TutorialBox : MonoBehaviour {
    public UILabel LblTime;
    public string MissionID;

    void OnEnable()
    {
        float best = PlayerPrefs.GetFloat(string.Format("time_{0}", MissionID) , 0);
        if ( best > 0)
        {
            LblTime.text =Localization.Get("COMPLETED");
        }else
            LblTime.text = string.Empty; 
    }
}
