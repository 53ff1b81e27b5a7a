/*
 * Marks a stop area for the aircraft's NoseTrigger. Entering sets three static fields shared by
 * all zones (the zone tag, an inside flag and the detector itself); leaving clears only the inside
 * flag, so the tag and detector keep naming the last zone entered.
 */
using UnityEngine;

public class StopZoneDetector : MonoBehaviour {
    [TooltipAttribute("Quando l'aereo sarà con il 'NoseTrigger' all'interno di questa aerea, la variabile statica StopZoneDetector.currentZoneTag sarà valorizzata con questo valore")]
    public string zoneTag = "StopZone";
	public GameObject SourceObject;
    public static string currentZoneTag = string.Empty;
	public static bool aircraftIsInside = false;
	public static StopZoneDetector zoneDetector;
	public Renderer[] renderes;

	/// <summary>
	/// Hide and Show toggle every renderer listed in renderes.
	/// </summary>
	public void Hide ()
	{
		foreach (Renderer renderer in renderes)
			renderer.enabled = false;
	}

	public void Show ()
	{
		foreach (Renderer renderer in renderes)
			renderer.enabled = true;
	}

    #region events
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("NoseTrigger"))
        {
            currentZoneTag = zoneTag;
			aircraftIsInside = true;
			zoneDetector = this;
        }
    }

	private void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name.Equals("NoseTrigger"))
		{
			aircraftIsInside = false;
		}
	}
    #endregion
}
