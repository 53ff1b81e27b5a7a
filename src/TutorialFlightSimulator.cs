/*
 * Shows its sprite only when the stored progress for key equals seq; TutorialMark then stores seq
 * plus one, if this step was active.
 */
using UnityEngine;

public class TutorialFlightSimulator : MonoBehaviour {
    public string key;
    public int seq=0;
    bool active = false;

    void OnEnable()
    {
        active = PlayerPrefs.GetInt(key, 0) == seq;
        GetComponent<UISprite>().enabled = active;
    }
    void TutorialMark ()
    {
        if (active)
        {
            PlayerPrefs.SetInt(key, seq + 1);
        }   
    }

    void Update()
    {
    }

}
